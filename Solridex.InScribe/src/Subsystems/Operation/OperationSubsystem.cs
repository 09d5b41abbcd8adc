/*
 * Serializes busy operations with a semaphore that has one slot. StartOperationAsync takes the
 * slot, waiting or refusing at once according to the operation's ShouldWaitWhenBusy, records the
 * operation and tells every listener. CompleteOperationAsync tells the listeners again, then
 * clears the record and frees the slot. Each start that gets past taking the slot must be matched
 * by one completion of the same Operation object, or later starts wait or are refused. The two
 * status methods only pass text on to the listeners and never touch the slot.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Solridex.InScribe.Subsystems.Operation
{
    /// <summary>
    /// Runs one busy operation at a time and carries the status text of the program. An operation
    /// that starts while another runs is refused, unless it asks to wait, in which case it starts
    /// once the running one completes.
    /// </summary>
    public class OperationSubsystem
    {
        private readonly TraceSource traceSource;
        private readonly HashSet<IOperationSubsystemSink> observers = new HashSet<IOperationSubsystemSink>();
        /// <summary>
        /// Holds one count at most, so a single operation holds the slot; only
        /// CompleteOperationAsync releases it.
        /// </summary>
        private readonly SemaphoreSlim busySemaphore = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Set right after the slot is taken and cleared right before it is freed; IsBusy and
        /// CurrentOperation read it.
        /// </summary>
        private Operation currentOperation;

        public OperationSubsystem()
        {
            traceSource = new TraceSource(GetType().FullName);
        }

        public bool IsBusy => this.currentOperation != null;

        public Operation CurrentOperation => this.currentOperation;

        public void AddListener(IOperationSubsystemSink sink)
        {
            this.observers.Add(sink);
        }

        public void RemoveListener(IOperationSubsystemSink sink)
        {
            this.observers.Remove(sink);
        }

        public async Task StartOperationAsync(Operation operation, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "StartOperationAsync: {0}", operation.Description);
            try
            {
                if (operation.ShouldWaitWhenBusy)
                {
                    // If the token is cancelled, this throws OperationCanceledException without
                    // taking the slot, so no completion is owed.
                    await this.busySemaphore.WaitAsync(cancellationToken);
                }
                else if (!this.busySemaphore.Wait(0))
                {
                    // Wait(0) takes the slot only if it is free, without blocking; when it is
                    // taken, the refusal names the running operation.
                    throw new InvalidOperationException(string.Format("Unable to start '{0}', '{1}' is running.", operation.Description, this.currentOperation?.Description));
                }

                this.currentOperation = operation;
                // The listeners are copied first, so one may add or remove listeners while being
                // told. If a listener throws, the slot stays taken, and the caller still owes a
                // completion.
                await Task.WhenAll(this.observers.ToArray().Select(i => i.StartingOperationAsync(this, operation)));
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        public async Task CompleteOperationAsync(Operation operation)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "CompleteOperationAsync: {0}", operation.Description);
            try
            {
                // Compares references, so a different Operation object with the same description
                // is refused and the slot stays taken.
                if (this.currentOperation != operation)
                {
                    throw new InvalidOperationException(string.Format("'{0}' is not the running operation.", operation.Description));
                }

                try
                {
                    await Task.WhenAll(this.observers.ToArray().Select(i => i.CompletingOperationAsync(this, operation)));
                }
                finally
                {
                    // In a finally block, so the slot is freed even when a listener throws; that
                    // listener's exception still reaches the caller.
                    this.currentOperation = null;
                    this.busySemaphore.Release();
                }
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        public void UpdateOperationStatus(Operation operation, string status)
        {
            // Tells the listeners one after another on the caller's thread, and does not check
            // that operation is the running one.
            foreach (var observer in this.observers.ToArray())
            {
                observer.UpdatedOperationStatus(this, operation, status);
            }
        }

        public void UpdateStatus(string status)
        {
            foreach (var observer in this.observers.ToArray())
            {
                observer.UpdatedStatus(this, status);
            }
        }
    }
}
