using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using Solridex.InScribe.Editor.CKEditor.Interop;

namespace Solridex.InScribe.Editor.CKEditor
{
    /// <summary>
    /// Task helpers for work that runs on the UI thread in steps and lets the message loop run
    /// between them.
    /// </summary>
    internal static class TaskExtras
    {
        /// <summary>
        /// The result of a TaskCompletionSource whose task carries no value.
        /// </summary>
        internal sealed class Empty
        {
            public static readonly Empty Value = new Empty();

            private Empty()
            {
            }
        }

        /// <summary>
        /// Cancels through the current synchronization context, so the continuations of the task
        /// do not run inside the caller (a cancellation callback, say).
        /// </summary>
        public static void PostTrySetCanceled<T>(TaskCompletionSource<T> source)
        {
            var context = SynchronizationContext.Current;
            if (context != null)
            {
                context.Post(_ => source.TrySetCanceled(), null);
            }
            else
            {
                ThreadPool.QueueUserWorkItem(_ => source.TrySetCanceled());
            }
        }

        /// <summary>
        /// Completes after a WM_TIMER tick of at least the given milliseconds. WM_TIMER is the
        /// lowest priority message, so all pending input and painting is handled first.
        /// </summary>
        public static Task TimerYield(int milliseconds, CancellationToken token)
        {
            if (token.IsCancellationRequested)
            {
                return Task.FromCanceled(token);
            }

            var source = new TaskCompletionSource<Empty>();
            var timer = new WindowsTimer { Interval = Math.Max(milliseconds, WindowsTimer.TIMER_YIELD_INTERVAL) };
            CancellationTokenRegistration registration = default(CancellationTokenRegistration);
            timer.Tick += (sender, e) =>
            {
                timer.Dispose();
                registration.Dispose();
                source.TrySetResult(Empty.Value);
            };
            registration = token.Register(() =>
            {
                timer.Dispose();
                source.TrySetCanceled();
            }, true);
            timer.Start();
            return source.Task;
        }

        /// <summary>
        /// Yields at least once and then as long as input waits in the queue, up to timeout
        /// milliseconds, so synthetic keystrokes are handled before the next are sent.
        /// </summary>
        public static async Task TimerYieldEx(int milliseconds, int timeout)
        {
            var stopwatch = Stopwatch.StartNew();
            do
            {
                await TimerYield(milliseconds, CancellationToken.None);
            }
            while (Win32.AnyInputMessage() && stopwatch.ElapsedMilliseconds < timeout);
        }

        public static bool IsOperationCanceledException(Exception e)
        {
            while (e is AggregateException && e.InnerException != null)
            {
                e = e.InnerException;
            }

            return e is OperationCanceledException;
        }
    }
}
