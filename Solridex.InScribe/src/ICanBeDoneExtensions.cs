/*
 * Awaits until the target's IsDone is true, re-checking each time PropertyChangedAsync for IsDone
 * completes, and stops once cancellation is requested. The target must implement
 * INotifyPropertyChanged.
 */
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using Solridex.Core;

namespace Solridex.InScribe
{
    public static class ICanBeDoneExtensions
    {
        public static async Task WaitUntilDoneAsync(this ICanBeDone target, CancellationToken cancellationToken)
        {
            while (target.IsDone == false && cancellationToken.IsCancellationRequested == false)
            {
                await ((INotifyPropertyChanged)target).PropertyChangedAsync("IsDone", cancellationToken);
            }
        }
    }
}
