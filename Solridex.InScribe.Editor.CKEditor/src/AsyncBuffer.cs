/*
 * Hands values of T from producers to consumers. Each posted value or exception either completes
 * the oldest receive that is still waiting, or is stored as an already finished task for a later
 * receive. One lock guards both queues. Complete, which Dispose also calls, empties the queues and
 * cancels any receive still waiting. After that, every Post, PostError or ReceiveAsync call
 * throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Solridex.InScribe.Editor.CKEditor
{
    [Obsolete]
    class AsyncBuffer<T> : IDisposable
    {
        /// <summary>
        /// Results posted while no receive was waiting, each one already completed; ReceiveAsync
        /// hands them out oldest first.
        /// </summary>
        readonly Queue<TaskCompletionSource<T>> _posted = new Queue<TaskCompletionSource<T>>();
        /// <summary>
        /// Receives waiting for a value. An entry may already have been cancelled through its
        /// token, and Post and PostError then skip it.
        /// </summary>
        readonly Queue<TaskCompletionSource<T>> _requested = new Queue<TaskCompletionSource<T>>();
        readonly object _lock = new object();
        /// <summary>
        /// Cancelled once, by Complete. It marks the buffer as finished and also cancels the
        /// continuation of each pending ReceiveAsync task.
        /// </summary>
        readonly CancellationTokenSource _completeCts = new CancellationTokenSource();

        public AsyncBuffer() { }

        public void Post(T item)
        {
            TaskCompletionSource<T> request = null;

            lock (_lock)
            {
                if (_completeCts.IsCancellationRequested)
                {
                    throw new InvalidOperationException("Post");
                }

                // Drops requests that have already finished, such as ones cancelled through their
                // token, so the item goes to a receiver that is still waiting.
                while (_requested.Any() && _requested.Peek().Task.IsCompleted)
                {
                    _requested.Dequeue();
                }

                if (_requested.Any())
                {
                    request = _requested.Dequeue();
                }
                else
                {
                    var post = new TaskCompletionSource<T>();
                    _posted.Enqueue(post);
                    post.SetResult(item);
                }
            }

            // Completed outside the lock so that continuations which run synchronously on the
            // receiver's side do not run while the lock is held.
            request?.TrySetResult(item);
        }

        public void PostError(Exception ex)
        {
            TaskCompletionSource<T> request = null;

            lock (_lock)
            {
                if (_completeCts.IsCancellationRequested)
                {
                    throw new InvalidOperationException("PostError");
                }

                while (_requested.Any() && _requested.Peek().Task.IsCompleted)
                {
                    _requested.Dequeue();
                }

                if (_requested.Any())
                {
                    request = _requested.Dequeue();
                }
                else
                {
                    var post = new TaskCompletionSource<T>();
                    _posted.Enqueue(post);
                    post.SetException(ex);
                }
            }

            request?.TrySetException(ex);
        }

        public Task<T> ReceiveAsync(CancellationToken token = default(CancellationToken))
        {
            lock (_lock)
            {
                if (_completeCts.IsCancellationRequested)
                {
                    throw new InvalidOperationException("ReceiveAsync");
                }

                if (_posted.Any())
                {
                    return _posted.Dequeue().Task;
                }

                var tcs = new TaskCompletionSource<T>();
                // Cancelling the token moves the request to the canceled state, and Post and
                // PostError later dequeue and skip it.
                var reg = token.Register(() => tcs.TrySetCanceled());
                _requested.Enqueue(tcs);

                // The continuation disposes the token registration however the request finishes,
                // and Unwrap passes the request's own outcome through. If Complete cancels
                // _completeCts first, the continuation is cancelled and the returned task ends
                // canceled.
                return tcs
                    .Task
                    .ContinueWith(
                        task => // cleanup, do this even if completed or cancelled
                        {
                            reg.Dispose();
                            return task;
                        },
                        _completeCts.Token,
                        TaskContinuationOptions.ExecuteSynchronously,
                        TaskScheduler.Default
                    )
                    .Unwrap();
            }
        }

        public void Complete()
        {
            lock (_lock)
            {
                if (_completeCts.IsCancellationRequested)
                {
                    // Repeated calls do nothing, so calling Dispose after Complete has no further
                    // effect.
                    return;
                }

                _posted.Clear();
                _requested.Clear();
                _completeCts.Cancel();
            }
        }

        public void Dispose()
        {
            Complete();
        }
    }
}
