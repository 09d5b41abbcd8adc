using System;
using System.Threading.Tasks;
using Solridex.Core;

namespace Solridex.WpfPatterns
{
    /// <summary>
    /// Provides extension methods used to assist programmatic cancellations and completions.
    /// </summary>
    public static class ICanBeDoneExtensions
    {
        /// <summary>
        /// Waits asynchronously for either cancellation or completion.
        /// </summary>
        /// <param name="target">The model awaiting cancellation or completion.</param>
        /// <param name="cancellationToken">The CancellationToken to observe.</param>
        public static async Task WaitUntilDoneAsync(this ICanBeDone target, System.Threading.CancellationToken cancellationToken)
        {
            //This loops so that if IsDone changed but is still false and there is no cancel,
            //we wait for the next change.
            while (!target.IsDone && !cancellationToken.IsCancellationRequested)
            {
                // Each property change re-enters the loop to recheck IsDone; a change that leaves
                // it false waits again. Cancellation ends the loop, either through the token check
                // or by the awaited call throwing.
                await target.PropertyChangedAsync("IsDone", cancellationToken);
            }
        }
    }
}
