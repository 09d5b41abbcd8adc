using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;

namespace Solridex.Core
{
    /// <summary>
    /// Awaits property changes of an INotifyPropertyChanged source.
    /// </summary>
    public static class NotifyPropertyChangedExtensions
    {
        /// <summary>
        /// Completes on the next change of the named property; throws OperationCanceledException
        /// when the token is cancelled first. The handler is removed either way.
        /// </summary>
        public static async Task PropertyChangedAsync(this INotifyPropertyChanged source, string propertyName, CancellationToken cancellationToken)
        {
            // Continuations run outside the raise of the event, so a waiter can not re-enter the
            // source while it is still notifying its other listeners.
            var completion = new TaskCompletionSource<object>(TaskCreationOptions.RunContinuationsAsynchronously);
            PropertyChangedEventHandler handler = (sender, e) =>
            {
                if (e.PropertyName == propertyName) completion.TrySetResult(null);
            };

            source.PropertyChanged += handler;
            try
            {
                using (cancellationToken.Register(() => completion.TrySetCanceled(cancellationToken)))
                {
                    await completion.Task.ConfigureAwait(false);
                }
            }
            finally
            {
                source.PropertyChanged -= handler;
            }
        }
    }
}
