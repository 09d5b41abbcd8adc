/*
 * Checks out work items from the service proxy and downloads them as jobs, uploads finished
 * transcriptions, and wraps job flows so a job is held back while it uploads. Initialize wires
 * this object to the connection-settings and session subsystems. The proxy and the session, with
 * its checkout URL, must be in place before a download or upload runs. Registered
 * ITransferSubsystemSink observers decide how many jobs each download round fetches and are told
 * of each stage. The uploadingJobs set links UploadJobAsync to every grounded flow, which stops or
 * resumes its job as uploads start and end.
 */
using Solridex.DataFlow;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.InScribe.ServiceProxy.Data;
using Solridex.InScribe.Subsystems.ConnectionSettings;
using Solridex.InScribe.Subsystems.Database;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.Subsystems.Storage;
using Solridex.ShadowSync.Model;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using CompanyUser = Solridex.InScribe.Subsystems.Database.Entities.CompanyUser;

namespace Solridex.InScribe.Subsystems.Transfer
{
	public class TransferSubsystem :
		IConnectionSettingsSubsystemSink,
		ISessionSubsystemSink
	{
		private TraceSource traceSource = new TraceSource(typeof(TransferSubsystem).FullName);
		private ConnectionSettingsSubsystem connectionSettingsSubsystem;
		private SessionSubsystem sessionSubsystem;
		private StorageSubsystem storageSubsystem;
		private DatabaseSubsystem databaseSubsystem;
		private Session.Session session;
		/// <summary>
		/// Taken from the company user when a session starts, and used as the target of every
		/// checkout.
		/// </summary>
		private Uri sessionCheckoutWorkItemsURL;
		private ServiceProxy.IProxy privateProxy;

		/// <summary>
		/// Each grounded flow joins in its constructor and leaves in Disposing, so uploads can
		/// notify every live flow.
		/// </summary>
		private HashSet<GroundedJobFlow> _groundedJobFlows = new HashSet<GroundedJobFlow>();

		public IFlow<Job.Job> CreateGroundedJobFlow(IFlow<Job.Job> sourceJobFlow)
		{
			var flow = new GroundedJobFlow(this, sourceJobFlow);
			return flow;
		}

		// A private subclass.  This is because only the Transfer subsystem may raise
		// the Stopped event for this flow.  We have to forward it along however.
		private class GroundedJobFlow : Flow<Job.Job>, IFlowMeter<Job.Job>
		{
			private TransferSubsystem transferSubsystem;
			private IFlow<Job.Job> sourceJobFlow;

			/// <summary>
			/// hasJob and job mirror the latest value from the source flow, and state makes Stopped
			/// fire once per change rather than on every notice.
			/// </summary>
			private bool hasJob;
			private Job.Job job;
			private FlowState state;

			public GroundedJobFlow(TransferSubsystem transferSubsystem, IFlow<Job.Job> sourceJobFlow)
			{
				this.transferSubsystem = transferSubsystem;
				this.sourceJobFlow = sourceJobFlow;

				// Attaching makes the source call the IFlowMeter members below whenever its job
				// changes.
				this.sourceJobFlow.Attach(this);

				this.transferSubsystem._groundedJobFlows.Add(this);
			}

			protected override void Disposing()
			{
				// Leaves the set before the back reference is cleared, since removal needs that
				// reference.
				transferSubsystem._groundedJobFlows.Remove(this);
				transferSubsystem = null;

				this.sourceJobFlow.Detach(this);
				this.sourceJobFlow = null;

				base.Disposing();
			}

			public void OnJobStartUploading(Job.Job job)
			{
				// Only an upload of the job this flow currently holds, matched by LocalId, affects
				// it.
				if (!hasJob)
					return;
				if (!(this.job.LocalId.Equals(job.LocalId)))
					return;

				if (state != FlowState.Stopped)
				{
					state = FlowState.Stopped;
					OnStopped();
				}
			}

			public void OnJobStopUploading(Job.Job job)
			{
				if (!hasJob)
					return;
				if (!(this.job.LocalId.Equals(job.LocalId)))
					return;

				// Unlike Stopped, Flowing is raised even if the state already was Flowing,
				// offering the job passed in again.
				state = FlowState.Flowing;
				OnFlowing(job);
			}

			void IFlowMeter<Job.Job>.Flowing(Job.Job value)
			{
				hasJob = true;
				this.job = value;

				// If job A arrives while A is uploading, the flow reports Stopped instead. When
				// A's upload ends, OnJobStopUploading emits A.
				if (!transferSubsystem.IsUploadingJob(value))
				{
					state = FlowState.Flowing;
					OnFlowing(value);
				}
				else
				{
					if (state != FlowState.Stopped)
					{
						state = FlowState.Stopped;
						OnStopped();
					}
				}
			}

			void IFlowMeter<Job.Job>.Stopped()
			{
				// With the job cleared, later upload notices are ignored until the source flows
				// again.
				hasJob = false;
				this.job = null;

				if (state != FlowState.Stopped)
				{
					state = FlowState.Stopped;
					OnStopped();
				}
			}
		}

		/// <summary>
		/// A count of 1 lets only one download round run at a time, and later callers wait here.
		/// </summary>
		SemaphoreSlim downloadMoreJobsSemaphore = new SemaphoreSlim(1, 1);
		/// <summary>
		/// AddListener and RemoveListener change this set under lockObject.
		/// </summary>
		HashSet<ITransferSubsystemSink> observers = new HashSet<ITransferSubsystemSink>();

		public void Initialize(
			ConnectionSettingsSubsystem connectionSettingsSubsystem,
			SessionSubsystem sessionSubsystem,
			DatabaseSubsystem databaseSubsystem,
			StorageSubsystem storageSubsystem)
		{
			this.databaseSubsystem = databaseSubsystem;
			this.storageSubsystem = storageSubsystem;

			this.connectionSettingsSubsystem = connectionSettingsSubsystem;
			this.connectionSettingsSubsystem.AddListener(this);

			this.sessionSubsystem = sessionSubsystem;
			this.sessionSubsystem.AddListener(this);

			// A proxy set before this object listened is taken up here.
			var proxy = connectionSettingsSubsystem.GetProxy();
			SetProxy(proxy);
		}

		public void AddListener(ITransferSubsystemSink sink)
		{
			traceSource.TraceEvent(TraceEventType.Start, 0, nameof(AddListener));
			try
			{
				lock (lockObject)
				{
					// A duplicate add is logged and ignored rather than registered twice.
					if (observers.Contains(sink))
					{
						traceSource.TraceEvent(TraceEventType.Warning, 0, $"Cannot add listener. It is already in queue.");
						return;
					}
					observers.Add(sink);
				}
			}
			finally
			{
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

		public void RemoveListener(ITransferSubsystemSink sink)
		{
			traceSource.TraceEvent(TraceEventType.Start, 0, nameof(RemoveListener));
			try
			{
				lock (lockObject)
				{
					if (!observers.Remove(sink))
					{
						traceSource.TraceEvent(TraceEventType.Warning, 0, $"Cannot remove listener. It does not exist in queue.");
						return;
					}
				}
			}
			finally
			{
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

		public async Task DownloadMoreJobsAsync(CancellationToken cancellationToken)
		{
			traceSource.TraceEvent(TraceEventType.Start, 0, nameof(DownloadMoreJobsAsync));
			try
			{
				// Asked with a count of 0 before waiting on the semaphore. A single observer that
				// refuses ends the call with nothing fetched.
				var shouldFetch = observers.All(i => i.ShouldFetchMoreJobs(0));
				if (!shouldFetch)
				{
					traceSource.TraceEvent(TraceEventType.Information, 0, $"A listener denied the request for additional jobs.");
					return;
				}

				var serviceProxy = GetProxy();

				var downloadedJobs = new List<Job.Job>();

				await downloadMoreJobsSemaphore.WaitAsync(cancellationToken);
				try
				{
					// Every observer is told before the loop. The finally below reports the jobs
					// downloaded so far, whether the loop breaks, throws or is cancelled.
					await Task.WhenAll(observers.Select(i => i.StartingDownloadsAsync()));
					try
					{
						// For example, an observer that allows three jobs returns false once the
						// count reaches 3, ending the loop after the third download.
						while (observers.All(i => i.ShouldFetchMoreJobs(downloadedJobs.Count())))
						{
							cancellationToken.ThrowIfCancellationRequested();

							// Local work items are gathered fresh from all observers each round
							// and sent with the checkout.
							var localWorkItems = new List<Uri>();
							foreach (var observer in observers)
							{
								foreach (var localWorkItem in observer.GetLocalWorkItems())
								{
									localWorkItems.Add(localWorkItem);
								}
							}

							var checkout = ModelFactory.CreateCheckout(localWorkItems);

							var workItem = await serviceProxy.CheckoutWorkItemAsync(
								checkout,
								sessionCheckoutWorkItemsURL,
								session.Token,
								cancellationToken
								);

							// A null work item means the service has nothing to check out, and the
							// loop ends normally.
							if (workItem == null)
							{
								traceSource.TraceEvent(TraceEventType.Information, 0, $"No more jobs to checkout");
								break;
							}

							try
							{
								var job = ModelFactory.CreateJobFromWorkItem(workItem);

								// A job downloaded in training mode takes the program and lesson whose file is
								// its dictation: the lessons chosen in the training wizard find their jobs by them.
								if (serviceProxy is TrainingProxy.TrainingProxy trainingProxy
									&& trainingProxy.TryGetLesson(job.DictationURL, out var program, out var lesson))
								{
									job.TrainingProgram = program.Id;
									job.TrainingLesson = lesson.Id;
								}

								await Task.WhenAll(observers.Select(i => i.DownloadingJobAsync(job)));

								var transferProgressDelegate = new TransferProgressDelegate(
									(transferredBytes, totalBytes) =>
								{
									foreach (var observer in observers)
									{
										observer.DownloadProgressUpdate(job, transferredBytes, totalBytes);
									}
								});

								// The caller's token is not passed, so once a work item is checked
								// out, cancellation does not stop its download.
								await DownloadJobAsync(job, transferProgressDelegate, CancellationToken.None);

								downloadedJobs.Add(job);

								await Task.WhenAll(observers.Select(i => i.DownloadedJobAsync(job)));
							}
							catch (Exception e)
							{
								// Any failure after checkout checks the work item back in and then
								// rethrows, which ends the loop.
								traceSource.TraceEvent(TraceEventType.Error, 0, "Exception after checkout: {0}", e);

								// The check-in gets its own 10-second timeout, independent of the
								// caller's token, which may already be cancelled.
								using (var timeoutTokenSource = new CancellationTokenSource(TimeSpan.FromSeconds(10)))
								{
									await serviceProxy.CheckInWorkItemAsync(
										workItem.EditMediaURL,
										session.Token,
										timeoutTokenSource.Token);
								}

								traceSource.TraceEvent(TraceEventType.Information, 0, "Work item checked back in: {0}", workItem.EditMediaURL);

								throw;
							}
						}
					}
					finally
					{
						await Task.WhenAll(observers.Select(i => i.FinishedDownloadsAsync(downloadedJobs)));
					}
				}
				finally
				{
					downloadMoreJobsSemaphore.Release();
				}
			}
			finally
			{
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

		public delegate void TransferProgressDelegate(int transferredBytes, int totalBytes);

		public async Task DownloadJobAsync(
			Job.Job job,
			TransferProgressDelegate transferProgressDelegate,
			CancellationToken cancellationToken)
		{
			traceSource.TraceEvent(TraceEventType.Start, 0, nameof(DownloadJobAsync));
			try
			{
				// Wraps the caller's callback so an exception from it is only logged and does not
				// abort the download.
				var progressReportDelegate = new ProxyDelegates.ProgressReportDelegate(
					(transferredBytes, totalBytes) =>
					{
						try
						{
							transferProgressDelegate(transferredBytes, totalBytes);
						}
						catch (Exception e)
						{
							traceSource.TraceEvent(TraceEventType.Error, 0, "Failed to report download progress: {0}", e);
						}
					});

				var serviceProxy = GetProxy();

				// Download the transcription text content
				var transcriptionContent = await serviceProxy.GetTranscriptionContentAsync(
					job.TranscriptionURL,
					session.Token,
					cancellationToken);

				// With no transcription content, the job keeps its existing content type and
				// document, and the dictation is still downloaded.
				if (transcriptionContent != null)
				{
					if (transcriptionContent.ContentString == null)
						traceSource.TraceEvent(TraceEventType.Information, 0, "Downloaded Transcription Content String is null: {0}", job.LocalId);
					else if (string.IsNullOrWhiteSpace(transcriptionContent.ContentString))
						traceSource.TraceEvent(TraceEventType.Information, 0, "Downloaded Transcription Content String is empty: {0}", job.LocalId);
					else
						traceSource.TraceEvent(TraceEventType.Information, 0, "Downloaded Transcription Content String available: {0}", job.LocalId);

					// Set the pending content type
					job.TranscriptionContentType =
						ServiceProxyContentTypesExtensions.GetTranscriptionContentTypeUri(transcriptionContent.MediaType)
							?? ServiceProxyContentTypesExtensions.GetDefaultTranscriptionContentType();

					// Load the pending content based on the pending content type
					if (transcriptionContent.ContentString != null)
						using (var stream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(transcriptionContent.ContentString)))
							await job.LoadDocumentAsync(stream);
				}
				else
				{
					traceSource.TraceEvent(TraceEventType.Information, 0, "Downloaded Transcription Content is null: {0}", job.LocalId);
				}

				// Download the dictation audio
				var dictationContent = await serviceProxy.GetDictationFileAsync(
					job.DictationURL,
					progressReportDelegate,
					session.Token,
					cancellationToken);

				job.DictationMediaType = dictationContent.MediaType;

				using (var stream = new MemoryStream(dictationContent.ContentBytes))
					await job.LoadDictationAsync(stream);

				// Corrections as dictated based off of another transcription rather than base InScribe transcription.
				if (job.CorrectionTranscriptionID != null && job.CorrectionTranscriptionID != 0)
				{
					// For example, an ID of 42 yields "Corrections made as dictated in TID 42". It
					// is appended on a new line to existing comments. A null or 0 ID adds nothing.
					string correctionComments = $"Corrections made as dictated in TID {job.CorrectionTranscriptionID}";
					if (job.Comments != null)
						job.Comments = $"{job.Comments}{Environment.NewLine}{correctionComments}";
					else
						job.Comments = correctionComments;
				}

				if (job.CorrectionDictationURL != null)
				{
					// The correction dictation reports through the same progress delegate, so
					// observers see it as progress for the same job.
					var correctionDictationContent = await serviceProxy.GetDictationFileAsync(
						job.CorrectionDictationURL,
						progressReportDelegate,
						session.Token,
						cancellationToken);

					job.CorrectionDictationMediaType = correctionDictationContent.MediaType;

					using (var stream = new MemoryStream(correctionDictationContent.ContentBytes))
						await job.LoadCorrectionDictationAsync(stream);
				}
			}
			finally
			{
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

		/// <summary>
		/// Returns true only when the package is sent. Cancellation and other exceptions both
		/// return false, with cancellation not logged. The finally always releases the job back to
		/// its flows.
		/// </summary>
		public async Task<bool> UploadJobAsync(Job.Job uploadJob, CancellationToken cancellationToken)
		{
			traceSource.TraceEvent(TraceEventType.Start, 0, nameof(UploadJobAsync));
			try
			{
				// The job is added before flows are notified, so IsUploadingJob already reports it
				// during that notice. The flow set is copied before iterating.
				uploadingJobs.Add(uploadJob);
				this._groundedJobFlows.ToList().ForEach(i => i.OnJobStartUploading(uploadJob));

				var serviceProxy = GetProxy();

				// A missing company user throws here, is caught below and yields false.
				if (!databaseSubsystem.TryGetCompanyUser(session.Identity, out CompanyUser companyUser))
					throw new InvalidOperationException("Company user is null");

				var workItem = ModelFactory.CreateWorkItem(uploadJob);
				workItem.IsCompleted = true;

				string transcriptionContent;
				using (var stream = new MemoryStream())
				{
					await uploadJob.SaveDocumentAsync(stream);
					stream.Seek(0, SeekOrigin.Begin);

					// The document is saved to a stream and sent as UTF-8 text.
					transcriptionContent = System.Text.Encoding.UTF8.GetString(stream.ToArray());
				}

				// The transcription's content type picks the media type, or the default if it has
				// none. The charset is set to UTF-8 to match the encoding above.
				var contentType = new MediaTypeHeaderValue(
					ServiceProxyContentTypesExtensions.GetTranscriptionMediaType(uploadJob.TranscriptionContentType)
						?? ServiceProxyContentTypesExtensions.GetDefaultTranscriptionMediaType());
				contentType.CharSet = System.Text.Encoding.UTF8.WebName;

				await serviceProxy.UploadTranscriptionPackageAsync(
					workItem,
					transcriptionContent,
					contentType,
					companyUser.IncomingPackagesURL,
					session.Token,
					cancellationToken);

				return true;
			}
			catch (OperationCanceledException e)
			{
			}
			catch (Exception e)
			{
				traceSource.TraceEvent(TraceEventType.Error, 0, "Error in Upload Job Async: {0}", e);
			}
			finally
			{
				uploadingJobs.Remove(uploadJob);
				this._groundedJobFlows.ToList().ForEach(i => i.OnJobStopUploading(uploadJob));

				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}

			return false;
		}

		/// <summary>
		/// Jobs whose upload is in progress. Flows check membership through IsUploadingJob.
		/// </summary>
		HashSet<Job.Job> uploadingJobs = new HashSet<Job.Job>();

		public bool IsUploadingJob(Job.Job job)
		{
			return uploadingJobs.Contains(job);
		}

		public IEnumerable<Job.Job> GetUploadJobs()
		{
			// Returns a copy, so callers do not see later changes to the set.
			return uploadingJobs.ToArray();
		}


		#region IConnectionSettingsSubsystemSink

		private ServiceProxy.IProxy GetProxy()
		{
			return privateProxy;
		}

		private void SetProxy(ServiceProxy.IProxy proxy)
		{
			privateProxy = proxy;
		}

		private object lockObject = new object();

		void IConnectionSettingsSubsystemSink.ProxyChanged(IProxy proxy)
		{
			SetProxy(proxy);
		}

		#endregion

		#region ISessionSubsystemSink

		Task ISessionSubsystemSink.StartedSessionAsync(SessionSubsystem subsystem, Session.Session session)
		{
			// If the company user is missing, the session and checkout URL keep their previous
			// values, possibly null. The session is stored only here, not when it starts.
			if (!databaseSubsystem.TryGetCompanyUser(session.Identity, out CompanyUser companyUser))
			{
				traceSource.TraceEvent(
					TraceEventType.Error,
					0,
					$"Session was started, but unable to fetch user from database");
			}
			else
			{
				this.session = session;
				this.sessionCheckoutWorkItemsURL = companyUser.CheckoutWorkItemsURL;
			}

			return Task.FromResult(0);
		}

		Task ISessionSubsystemSink.CloseSessionAsync(SessionSubsystem subsystem, Session.Session session)
		{
			// Only the session is cleared. The checkout URL stays until the next successful
			// session start.
			this.session = null;

			return Task.FromResult(0);
		}

		Task ISessionSubsystemSink.StartingSessionAsync(SessionSubsystem subsystem, Session.Session session)
		{
			return Task.FromResult(0);
		}

		#endregion
	}
}
