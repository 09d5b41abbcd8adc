/*
 * Receives operation notifications. Starting and completing are awaited, while status updates,
 * general or per operation, are synchronous.
 */
using System.Threading.Tasks;

namespace Solridex.InScribe.Subsystems.Operation {

    public interface IOperationSubsystemSink {
        Task StartingOperationAsync(OperationSubsystem operationSubsystem, Operation operation);
        void UpdatedStatus(OperationSubsystem operationSubsystem, string status);
        void UpdatedOperationStatus(OperationSubsystem operationSubsystem, Operation operation, string status);
        Task CompletingOperationAsync(OperationSubsystem operationSubsystem, Operation operation);
    }
}
