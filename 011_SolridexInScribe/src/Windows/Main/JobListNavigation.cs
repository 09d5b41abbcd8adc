using System;
using System.Collections.Generic;

namespace Solridex.InScribe.Windows.Main
{
    /// <summary>
    /// Which job the next and previous transcription commands move to: the neighbour of the
    /// current one in the job list's order, going round at either end.
    /// </summary>
    public static class JobListNavigation
    {
        /// <summary>
        /// The job one step forward (or back) from the current one; a current job that is not in
        /// the list starts from the first (or the last). Null when no other job is listed.
        /// </summary>
        public static Guid? GetAdjacentJob(IList<Guid> listedJobs, Guid currentJob, bool forward)
        {
            int count = listedJobs.Count;
            int index = listedJobs.IndexOf(currentJob);
            int adjacent = index < 0
                ? (forward ? 0 : count - 1)
                : (index + (forward ? 1 : count - 1)) % count;
            if (count == 0 || adjacent == index)
            {
                return null;
            }

            return listedJobs[adjacent];
        }
    }
}
