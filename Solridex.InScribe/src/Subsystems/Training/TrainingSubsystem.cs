/*
 * Holds the current session and a training proxy, and loads training programs from a local
 * directory when a session in training mode starts. Initialize must run first. It stores the
 * directory, registers this object with the session and connection-settings subsystems, and takes
 * up whatever proxy is already set. The proxy is kept only when it is a TrainingProxy. Any other
 * proxy leaves it null, so the session setup and program refresh quietly do nothing.
 */
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.Subsystems.ConnectionSettings;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.TrainingProxy;
using Solridex.WpfPatterns;
using System.IO;
using System.Diagnostics;
using System.Threading.Tasks;

namespace Solridex.InScribe.Subsystems.Training
{
	public class TrainingSubsystem :
		ISessionSubsystemSink,
		IConnectionSettingsSubsystemSink
	{
		private string trainingDirectory;
		private TraceSource traceSource;
		private SessionSubsystem sessionSubsystem;
		private Session.Session session;
		private ConnectionSettingsSubsystem connectionSettingsSubsystem;
		private TrainingProxy.TrainingProxy privateProxy;

		public TrainingSubsystem()
		{
			traceSource = new TraceSource(GetType().FullName);
		}

		public void Initialize(
			string trainingDirectory,
			SessionSubsystem sessionSubsystem,
			ConnectionSettingsSubsystem connectionSettingsSubsystem)
		{
			traceSource.TraceEvent(TraceEventType.Start, 0, "Initialize: {0}", trainingDirectory);
			try
			{
				this.trainingDirectory = trainingDirectory;

				this.sessionSubsystem = sessionSubsystem;
				this.sessionSubsystem.AddListener(this);

				this.connectionSettingsSubsystem = connectionSettingsSubsystem;
				this.connectionSettingsSubsystem.AddListener(this);

				// A proxy set before this subsystem listened is taken up here, as the transfer
				// subsystem does.
				((IConnectionSettingsSubsystemSink)this).ProxyChanged(connectionSettingsSubsystem.GetProxy());
			}
			finally
			{
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

		/// <summary>
		/// Before Initialize the directory is null, and Directory.Exists returns false for null, so
		/// this reads false until a directory is stored.
		/// </summary>
		public bool IsInstalled => Directory.Exists(trainingDirectory);

		public Task CloseSessionAsync(SessionSubsystem subsystem, Session.Session session)
		{
			this.session = null;

			return Task.FromResult(0);
		}

		public async Task StartingSessionAsync(SessionSubsystem subsystem, Session.Session session)
		{
			this.session = session;

			// The session is stored even outside training mode; only proxy setup and program
			// loading are skipped.
			if (!this.session.IsTrainingMode)
				return;

			var trainingProxy = GetProxy();
			// With no training proxy the settings call is skipped, but the refresh still runs and
			// returns early on its own null check.
			trainingProxy?.SetSessionSettings(session.Identity, session.UserName, session.UserId, session.Token.UserURL, session.CompanyCode);

			await RefreshProgramsAsync();
		}

		public Task StartedSessionAsync(SessionSubsystem subsystem, Session.Session session)
		{
			return Task.FromResult(0);
		}

		public async Task RefreshProgramsAsync()
		{
			traceSource.TraceEvent(TraceEventType.Start, 0, "RefreshProgramsAsync");
			try
			{
				// Both guards return without loading, so a missing directory or proxy leaves the
				// loaded programs untouched.
				if (!IsInstalled)
					return;

				var trainingProxy = GetProxy();
				if (trainingProxy == null)
					return;

				await trainingProxy.LoadProgramsAsync(trainingDirectory);
			}
			finally
			{
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

		public TrainingProxy.TrainingProxy GetProxy()
		{
			return privateProxy;
		}

		private void SetProxy(TrainingProxy.TrainingProxy proxy)
		{
			privateProxy = proxy;
		}

		void IConnectionSettingsSubsystemSink.ProxyChanged(IProxy proxy)
		{
			// The as cast yields null for a non-training proxy, which clears any training proxy
			// held before.
			var trainingProxy = proxy as TrainingProxy.TrainingProxy;
			SetProxy(trainingProxy);
		}
	}
}
