using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Solridex.Core;

namespace Solridex.WpfPatterns
{
    /// <summary>
    /// Provides a set of static methods for handling <see cref="Window"/>.
    /// </summary>
    public static class WindowExtensions
    {
        /// <summary>
        /// Waits until the <see cref="control"/> sees the data context to change.
        /// </summary>
        /// <param name="control">A control to wait for data context changes.</param>
        /// <param name="cancellationToken">Object permitting cancellation.</param>
        /// <returns>A <see cref="Task"/> representing the action to perform.</returns>
        public static async Task WhenDataContextChangesAsync(this Control control, System.Threading.CancellationToken cancellationToken)
        {
            // Completes once, on the first matching change; later changes are ignored by
            // TrySetResult.
            TaskCompletionSource<bool> taskCompletionSource = new TaskCompletionSource<bool>();

            DependencyPropertyChangedEventHandler h =
                delegate(object sender, DependencyPropertyChangedEventArgs e)
                {
                    // DataContextChanged already fires only for DataContext, so this check never
                    // filters anything out.
                    if (e.Property.Name == "DataContext")
                    {
                        taskCompletionSource.TrySetResult(true);
                    }
                };
            // Registering before subscribing means a token cancelled at any point turns the await
            // into a cancellation; disposing the registration stops the callback holding the task
            // alive.
            using (cancellationToken.Register(() => taskCompletionSource.TrySetCanceled()))
            {
                // Subscribed before the cancellation check so no change can slip between the check
                // and the await.
                control.DataContextChanged += h;
                try
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    await taskCompletionSource.Task;
                }
                finally
                {
                    // Always unsubscribed, on success, cancellation or failure, so the control
                    // does not keep this handler alive.
                    control.DataContextChanged -= h;
                }
            }
        }

        /// <summary>
        /// Waits until the <see cref="control"/> visibility changes.
        /// </summary>
        /// <param name="control">A control to wait for visibility changes.</param>
        /// <param name="cancellationToken">Object permitting cancellation.</param>
        /// <returns>A <see cref="Task"/> representing the action to perform.</returns>
        public static async Task WhenIsVisibleChangesAsync(this UIElement control, System.Threading.CancellationToken cancellationToken)
        {
            // Completes on the first visibility flip in either direction, not only on becoming
            // visible.
            TaskCompletionSource<bool> taskCompletionSource = new TaskCompletionSource<bool>();

            DependencyPropertyChangedEventHandler h =
                delegate(object sender, DependencyPropertyChangedEventArgs e)
                {
                    if (e.Property.Name == "IsVisible")
                    {
                        taskCompletionSource.TrySetResult(true);
                    }
                };
            // The registration is disposed before returning so the token keeps no reference to
            // this task.
            using (cancellationToken.Register(() => taskCompletionSource.TrySetCanceled()))
            {
                control.IsVisibleChanged += h;
                try
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    await taskCompletionSource.Task;
                }
                finally
                {
                    control.IsVisibleChanged -= h;
                }
            }
        }

        /// <summary>
        /// Shows the modeless <see cref="Window"/> asynchronously.
        /// </summary>
        /// <param name="window">The window to bring up.</param>
        /// <returns>Whether the window has an associated result, based on <see cref="Window.ShowDialog()"/>.</returns>
        public static Task<bool?> ShowDialogAsync(this Window window)
        {
            // ShowDialog blocks until the window closes, so it is queued on the window's
            // dispatcher and the returned task completes with its result.
            Func<bool?> windowShowDialog = new Func<bool?>(window.ShowDialog);
            // Must be called where the dispatcher can run the queued call; if the caller blocks
            // that thread waiting on this task, the dialog never opens.
            var autoCloseTask = window.Dispatcher.InvokeAsync(windowShowDialog);
            // The task completes only after ShowDialog returns, carrying its DialogResult.
            return autoCloseTask.Task;
        }

        /// <summary>
        /// Waits asynchronously for the window to be closed.
        /// </summary>
        /// <param name="window">The window awaiting being closed.</param>
        /// <returns>The <see cref="Window.DialogResult"/> of the window when it closed.</returns>
        public static async Task<bool?> WhenClosedAsync(this Window window)
        {
            // The result is captured inside the Closed handler, while DialogResult still holds the
            // closing value.
            TaskCompletionSource<bool?> dialogResultSource = new TaskCompletionSource<bool?>();
            // TrySetResult keeps a second Closed notification from throwing.
            EventHandler windowClosedEventHandler = delegate { dialogResultSource.TrySetResult(window.DialogResult); };
            // Must be attached before the window closes; a window that already closed leaves this
            // await pending forever.
            window.Closed += windowClosedEventHandler;
            try
            {
                return await dialogResultSource.Task;
            }
            finally
            {
                // Detached after the result is observed so the window does not keep the source
                // alive.
                window.Closed -= windowClosedEventHandler;
            }
        }

        /// <summary>
        /// Shows the UI element; when the target is done, it will close the UI element.
        /// </summary>
        /// <param name="window">The window awaiting the target to be done.</param>
        /// <param name="target">The model awaiting cancellation or completion.</param>
        /// <param name="cancellationToken">The CancellationToken to observe.</param>
        /// <returns>Whether the window has an associated result, based on <see cref="Window.ShowDialog()"/> or <see cref="ICanBeDoneExtensions.WaitUntilDoneAsync"/>.</returns>
        /// <throws>OperationCanceledException</throws>
        public static async Task<bool?> ShowDialogAsync(this Window window, ICanBeDone target, CancellationToken cancellationToken)
        {
            //show the window's dialog
            var dialogTask = window.ShowDialogAsync();

            // cancelations will close the window
            var cancellationTask = target.WaitUntilDoneAsync(cancellationToken);

            // detect a change in visibility
            // this is because we cannot detect showing and hiding without accessing the window
            var visibilityTask = window.WhenIsVisibleChangesAsync(cancellationToken);

            // whichever one comes first, cancel or manual close
            // it will be the visibility change
            var finishedShow = await Task.WhenAny(dialogTask, visibilityTask);

            // if the change in visibility is the finished task
            // we need to wait for a visibility change AND the action model to be decided
            if (finishedShow == visibilityTask)
            {
                // Rethrows cancellation of the visibility wait if the token fired instead of the
                // window showing.
                await visibilityTask;
                // Once the window is shown, either the user closes it or the model finishes;
                // whichever comes first decides the result.
                var finishedTask = await Task.WhenAny(dialogTask, cancellationTask);

                // whichever one comes first, cancel or manual close
                // if it was the cancellation
                if (finishedTask == cancellationTask)
                {
                    // Setting DialogResult on a window shown with ShowDialog closes it, which lets
                    // the dialog task complete.
                    try
                    {
                        // A model that finished normally closes the window with a positive result.
                        await cancellationTask;
                        window.DialogResult = true;
                    }
                    catch (OperationCanceledException)
                    {
                        // A cancelled wait closes the window with a negative result instead of
                        // propagating the cancellation.
                        window.DialogResult = false;
                    }
                }
            }
            
            // finally wait and return the result to ShowDialog
            return await dialogTask;
        }

        /// <summary>
        /// Waits asynchronously for the data context in the window to be done within the window.
        /// </summary>
        /// <param name="window">The window awaiting the target to be done.</param>
        /// <param name="cancellationToken">The CancellationToken to observe.</param>
        public static async Task WhenDataContextIsDoneAsync(this Window window, CancellationToken cancellationToken)
        {
            // Loops so that replacing the DataContext retargets the wait to the new model rather
            // than ending it.
            while (true)
            {
                // look up the model that defines a cancel
                var waitModel = window.DataContext as ICanBeDone;
                // A DataContext that is not an ICanBeDone ends the wait at once, including a null
                // DataContext.
                if(waitModel == null) { break; }

                // Two separate linked sources so each losing wait can be cancelled on its own
                // without cancelling the caller's token.
                using (var waitUntilDoneCancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken))
                using (var dataContextChangeCancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken))
                {
                    // wait for either the model to be done or the data context to be different
                    var doneTask = waitModel.WaitUntilDoneAsync(waitUntilDoneCancellationTokenSource.Token);
                    // Signals a DataContext swap so the loop can pick up the new model.
                    var dataContextChangeTask = window.WhenDataContextChangesAsync(dataContextChangeCancellationTokenSource.Token);

                    // The outer token cancels both waits, so this always completes once the caller
                    // cancels.
                    var finishedTask = await Task.WhenAny(doneTask, dataContextChangeTask);
                    // Checked first so an outer cancellation returns quietly instead of rethrowing
                    // from whichever task won.
                    if (cancellationToken.IsCancellationRequested)
                    {
                        break;
                    }
                    else if (finishedTask == doneTask)
                    {
                        // Surfaces any exception thrown by the model wait.
                        await doneTask;

                        // required to clean up the events
                        dataContextChangeCancellationTokenSource.Cancel();

                        // the model is done, so break the loop
                        break;
                    }
                    else
                    {
                        // Surfaces any exception from the DataContext wait before retargeting.
                        await dataContextChangeTask;

                        // required to clean up the events
                        waitUntilDoneCancellationTokenSource.Cancel();

                        // the data context has changed, so we need to retarget the new model
                        continue;
                    }
                }
            }
        }
    }
}
