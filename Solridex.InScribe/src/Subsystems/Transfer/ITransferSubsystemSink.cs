/*
 * Guides and observes job downloads. It supplies local work item URIs, decides from the count
 * downloaded so far whether to fetch more jobs, and receives per-job progress as Int32 byte
 * counts.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Solridex.InScribe.Subsystems.Transfer {
    using Solridex.InScribe.Subsystems.Job;

    public interface ITransferSubsystemSink {

        IEnumerable<Uri> GetLocalWorkItems();

        Boolean ShouldFetchMoreJobs(Int32 countDownloadedJobs);

        Task StartingDownloadsAsync();

        Task FinishedDownloadsAsync(List<Job> downloadedJobs);

        Task DownloadingJobAsync(Job job);

        Task DownloadedJobAsync(Job job);

        void DownloadProgressUpdate(Job job, Int32 transferredBytes, Int32 totalBytes);
    }
}
