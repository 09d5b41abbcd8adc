/*
 * Runs JobSubsystem's complete, queue and uncomplete calls with recording sinks added through
 * AddListener. Each job is first registered with AddJobAsync. The first test fixes the order in
 * which the sinks hear the callbacks. The second shows that a sink answering false makes the call
 * return false and leaves the job as it was.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solridex.InScribe.Subsystems.Job;
using Xunit;

namespace Solridex.InScribe.Tests
{
    /// <summary>
    /// A job's life after its editing: completed, queued for upload and opened again, as the job
    /// subsystem tells its sinks.
    /// </summary>
    public class JobLifeTests
    {
        private static readonly CancellationToken none = CancellationToken.None;

        [Fact]
        public async Task CompletingQueuingAndUncompletingAJobTellTheSinksInOrder()
        {
            var jobs = new JobSubsystem();
            var sink = new RecordingJobSink();
            jobs.AddListener(sink);
            var job = new Job();
            await jobs.AddJobAsync(job, none);

            // True when no sink refuses; the job is then done and no longer among the incomplete
            // jobs.
            Assert.True(await jobs.CompleteJobAsync(job, none));
            Assert.True(job.IsDone);
            Assert.Empty(jobs.GetIncompleteJobs());
            // Queuing a completed job with no refusing sink stamps DateQueued.
            Assert.True(await jobs.QueueJobAsync(job, none));
            Assert.NotNull(job.DateQueued);
            await jobs.UncompleteJobAsync(job, none);
            Assert.False(job.IsDone);

            // Uncompleting has no asking callback and no refusal; the sink only hears
            // UncompletedJobAsync afterwards.
            Assert.Equal(new[] { "Completing", "Completed", "Queuing", "Uncompleted" }, sink.Calls);
        }

        [Fact]
        public async Task ASinkThatRefusesCompletionLeavesTheJobOpen()
        {
            var jobs = new JobSubsystem();
            var agreeing = new RecordingJobSink();
            // The refusing sink is added before the agreeing one.
            jobs.AddListener(new RecordingJobSink() { Refuses = true });
            jobs.AddListener(agreeing);
            var job = new Job();
            await jobs.AddJobAsync(job, none);

            // The agreeing sink, added after the refusing one, is still asked, but it never hears
            // Completed.
            Assert.False(await jobs.CompleteJobAsync(job, none));
            Assert.False(job.IsDone);
            Assert.Same(job, Assert.Single(jobs.GetIncompleteJobs()));
            Assert.Equal(new[] { "Completing" }, agreeing.Calls);

            // Queuing fails as well: the job is not done, and the refusing sink answers false to
            // QueuingJobAsync too. DateQueued stays null.
            Assert.False(await jobs.QueueJobAsync(job, none));
            Assert.Null(job.DateQueued);
        }

        /// <summary>
        /// Records the completion and queuing callbacks it hears, and refuses both when told to.
        /// </summary>
        private class RecordingJobSink : IJobSubsystemSink
        {
            /// <summary>
            /// Turns the answers of CompletingJobAsync and QueuingJobAsync to false; the other
            /// callbacks ignore it.
            /// </summary>
            public bool Refuses { get; set; }
            public List<string> Calls { get; } = new List<string>();

            public Task<bool> CompletingJobAsync(JobSubsystem subsystem, Job job, CancellationToken cancellationToken)
            {
                this.Calls.Add("Completing");
                return Task.FromResult(!this.Refuses);
            }
            public Task CompletedJobAsync(JobSubsystem subsystem, Job job, CancellationToken cancellationToken)
            {
                this.Calls.Add("Completed");
                return Task.CompletedTask;
            }
            public Task UncompletedJobAsync(JobSubsystem jobSubsystem, Job job)
            {
                this.Calls.Add("Uncompleted");
                return Task.CompletedTask;
            }
            public Task<bool> QueuingJobAsync(JobSubsystem jobSubsystem, Job uploadJob, CancellationToken cancellationToken)
            {
                this.Calls.Add("Queuing");
                return Task.FromResult(!this.Refuses);
            }
            /// <summary>
            /// The remaining callbacks finish at once and record nothing.
            /// </summary>
            public Task AddingJobAsync(JobSubsystem subsystem, Job job) => Task.CompletedTask;
            public Task RemovingJobAsync(JobSubsystem subsystem, Job job) => Task.CompletedTask;
            public Task ActivatingJobAsync(JobSubsystem subsystem, Job job, CancellationToken cancellationToken) => Task.CompletedTask;
            public Task ActivatingJobFailedAsync(JobSubsystem subsystem, Job job, CancellationToken cancellationToken) => Task.CompletedTask;
            public Task ActivatedJobAsync(JobSubsystem subsystem, Job job, CancellationToken cancellationToken) => Task.CompletedTask;
            public Task DeactivatingJobAsync(JobSubsystem subsystem, Job job) => Task.CompletedTask;
        }
    }
}
