using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using ShadowSyncServer;
using Solridex.DataFlow;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.Subsystems.Caching;
using Solridex.InScribe.Subsystems.ConnectionSettings;
using Solridex.InScribe.Subsystems.Database;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Operation;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.Subsystems.Storage;
using Solridex.InScribe.Subsystems.Training;
using Solridex.InScribe.Subsystems.Transfer;
using Xunit;

namespace Solridex.InScribe.Tests
{
    /// <summary>
    /// The session's data and transfer: the subsystems joined as the program joins them, talking
    /// through Proxy to the service's stand-in, started in-process on a free loopback port.
    /// </summary>
    public class SessionDataTests : IAsyncLifetime
    {
        /// <summary>
        /// The same file name is used when a second DatabaseSubsystem loads what the first saved.
        /// </summary>
        private const string DATABASE_FILE = "Database.xml";
        private static readonly CancellationToken none = CancellationToken.None;
        private static readonly Uri clientId = new Uri("http://clients.example/1");

        /// <summary>
        /// A fresh Guid folder per test instance keeps the tests' database files apart; it is
        /// deleted with everything in it on dispose.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), "SessionDataTests", Guid.NewGuid().ToString("N"));
        private WebApplication server;
        private Proxy proxy;
        private Session session;
        private readonly ConnectionSettingsSubsystem connectionSettings = new ConnectionSettingsSubsystem();
        private readonly SessionSubsystem sessions = new SessionSubsystem();
        private readonly DatabaseSubsystem database = new DatabaseSubsystem();
        private readonly CachingSubsystem caching = new CachingSubsystem();
        private readonly TransferSubsystem transfer = new TransferSubsystem();
        /// <summary>
        /// Hears the transfer subsystem's events; it stops downloads after one job.
        /// </summary>
        private readonly Sink sink = new Sink();

        public async Task InitializeAsync()
        {
            this.server = StandInServer.Create(new[] { "--urls", "http://127.0.0.1:0" });
            await this.server.StartAsync();
            this.proxy = new Proxy(new Uri(this.server.Urls.First() + "/"));
            var token = await this.proxy.LoginAsync("DEMO", "mt1", "Dictate-1", "WS1", "6.1.0", "127.0.0.1", null, none);
            // The login's token and its user URL are wrapped into the subsystems' Session; the
            // false in this slot is where the training test passes true.
            this.session = new Session(token, token.UserURL, "DEMO", "mt1", "Dictate-1", 1, false, "WS1");

            // A listener added before Initialize is kept (the trace source is made up front).
            this.transfer.AddListener(this.sink);
            // The proxy is set before any subsystem is initialized over these connection settings.
            this.connectionSettings.SetProxy(this.proxy);
            await this.database.InitializeAsync(this.root, DATABASE_FILE, this.session);
            this.caching.Initialize(this.connectionSettings, this.sessions, this.database);
            this.transfer.Initialize(this.connectionSettings, this.sessions, this.database, new StorageSubsystem());
            // The session is set last, after every listener subsystem is initialized over the
            // shared session subsystem; setting it must report success.
            Assert.True(await this.sessions.SetSessionAsync(this.session));
        }

        public async Task DisposeAsync()
        {
            this.proxy.Dispose();
            await this.server.DisposeAsync();
            if (Directory.Exists(this.root))
            {
                Directory.Delete(this.root, true);
            }
        }

        [Fact]
        public async Task AJobIsDownloadedWithItsDictationAndTranscriptionThenUploadedFinished()
        {
            // One run only: the sink's ShouldFetchMoreJobs is false once one job is downloaded.
            await this.transfer.DownloadMoreJobsAsync(none);

            var job = Assert.Single(this.sink.Downloaded);
            // The batch reported at the finish must hold the same job instance that was reported
            // downloaded, not a copy.
            Assert.Same(job, Assert.Single(this.sink.Finished));
            Assert.Equal("audio/x-wav", job.DictationMediaType);
            Assert.True(job.GetDictationStream().Length > 0);
            Assert.Contains("HISTORY OF PRESENT ILLNESS", await GetDocumentAsync(job));

            // A grounded flow of the job stops while the job uploads and flows again after.
            var source = new Source<Job>();
            source.Fill(job);
            var meter = new Meter();
            this.transfer.CreateGroundedJobFlow(source).Attach(meter);

            // The job is marked done and given its new document before the upload, so the service
            // records it completed.
            job.IsDone = true;
            await job.LoadDocumentAsync(new MemoryStream(Encoding.UTF8.GetBytes("<p>Ankle is healing.</p>")));
            Assert.True(await this.transfer.UploadJobAsync(job, none));
            Assert.Equal(new[] { "Flowing", "Stopped", "Flowing" }, meter.Events);

            // The work item is read back directly, with the session's token, to see what the
            // service now holds.
            var held = await this.proxy.GetWorkItemAsync(job.RemoteId, this.session.Token, none);
            Assert.True(held.Content.IsCompleted);
            // What the upload leaves out stays the service's, and the moments stay whatever the zone.
            Assert.Equal(1, held.Content.Priority);
            // DateTimeOffset equality compares instants, so a value returned in another offset
            // still passes.
            Assert.Equal(new DateTimeOffset(2026, 12, 1, 15, 0, 0, TimeSpan.Zero), held.Content.DateDictated);
            Assert.Equal(new DateTimeOffset(2026, 12, 1, 15, 30, 0, TimeSpan.Zero), held.Content.AppointmentDate);
        }

        [Fact]
        public async Task TheDatabaseFilledFromTheServiceIsSavedAndLoadedAgainForTheSession()
        {
            // The session's start read the company user and its clients.
            Assert.True(this.database.TryGetCompanyUser(this.session.Identity, out var companyUser));
            // The database is keyed by this id, while the fetch below goes to the server's own
            // path.
            var headerConfigurationId = new Uri("http://clients.example/1/HeaderConfigurations/1");
            this.database.Update(headerConfigurationId, await this.proxy.GetClientHeaderConfigurationAsync(
                new Uri(this.server.Urls.First() + "/Clients/1/HeaderConfigurations/1"), this.session.Token, none));
            // Writes the database to the root folder under DATABASE_FILE, where the second
            // instance reads it.
            await this.database.SaveAsync();

            // A separate instance over the same folder, file and session, so what it finds can
            // only come from the saved file.
            var loaded = new DatabaseSubsystem();
            await loaded.InitializeAsync(this.root, DATABASE_FILE, this.session);

            Assert.True(loaded.TryGetClient(clientId, out var client));
            Assert.Equal("Riverside Clinic", client.Name);
            Assert.NotNull(client.DocumentTypesURL);
            Assert.True(loaded.TryGetClientsForCompanyUser(companyUser.Id, out var clients));
            Assert.Equal(clientId, Assert.Single(clients).Id);
            Assert.True(loaded.TryGetHeaderConfigurationContainer(headerConfigurationId, out var headerConfiguration));
            Assert.NotNull(headerConfiguration.Model);
        }

        [Fact]
        public async Task TheCacheAnswersASecondReadFromTheDatabaseWithoutTheService()
        {
            // The first read goes to the server through the given URL and leaves the client in the
            // cache.
            var client = await this.caching.GetClientAsync(clientId, new Uri(this.server.Urls.First() + "/Clients/1"), none);
            // Reads, in order: 2 document types, 1 location, 1 document type location, 0 programs,
            // 1 author, 0 tags, 0 associate types, the patient id label, whether work can be kept
            // local, the zip label, and 2 document types for the author.
            Assert.Equal("2 1 1 0 1 0 0 MRN True ZIP code 2", await LoadClientAsync(client));

            // With the server stopped, any read that reached the service would fail, so the equal
            // string below must come from the cache and database.
            await this.server.StopAsync();

            Assert.Equal("2 1 1 0 1 0 0 MRN True ZIP code 2", await LoadClientAsync(client));
            // With no URL, the client is found by its id alone, and it must be the same instance
            // as the first read.
            Assert.Same(client, await this.caching.GetClientAsync(clientId, null, none));
        }

        /// <summary>
        /// What the main window reads through the cache for a job's client, told in short.
        /// </summary>
        private async Task<string> LoadClientAsync(Client client)
        {
            var documentTypes = await this.caching.GetClientDocumentTypesAsync(client, none);
            var locations = await this.caching.GetClientLocationsAsync(client, none);
            var documentTypeLocations = await this.caching.GetClientDocumentTypeLocations(client, none);
            var programs = await this.caching.GetClientDocumentTypePrograms(client, none);
            var authors = await this.caching.GetClientUsersAsync(client, none);
            var tags = await this.caching.GetClientTranscriptionTagsAsync(client, none);
            var associateTypes = await this.caching.GetClientAssociateTypesAsync(client, none);
            var labels = await this.caching.GetClientLabelsAsync(client, none);
            var relationship = await this.caching.GetCompanyClientRelationshipAsync(client, none);
            var addressConfiguration = await this.caching.GetClientAddressConfigurationAsync(client, none);
            // Its result is not used, but the call must succeed both with the server running and
            // stopped.
            await this.caching.GetClientSettingsAsync(client, none);
            // Single throws unless the client has exactly one author.
            var authorDocumentTypes = await this.caching.GetDocumentTypesForClientUserAsync(client, authors.Single(), none);
            return string.Join(" ", documentTypes.Count(), locations.Count(), documentTypeLocations.Count(), programs.Count(), authors.Count(),
                               tags.Count(), associateTypes.Count(), labels.PatientId, relationship.CanKeepWorkLocal, addressConfiguration.ZipLabel, authorDocumentTypes.Count());
        }

        [Fact]
        public async Task AnOperationIsRefusedWhileAnotherRunsUnlessItWaits()
        {
            var operations = new OperationSubsystem();
            var running = new Operation() { Description = "Download" };
            // The first operation becomes current and its task completes at once.
            await operations.StartOperationAsync(running, none);

            // Without ShouldWaitWhenBusy, starting while another runs throws.
            await Assert.ThrowsAsync<InvalidOperationException>(() => operations.StartOperationAsync(new Operation() { Description = "Upload" }, none));
            var waiting = new Operation() { Description = "Save", ShouldWaitWhenBusy = true };
            var waited = operations.StartOperationAsync(waiting, none);
            // With ShouldWaitWhenBusy, the start stays pending while the first operation runs.
            Assert.False(waited.IsCompleted);

            // Completing the running operation releases the waiting one, which becomes current.
            await operations.CompleteOperationAsync(running);
            await waited;
            Assert.Same(waiting, operations.CurrentOperation);
        }

        [Fact]
        public async Task ATrainingLoginTakesUpTheTrainingProxySetBeforeInitialize()
        {
            var connection = new ConnectionSettingsSubsystem();
            var trainingProxy = new TrainingProxy.TrainingProxy();
            // The training proxy is set on the connection settings before the training subsystem
            // is initialized over them.
            connection.SetProxy(trainingProxy);
            var trainingSessions = new SessionSubsystem();
            var training = new TrainingSubsystem();
            training.Initialize(Path.Combine(this.root, "Training"), trainingSessions, connection);

            var token = new ServiceProxy.Data.Session() { UserURL = new Uri("http://training.test/users/1") };
            // The true in this slot, where the shared session passes false, makes the training
            // subsystem pick up the training proxy; the password here is null.
            Assert.True(await trainingSessions.SetSessionAsync(new Session(token, token.UserURL, "DEMO", "mt1", null, 1, true, "WS1")));
            Assert.Same(trainingProxy, training.GetProxy());
        }

        [Fact]
        public async Task AJobThatFailsToActivateIsNotCurrentAndARemovedJobIsRecent()
        {
            var jobs = new JobSubsystem();
            var refusing = new RefusingJobSink();
            jobs.AddListener(refusing);
            var job = new Job() { RemoteId = new Uri("http://service.test/WorkItems/1") };
            await jobs.AddJobAsync(job, none);

            // The sink's refusal in ActivatingJobAsync comes back out of ActivateJobAsync as the
            // same exception type.
            await Assert.ThrowsAsync<InvalidOperationException>(() => jobs.ActivateJobAsync(job, none));
            Assert.Same(job, refusing.Failed);
            // After a failed activation, the job must not be current, and the failure hook must
            // have had the job.
            Assert.Null(jobs.GetCurrentJob());

            await jobs.RemoveJobAsync(job, none);
            Assert.Empty(jobs.GetLoadedJobs());
            // Removing the job unloads it and records its RemoteId among the recent jobs.
            Assert.Equal(job.RemoteId, Assert.Single(jobs.GetRecentJobs()));
            // Called with null, this empties the recent jobs here.
            jobs.PurgeRecentJobs(null);
            Assert.Empty(jobs.GetRecentJobs());
        }

        private static async Task<string> GetDocumentAsync(Job job)
        {
            using (var stream = new MemoryStream())
            {
                // Writes the job's document into memory and decodes it as UTF-8 for text checks.
                await job.SaveDocumentAsync(stream);
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        /// <summary>
        /// Refuses every activation and keeps the job whose activation failed.
        /// </summary>
        private class RefusingJobSink : IJobSubsystemSink
        {
            /// <summary>
            /// Set only by ActivatingJobFailedAsync, so it is null unless a failed activation was
            /// reported.
            /// </summary>
            public Job Failed { get; private set; }

            /// <summary>
            /// The throw expression throws from the call itself rather than returning a faulted
            /// task.
            /// </summary>
            public Task ActivatingJobAsync(JobSubsystem subsystem, Job job, CancellationToken cancellationToken) => throw new InvalidOperationException("Refused");
            public Task ActivatingJobFailedAsync(JobSubsystem subsystem, Job job, CancellationToken cancellationToken)
            {
                this.Failed = job;
                return Task.CompletedTask;
            }
            public Task AddingJobAsync(JobSubsystem subsystem, Job job) => Task.CompletedTask;
            public Task RemovingJobAsync(JobSubsystem subsystem, Job job) => Task.CompletedTask;
            public Task ActivatedJobAsync(JobSubsystem subsystem, Job job, CancellationToken cancellationToken) => Task.CompletedTask;
            public Task DeactivatingJobAsync(JobSubsystem subsystem, Job job) => Task.CompletedTask;
            /// <summary>
            /// Each of these returns true and adds no behaviour of its own.
            /// </summary>
            public Task<bool> CompletingJobAsync(JobSubsystem subsystem, Job job, CancellationToken cancellationToken) => Task.FromResult(true);
            public Task CompletedJobAsync(JobSubsystem subsystem, Job job, CancellationToken cancellationToken) => Task.CompletedTask;
            public Task UncompletedJobAsync(JobSubsystem jobSubsystem, Job job) => Task.CompletedTask;
            public Task<bool> QueuingJobAsync(JobSubsystem jobSubsystem, Job uploadJob, CancellationToken cancellationToken) => Task.FromResult(true);
        }

        private class Meter : IFlowMeter<Job>
        {
            public List<string> Events { get; } = new List<string>();

            public void Flowing(Job value) => this.Events.Add("Flowing");
            public void Stopped() => this.Events.Add("Stopped");
        }

        /// <summary>
        /// Takes one job per batch and keeps what it hears.
        /// </summary>
        internal class Sink : ITransferSubsystemSink
        {
            public List<Job> Downloaded { get; } = new List<Job>();
            public List<Job> Finished { get; } = new List<Job>();

            /// <summary>
            /// Reports the RemoteIds of the jobs downloaded so far as the local work items.
            /// </summary>
            public IEnumerable<Uri> GetLocalWorkItems() => this.Downloaded.Select(i => i.RemoteId);
            /// <summary>
            /// True only before the first job: 0 gives true and 1 gives false, so each run takes
            /// one job.
            /// </summary>
            public bool ShouldFetchMoreJobs(int countDownloadedJobs) => countDownloadedJobs < 1;
            public Task StartingDownloadsAsync() => Task.CompletedTask;
            public Task DownloadingJobAsync(Job job) => Task.CompletedTask;
            public void DownloadProgressUpdate(Job job, int transferredBytes, int totalBytes) { }

            public Task DownloadedJobAsync(Job job)
            {
                this.Downloaded.Add(job);
                return Task.CompletedTask;
            }

            public Task FinishedDownloadsAsync(List<Job> downloadedJobs)
            {
                // Keeps the batch reported at the end of a run.
                this.Finished.AddRange(downloadedJobs);
                return Task.CompletedTask;
            }
        }
    }
}
