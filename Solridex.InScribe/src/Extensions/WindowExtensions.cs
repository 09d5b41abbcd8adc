/*
 * Window helpers for positioning, awaiting dialogs and saving placement. ShowDialogAsync queues
 * the modal ShowDialog on the dispatcher. Its ICanBeDone overload waits for the window to become
 * visible and for the target to finish, then sets DialogResult to true, or to false if the wait
 * was cancelled, which closes the dialog. WhenDataContextIsDoneAsync follows the window's
 * DataContext through replacements until the current one finishes. SetWindowState and
 * UpdateWindowState restore and capture size, position and maximized state through IWindowState.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Solridex.InScribe.Subsystems.Settings.Entities;

namespace Solridex.InScribe.Extensions
{
    public static class WindowExtensions
    {
        /// <summary>
        /// Aligns the first window with the second window.
        /// </summary>
        /// <param name="window">The window to align with the second.</param>
        /// <param name="that">The second window.</param>
        /// <param name="alignLocation">The location of the window to which
        /// the first window will be aligned to the second window.</param>
        public static void AlignToWindow(this Window window, Window that, AlignLocation alignLocation)
        {
            // Only TopCenter is handled; other locations leave the window where it is.
            switch (alignLocation)
            {
                case AlignLocation.TopCenter:
                    window.Top = that.Top;
                    // This centers the window horizontally on the other one. Example: Left 100 and
                    // Width 800, with a window Width of 400, gives Left = 100 + 400 - 200 = 300.
                    window.Left = that.Left + that.Width / 2 - window.Width / 2;
                    break;
            }
        }

        public static Task<bool?> ShowDialogAsync(this Window window)
        {
            // InvokeAsync queues ShowDialog instead of running it here, so the caller gets a task
            // back at once; the task completes with the DialogResult when the modal loop ends.
            return window.Dispatcher.InvokeAsync(window.ShowDialog).Task;
        }

        public static async Task<bool?> WhenClosedAsync(this Window window)
        {
            var dialogResultSource = new TaskCompletionSource<bool?>();
            // DialogResult is read when the window closes, so the task carries the final value.
            EventHandler windowClosedEventHandler = (a, b) => dialogResultSource.TrySetResult(window.DialogResult);

            window.Closed += windowClosedEventHandler;
            try
            {
                return await dialogResultSource.Task;
            }
            finally
            {
                // The handler is removed after the close, so the window no longer refers to the
                // completion source.
                window.Closed -= windowClosedEventHandler;
            }
        }

        public static async Task<bool?> ShowDialogAsync(
            this Window window,
            ICanBeDone target,
            CancellationToken cancellationToken)
        {
            // All three waits start together. The visibility wait is needed because WPF allows
            // DialogResult to be set only after ShowDialog has shown the window. If the dialog
            // closes first, nothing is done with the target.
            var showDialogTask = window.ShowDialogAsync();
            var targetWaitTask = target.WaitUntilDoneAsync(cancellationToken);
            var visibilityTask = window.WhenIsVisibleChangesAsync(cancellationToken);

            if (await Task.WhenAny(showDialogTask, visibilityTask) == visibilityTask)
            {
                await visibilityTask;
                // If the dialog closes before the target finishes, the dialog's own result is
                // returned and targetWaitTask is left running.
                if (await Task.WhenAny(showDialogTask, targetWaitTask) == targetWaitTask)
                {
                    try
                    {
                        // Awaiting rethrows any failure of the target; only
                        // OperationCanceledException becomes a false result. Setting DialogResult
                        // closes the modal window, which completes showDialogTask.
                        await targetWaitTask;
                        window.DialogResult = true;
                    }
                    catch (System.OperationCanceledException)
                    {
                        window.DialogResult = false;
                    }
                }
            }

            return await showDialogTask;
        }

        /// <summary>
        /// Each pass waits on the current DataContext, if it is an ICanBeDone, racing that wait
        /// against a DataContext change. The loop ends when the DataContext is not an ICanBeDone,
        /// when the current one finishes, or when the caller cancels.
        /// </summary>
        public static async Task WhenDataContextIsDoneAsync(this Window window, CancellationToken cancellationToken)
        {
            while (true)
            {
                var done = window.DataContext as ICanBeDone;
                if (done == null)
                    break;

                // Two separate linked sources let the losing wait be cancelled on its own without
                // cancelling the caller's token.
                using (var waitCancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken))
                using (var dataContextChangeCancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken))
                {
                    var waitUntilDoneTask = done.WaitUntilDoneAsync(waitCancellationTokenSource.Token);
                    var dataContextChangedTask = window.WhenDataContextChangesAsync(dataContextChangeCancellationTokenSource.Token);

                    var task = await Task.WhenAny(waitUntilDoneTask, dataContextChangedTask);

                    // aborting...leave dialog open
                    if (cancellationToken.IsCancellationRequested)
                        break;

                    if (task == waitUntilDoneTask)
                    {
                        await waitUntilDoneTask;
                        // Cancelling the DataContext wait removes its event handler before both
                        // sources are disposed.
                        dataContextChangeCancellationTokenSource.Cancel();

                        break;
                    }

                    await dataContextChangedTask;
                    // The old context's wait is cancelled and the loop reads DataContext again, so
                    // a replacement that is also an ICanBeDone is awaited next; any other
                    // replacement ends the loop.
                    waitCancellationTokenSource.Cancel();
                }
            }
        }

        public static void SetWindowState(this Window window, IWindowState windowState)
        {
            // IsMaximized is compared with true, so both null and false take the normal-state
            // branch.
            if (windowState.IsMaximized == true)
            {
                window.WindowState = WindowState.Maximized;
            }
            else
            {
                window.WindowState = WindowState.Normal;

                // The stored bounds are used only when all four are present; a partial set falls
                // back to centering on the owner or the screen.
                if (windowState.Height.HasValue &&
                    windowState.Width.HasValue &&
                    windowState.Left.HasValue &&
                    windowState.Top.HasValue)
                {
                    window.WindowStartupLocation = WindowStartupLocation.Manual;
                    window.Height = windowState.Height.Value;
                    window.Width = windowState.Width.Value;
                    window.Top = windowState.Top.Value;
                    window.Left = windowState.Left.Value;
                }
                else if (window.Owner != null)
                {
                    window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                }
                else
                {
                    window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                }
            }
        }

        public static void UpdateWindowState(this Window window, IWindowState windowState)
        {
            // A minimized window changes nothing here, so the last normal or maximized placement
            // stays stored.
            switch (window.WindowState)
            {
                case WindowState.Maximized:
                    {
                        windowState.IsMaximized = true;
                        // With the bounds cleared, applying this state later as not maximized
                        // centers the window instead of using old bounds.
                        windowState.Left = null;
                        windowState.Top = null;
                        windowState.Width = null;
                        windowState.Height = null;
                        break;
                    }
                case WindowState.Normal:
                    {
                        windowState.IsMaximized = false;
                        windowState.Left = window.Left;
                        windowState.Top = window.Top;
                        windowState.Width = window.Width;
                        windowState.Height = window.Height;
                        break;
                    }
            }
        }
    }
}
