using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Solridex.InScribe.Subsystems.Job
{
    /// <summary>
    /// Holds the jobs loaded in the program and the one being worked on, and tells its sinks as
    /// jobs come, go, are activated, completed and queued. The remote ids of jobs that left are
    /// kept for a while, so that a checkout can name them and the service does not hand them out
    /// again.
    /// </summary>
    public class JobSubsystem
    {
        private readonly TraceSource traceSource;
        private readonly HashSet<IJobSubsystemSink> observers = new HashSet<IJobSubsystemSink>();
        private readonly List<Job> loadedJobs = new List<Job>();
        private readonly Dictionary<Uri, DateTimeOffset> recentJobs = new Dictionary<Uri, DateTimeOffset>();
        private Job currentJob;
        private CancellationTokenSource activeJobCancellationTokenSource = new CancellationTokenSource();

        public JobSubsystem()
        {
            traceSource = new TraceSource(GetType().FullName);
        }

        /// <summary>
        /// Cancelled when the current job is deactivated, so work for it stops.
        /// </summary>
        public CancellationToken ActiveJobCancellationToken => this.activeJobCancellationTokenSource.Token;

        public void AddListener(IJobSubsystemSink sink)
        {
            this.observers.Add(sink);
        }

        public void RemoveListener(IJobSubsystemSink sink)
        {
            this.observers.Remove(sink);
        }

        public Job GetCurrentJob()
        {
            return this.currentJob;
        }

        public Job[] GetLoadedJobs()
        {
            return this.loadedJobs.ToArray();
        }

        public IEnumerable<Job> GetIncompleteJobs()
        {
            return this.loadedJobs.Where(i => !i.IsDone).ToArray();
        }

        public bool TryGetJob(Guid localId, out Job job)
        {
            job = this.loadedJobs.FirstOrDefault(i => i.LocalId == localId);
            return job != null;
        }

        public bool ContainsJob(Job job)
        {
            return this.loadedJobs.Contains(job);
        }

        public IEnumerable<Uri> GetRecentJobs()
        {
            return this.recentJobs.Keys.ToArray();
        }

        /// <summary>
        /// Forgets the recent jobs that left before the given moment, or all of them with null.
        /// </summary>
        public void PurgeRecentJobs(DateTimeOffset? olderThan)
        {
            foreach (var remoteId in this.recentJobs.Where(i => olderThan == null || i.Value < olderThan).Select(i => i.Key).ToArray())
            {
                this.recentJobs.Remove(remoteId);
            }
        }

        public async Task AddJobAsync(Job job, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "AddJobAsync: {0}", job.LocalId);
            try
            {
                cancellationToken.ThrowIfCancellationRequested();
                await Task.WhenAll(this.observers.ToArray().Select(i => i.AddingJobAsync(this, job)));
                this.loadedJobs.Add(job);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// A job that is removed while current is deactivated first.
        /// </summary>
        public async Task RemoveJobAsync(Job job, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "RemoveJobAsync: {0}", job.LocalId);
            try
            {
                if (this.currentJob == job)
                {
                    await DeactivateJobAsync(cancellationToken);
                }

                await Task.WhenAll(this.observers.ToArray().Select(i => i.RemovingJobAsync(this, job)));
                this.loadedJobs.Remove(job);

                if (job.RemoteId != null)
                {
                    this.recentJobs[job.RemoteId] = DateTimeOffset.Now;
                }
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        public async Task ClearJobsAsync(CancellationToken cancellationToken)
        {
            foreach (var job in this.loadedJobs.ToArray())
            {
                await RemoveJobAsync(job, cancellationToken);
            }
        }

        /// <summary>
        /// Deactivates the current job and makes the given one current. When a sink fails, the
        /// sinks hear that activation failed and no job is current.
        /// </summary>
        public async Task ActivateJobAsync(Job job, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "ActivateJobAsync: {0}", job.LocalId);
            try
            {
                await DeactivateJobAsync(cancellationToken);

                var observers = this.observers.ToArray();
                try
                {
                    await Task.WhenAll(observers.Select(i => i.ActivatingJobAsync(this, job, cancellationToken)));
                    this.currentJob = job;
                    await Task.WhenAll(observers.Select(i => i.ActivatedJobAsync(this, job, cancellationToken)));
                }
                catch (Exception e)
                {
                    traceSource.TraceEvent(TraceEventType.Error, 0, "Unable to activate job: {0}", e);
                    this.currentJob = null;
                    await Task.WhenAll(observers.Select(i => i.ActivatingJobFailedAsync(this, job, cancellationToken)));
                    throw;
                }
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Marks the job done once every sink agrees to its completion; a sink that answers false
        /// (the transcription is not ready, or the user declines) leaves it open and no sink hears
        /// that it completed. Returns whether the job was completed.
        /// </summary>
        public async Task<bool> CompleteJobAsync(Job job, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "CompleteJobAsync: {0}", job.LocalId);
            try
            {
                var observers = this.observers.ToArray();
                var answers = await Task.WhenAll(observers.Select(i => i.CompletingJobAsync(this, job, cancellationToken)));
                if (answers.Contains(false))
                {
                    return false;
                }

                job.IsDone = true;
                await Task.WhenAll(observers.Select(i => i.CompletedJobAsync(this, job, cancellationToken)));
                return true;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Opens a done job for editing again.
        /// </summary>
        public async Task UncompleteJobAsync(Job job, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "UncompleteJobAsync: {0}", job.LocalId);
            try
            {
                cancellationToken.ThrowIfCancellationRequested();
                job.IsDone = false;
                await Task.WhenAll(this.observers.ToArray().Select(i => i.UncompletedJobAsync(this, job)));
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Queues a done job for upload once every sink agrees (the upload takes the done jobs),
        /// noting on the job when. Returns whether the job was queued.
        /// </summary>
        public async Task<bool> QueueJobAsync(Job job, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "QueueJobAsync: {0}", job.LocalId);
            try
            {
                var answers = await Task.WhenAll(this.observers.ToArray().Select(i => i.QueuingJobAsync(this, job, cancellationToken)));
                if (answers.Contains(false))
                {
                    return false;
                }

                job.DateQueued = DateTimeOffset.Now;
                return true;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        public async Task DeactivateJobAsync(CancellationToken cancellationToken)
        {
            var job = this.currentJob;
            if (job == null)
            {
                return;
            }

            await Task.WhenAll(this.observers.ToArray().Select(i => i.DeactivatingJobAsync(this, job)));

            this.currentJob = null;
            this.activeJobCancellationTokenSource.Cancel();
            this.activeJobCancellationTokenSource = new CancellationTokenSource();
        }
    }
}
