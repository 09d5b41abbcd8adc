using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Solridex.InScribe.Extensions
{
    public static class ControlExtensions
    {
        /// <summary>
        /// Waits until the DataContext of the control changes.
        /// </summary>
        /// <param name="control">Control to wait on</param>
        /// <param name="cancellationToken">Cause this await to stop blocking</param>
        /// <returns>Task that completes once the DataContext has changed</returns>
        public static async Task WhenDataContextChangesAsync(
            this Control control,
            CancellationToken cancellationToken)
        {
            // Completes on the first DataContext change after subscription; earlier changes are
            // not observed.
            var tcs = new TaskCompletionSource<bool>();
            DependencyPropertyChangedEventHandler h = (sender, e) =>
            {
                if (e.Property.Name == "DataContext")
                {
                    tcs.TrySetResult(true);
                }
            };

            // Cancellation faults the awaited task with TaskCanceledException, so callers see
            // cancellation as an exception rather than a normal return.
            using (
                var registration = cancellationToken.Register(() => tcs.TrySetCanceled(), useSynchronizationContext: false))
            {
                // Register and unregister the event handler here to minimize
                // the time we are handling the event.
                control.DataContextChanged += h;

                try
                {
                    // Covers a token that was already cancelled before the handler was attached.
                    cancellationToken.ThrowIfCancellationRequested();
                    await tcs.Task;
                }
                finally
                {
                    // Runs on completion, cancellation or failure, so the handler never outlives
                    // one call.
                    control.DataContextChanged -= h;
                }
            }
        }


        /// <summary>
        /// Completes on the next change of IsVisible in either direction, shown or hidden, with the
        /// same cancellation rules as WhenDataContextChangesAsync.
        /// </summary>
        public static async Task WhenIsVisibleChangesAsync(
            this UIElement control,
            CancellationToken cancellationToken)
        {
            var tcs = new TaskCompletionSource<bool>();
            DependencyPropertyChangedEventHandler h = (sender, e) =>
            {
                if (e.Property.Name == "IsVisible")
                {
                    tcs.TrySetResult(true);
                }
            };

            using (
                var registration = cancellationToken.Register(() => tcs.TrySetCanceled(), useSynchronizationContext: false))
            {
                // Register and unregister the event handler here to minimize
                // the time we are handling the event.
                control.IsVisibleChanged += h;

                try
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    await tcs.Task;
                }
                finally
                {
                    control.IsVisibleChanged -= h;
                }
            }
        }
    }
}
