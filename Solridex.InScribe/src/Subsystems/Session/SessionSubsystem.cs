/*
 * Keeps at most one active Session and walks registered ISessionSubsystemSink listeners through
 * its start and end. SetSessionAsync awaits each sink's StartingSessionAsync, then creates a fresh
 * cancellation source, stores the session and awaits StartedSessionAsync. ClearSessionAsync drops
 * the session, cancels that source and awaits CloseSessionAsync. A shared operationInProgress flag
 * makes a set or clear that arrives while another is still awaiting return false instead of
 * waiting, and a session must be cleared before a new one can be set. TryExclusiveLock works
 * separately, opening a temp file and handing its stream to the session as a lock.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.ServiceProxy.Data;

namespace Solridex.InScribe.Subsystems.Session
{
    public class SessionSubsystem : INotifyPropertyChanged
    {
        #region | variables |

        /// <summary>
        /// Checked and set before the first await of SetSessionAsync and ClearSessionAsync, and
        /// reset in each one's inner finally block, so a failure or early return never leaves it
        /// stuck at true.
        /// </summary>
        private bool operationInProgress;
        private global::Solridex.InScribe.Subsystems.Session.Session currentSession;

        private TraceSource traceSource;

        /// <summary>
        /// A HashSet, so a sink registered twice is still stored only once.
        /// </summary>
        private HashSet<ISessionSubsystemSink> observers = new HashSet<ISessionSubsystemSink>();

        /// <summary>
        /// Non-null only while a session is active; created in SetSessionAsync and cancelled, then
        /// dropped, in ClearSessionAsync.
        /// </summary>
        private CancellationTokenSource activeSessionCancellationTokenSource;

        #endregion

        #region | class methods |

        public SessionSubsystem()
        {
            // The source takes this type's full name, which is the name to configure to see the
            // Start, Stop, Warning and Error events traced below.
            this.traceSource = new TraceSource(this.GetType().FullName);
        }

        #endregion

        public bool IsSessionActive
        {
            get { return this.currentSession != null; }
        }

        public CancellationToken ActiveSessionCancellationToken
        {
            get
            {
                // A token built with true is already cancelled, so work started while no session
                // is active sees cancellation at once.
                if (activeSessionCancellationTokenSource == null)
                    return new CancellationToken(true);

                return activeSessionCancellationTokenSource.Token;
            }
        }

        #region | instance methods |

        public void AddListener(ISessionSubsystemSink sink)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "AddListener");

            try
            {
                if (observers.Contains(sink))
                {
                    traceSource.TraceEvent(TraceEventType.Warning, 0, "Unable to add listener it is already in queue.");
                    return;
                }

                observers.Add(sink);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        public void RemoveListener(ISessionSubsystemSink sink)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "RemoveListener");

            try
            {
                // Remove returns false for a sink that was never added; that case is only traced.
                if (!observers.Remove(sink))
                    traceSource.TraceEvent(TraceEventType.Warning, 0, "Unable to remove listener, it is not in the queue.");
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        public async Task<bool> ClearSessionAsync()
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "ClearSessionAsync");

            try
            {
                if (operationInProgress)
                {
                    traceSource.TraceEvent(TraceEventType.Warning, 0, "Unable to clear session, an operation in progress.");
                    return false;
                }

                operationInProgress = true;

                // The listeners are copied before any await, so a sink that adds or removes
                // listeners during the callbacks cannot change the set being iterated.
                ISessionSubsystemSink[] currentObservers = observers.ToArray();

                try
                {
                    // The session is detached before the null check and before the sinks run, so
                    // IsSessionActive is already false during CloseSessionAsync and stays false
                    // even if a sink throws.
                    Session session = this.currentSession;
                    this.currentSession = null;

                    if (session == null)
                    {
                        traceSource.TraceEvent(TraceEventType.Warning, 0, "Unable to clear session, there is non active.");
                        return false;
                    }

                    // The token is signalled before any sink is told the session is closing.
                    activeSessionCancellationTokenSource.Cancel();
                    activeSessionCancellationTokenSource = null;

                    // Sinks run concurrently; if any of them faults, the exception reaches the
                    // catch below and the method returns false, although the session is already
                    // gone.
                    await Task.WhenAll(currentObservers.Select(i => i.CloseSessionAsync(this, session)));

                    return true;
                }
                catch (Exception e)
                {
                    traceSource.TraceEvent(TraceEventType.Error, 0, "Error occurred while clearing sesssion: {0}", e);
                    return false;
                }
                finally
                {
                    operationInProgress = false;
                }
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }

        }

        public async Task<bool> SetSessionAsync(Session session)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "SetSessionAsync");

            try
            {
                // This is thrown outside the inner try, so it reaches the caller instead of being
                // turned into false.
                if (session == null)
                    throw new ArgumentNullException("session", "Use ClearSessionAsync to destroy the active session");

                if (operationInProgress)
                {
                    traceSource.TraceEvent(TraceEventType.Warning, 0, "Unable to set session, an operation in progress.");
                    return false;
                }

                operationInProgress = true;

                ISessionSubsystemSink[] currentObservers = observers.ToArray();

                try
                {
                    // A second set without a clear is refused: for example, after setting A,
                    // setting B returns false and A stays current.
                    if (this.currentSession != null)
                    {
                        traceSource.TraceEvent(TraceEventType.Warning, 0, "Unable to set session, current session has not been deactivated.");
                        return false;
                    }

                    // Sinks see the new session here while IsSessionActive is still false; if one
                    // throws, the set ends with false and nothing is stored.
                    await Task.WhenAll(currentObservers.Select(i => i.StartingSessionAsync(this, session)));

                    // The source is created before the session is stored, so the token is live by
                    // the time StartedSessionAsync runs.
                    activeSessionCancellationTokenSource = new CancellationTokenSource();

                    this.currentSession = session;

                    // If a sink throws here, the session stays active but the method still returns
                    // false.
                    await Task.WhenAll(currentObservers.Select(i => i.StartedSessionAsync(this, session)));

                    return true;
                }
                catch (Exception e)
                {
                    traceSource.TraceEvent(TraceEventType.Error, 0, "An error occurred while setting sesssion: {0}", e);
                    return false;
                }
                finally
                {
                    operationInProgress = false;
                }
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        public Session GetCurrentSession()
        {
            return currentSession;
        }

        public Session CurrentSession
        {
            get { return this.currentSession; }
        }

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
        /// <summary>
        /// Returns true once the stream is open and attached to the session; any failure, including
        /// a null session or a folder or file that cannot be opened, is traced and gives false.
        /// </summary>
        public bool TryExclusiveLock(global::Solridex.InScribe.Subsystems.Session.Session session)
        {
            try
            {
                // Builds the lock file path. For example, user "mt01" in company "C1" gives
                // "%TEMP%\Solridex\Exclusive Sessions\Session_mt01_C1". Only the user name and
                // company code key it, and only processes that resolve the same temp folder see
                // one another's lock.
                var tempPath = Path.Combine(Path.GetTempPath(), "Solridex", "Exclusive Sessions");
                Directory.CreateDirectory(tempPath);

                var fileName = string.Format("Session_{0}_{1}", session.UserName, session.CompanyCode);
                var filePath = Path.Combine(tempPath, fileName);
                // The share mode allows only deletion, so while this handle is open another
                // attempt to open the same file for reading and writing throws, and the outer
                // catch turns that into false; this is what makes the lock exclusive.
                var stream = new FileStream(filePath, FileMode.Create, FileAccess.ReadWrite, FileShare.Delete);

                try
                {
                    // FileShare.Delete lets the file be deleted while it is still held open, so it
                    // does not stay on disk after the handle is closed; a failure here is only
                    // traced and the lock is still granted.
                    File.Delete(filePath);
                }
                catch (Exception ex)
                {
                    traceSource.TraceEvent(TraceEventType.Error, 0, "An error occurred while deleting lock file: {0}", ex);
                }

                // From here on the session owns the stream, and disposing the session closes it
                // and releases the lock.
                session.ExclusiveFileHandle = stream;
                return true;
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "An error occurred while obtaining session lock: {0}", ex);
                return false;
            }
        }
    }
}
