using System;
using System.Threading;
using System.Threading.Tasks;

namespace Solridex.InScribe.Subsystems.Job {

    /// <summary>
    /// Callbacks that follow a job through adding, activation, completion, queuing and removal.
    /// Each one receives the JobSubsystem that raised it. Only activation, completion and queuing
    /// take a cancellation token. CompletingJobAsync and QueuingJobAsync are the only ones that
    /// give a bool answer back. Activation has separate calls for before, for failure and for
    /// after, so a sink can undo work if activation fails.
    /// </summary>
    public interface IJobSubsystemSink {

        /// <summary>
        /// Called when the job subsystem is adding a job.
        /// </summary>
        /// <param name="subsystem">The job subsystem</param>
        /// <param name="job">The job</param>
        Task AddingJobAsync(JobSubsystem subsystem, Job job);

        /// <summary>
        /// Called when the job subsystem is about to remove a job.
        /// </summary>
        /// <param name="subsystem">The job subsystem</param>
        /// <param name="job">The job</param>
        Task RemovingJobAsync(JobSubsystem subsystem, Job job);

        /// <summary>
        /// Called when the job subsystem is starting to activate a job.
        /// </summary>
        /// <param name="subsystem">The job subsystem</param>
        /// <param name="job">The job</param>
        /// <param name="cancellationToken">The cancellation token</param>
        Task ActivatingJobAsync(JobSubsystem subsystem, Job job, CancellationToken cancellationToken);

        /// <summary>
        /// Called when the job subsystem has failed while activating a job.
        /// </summary>
        /// <param name="subsystem">The job subsystem</param>
        /// <param name="job">The job</param>
        /// <param name="cancellationToken">The cancellation token</param>
        Task ActivatingJobFailedAsync(JobSubsystem subsystem, Job job, CancellationToken cancellationToken);

        /// <summary>
        /// Called when the job subsystem has activated a job.
        /// </summary>
        /// <param name="subsystem">The job subsystem</param>
        /// <param name="job">The job</param>
        /// <param name="cancellationToken">The cancellation token</param>
        Task ActivatedJobAsync(JobSubsystem subsystem, Job job, CancellationToken cancellationToken);

        /// <summary>
        /// Called when the job subsystem is about to deactivate a job.
        /// </summary>
        /// <param name="subsystem">The job subsystem</param>
        /// <param name="job">The job</param>
        Task DeactivatingJobAsync(JobSubsystem subsystem, Job job);

        /// <summary>
        /// Called when the job subsystem is about to complete a job.
        /// </summary>
        /// <param name="subsystem">The job subsystem</param>
        /// <param name="job">The job</param>
        /// <param name="cancellationToken">The cancellation token</param>
        Task<Boolean> CompletingJobAsync(JobSubsystem subsystem, Job job, CancellationToken cancellationToken);

        /// <summary>
        /// Called when the job subsystem has completed a job.
        /// </summary>
        /// <param name="subsystem">The job subsystem</param>
        /// <param name="job">The job</param>
        /// <param name="cancellationToken">The cancellation token</param>
        Task CompletedJobAsync(JobSubsystem subsystem, Job job, CancellationToken cancellationToken);

        /// <summary>
        /// Called when the job subsystem has uncompleted a job.
        /// </summary>
        /// <param name="jobSubsystem">The job subsystem</param>
        /// <param name="job">The job</param>
        Task UncompletedJobAsync(JobSubsystem jobSubsystem, Job job);


        /// <summary>
        /// Called when the job subsystem is about to queue a job.
        /// </summary>
        /// <param name="jobSubsystem">The job subsystem</param>
        /// <param name="uploadJob">The upload job</param>
        /// <param name="cancellationToken">The cancellation token</param>
        Task<bool> QueuingJobAsync(JobSubsystem jobSubsystem, Job uploadJob, CancellationToken cancellationToken);
    }


}
