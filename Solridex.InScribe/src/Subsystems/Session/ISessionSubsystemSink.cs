/*
 * Receives asynchronous session notifications for starting, started and closing, each given the
 * subsystem and session.
 */
using System.Threading.Tasks;

namespace Solridex.InScribe.Subsystems.Session {

    public interface ISessionSubsystemSink {
        Task StartingSessionAsync(SessionSubsystem subsystem, Session session);
        Task StartedSessionAsync(SessionSubsystem subsystem, Session session);
        Task CloseSessionAsync(SessionSubsystem subsystem, Session session);
    }
}
