/*
 * The constructor writes a one-program training folder, made of an XML program file and a lesson
 * audio file, and has the proxy load it, so each test starts from a fresh folder and a loaded
 * proxy. Dispose deletes the folder. The tests cover checking the pool item out and back in with
 * its dictation, a training session wired through the subsystems that downloads a job, the patient
 * search, and a rendered CDA preview.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using Solridex.Core;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.Subsystems.Caching;
using Solridex.InScribe.Subsystems.ConnectionSettings;
using Solridex.InScribe.Subsystems.Database;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.Subsystems.Storage;
using Solridex.InScribe.Subsystems.Training;
using Solridex.InScribe.Subsystems.Transfer;
using Solridex.InScribe.TrainingProxy;
using Solridex.InScribe.TrainingProxy.Entities;
using Solridex.Model.HeaderConfiguration;
using Solridex.Model.HeaderConfiguration.Searching;
using Xunit;
using Job = Solridex.InScribe.Subsystems.Job.Job;
using Patient = Solridex.InScribe.Subsystems.Job.Patient;
using Sync = Solridex.ShadowSync.Model;

namespace Solridex.InScribe.Tests
{
    /// <summary>
    /// The training proxy over a training folder written here: one program with a client, a
    /// document type, a patient, a lesson and a pool item whose dictation is the lesson's file.
    /// </summary>
    public class TrainingProxyTests : IDisposable
    {
        private static readonly Uri ProgramId = new Uri("urn:test:program:1");
        private static readonly Uri ClientId = new Uri("urn:test:client:1");
        private static readonly Uri LessonId = new Uri("urn:test:lesson:1");
        private static readonly Uri PoolItemId = new Uri("urn:test:poolitem:1");
        private static readonly Uri ArtifactSearchURL = new Uri("urn:test:client:1:artifactsearch");
        /// <summary>
        /// The bytes written as the lesson file; the downloaded dictation must match them exactly.
        /// </summary>
        private static readonly byte[] Dictation = { 0x49, 0x44, 0x33, 1, 2, 3 };

        /// <summary>
        /// One folder per test instance, named by a fresh GUID.
        /// </summary>
        private readonly string directory = Path.Combine(Path.GetTempPath(), "training-" + Guid.NewGuid().ToString("N"));
        private readonly TrainingProxy.TrainingProxy proxy = new TrainingProxy.TrainingProxy();

        public TrainingProxyTests()
        {
            Directory.CreateDirectory(Path.Combine(this.directory, "Lessons"));
            File.WriteAllBytes(Path.Combine(this.directory, "Lessons", "lesson1.mp3"), Dictation);
            // The lesson's FilePath names the folder under the training directory and FileName the
            // file in it, matching where the bytes were written above. The pool item reaches the
            // lesson through its Lesson id.
            var program = new Program
            {
                Id = ProgramId,
                Name = "Basics",
                Lessons = new List<Lesson> { new Lesson { Id = LessonId, Name = "First note", Number = 1, FilePath = "Lessons", FileName = "lesson1.mp3" } },
                Clients = new List<Client> { new Client { Id = ClientId, Code = "CL1", Name = "Clinic", ArtifactSearchURL = ArtifactSearchURL } },
                DocumentTypes = new List<DocumentType> { new DocumentType { Id = new Uri("urn:test:doctype:1"), Client = ClientId, Content = new Sync.DocumentType { Code = "HP", Name = "History" } } },
                Patients = new List<ClientPatient>
                {
                    new ClientPatient
                    {
                        Id = new Uri("urn:test:patient:1"), Client = ClientId, Code = "MRN1",
                        Content = new Sync.Patient { Code = "MRN1", Name = new Sync.NameConstruct { First = "John", Last = "Doe", FullName = "John Doe" } }
                    }
                },
                PoolItems = new List<WorkItem> { new WorkItem { Id = PoolItemId, Lesson = LessonId, Content = new Sync.WorkItem { Client = ClientId, Description = "First note" } } }
            };
            // The root element is written here in the training namespace, and SerializeAsync
            // writes the program's contents inside it. Disposing the writer closes the open root
            // element. The calls are blocked on with GetAwaiter().GetResult() because a
            // constructor cannot await.
            using (var xmlWriter = XmlWriter.Create(Path.Combine(this.directory, "basics.xml"), new XmlWriterSettings { Async = true }))
            {
                xmlWriter.WriteStartElement("Program", TrainingProgramXmlObjectSerializer.NAMESPACE_Training);
                ((IXmlSerializer<Program>)new TrainingProgramXmlObjectSerializer()).SerializeAsync(program, xmlWriter).GetAwaiter().GetResult();
            }
            // Blocked on for the same reason, so the programs are loaded before any test body
            // runs.
            this.proxy.LoadProgramsAsync(this.directory).GetAwaiter().GetResult();
        }

        public void Dispose()
        {
            Directory.Delete(this.directory, true);
        }

        [Fact]
        public async Task CheckoutHandsOutThePoolItemWithItsLessonDictation()
        {
            var session = await this.proxy.LoginAsync("TRAIN", "student", "any", "WS1", "6.1.0", "127.0.0.1", null, CancellationToken.None);

            // An empty Checkout hands out the pool item, whose DictationURL leads to the lesson's
            // file.
            var workItem = await this.proxy.CheckoutWorkItemAsync(new Sync.Checkout(), null, session, CancellationToken.None);
            Assert.Equal(PoolItemId, workItem.Id);
            Assert.Equal("First note", workItem.Content.Description);

            var dictation = await this.proxy.GetDictationFileAsync(workItem.DictationURL, null, session, CancellationToken.None);
            Assert.Equal(Dictation, dictation.ContentBytes);
            Assert.Equal("audio/mpeg", dictation.MediaType, ignoreCase: true);

            // The only pool item is out, until it is checked back in.
            Assert.Null(await this.proxy.CheckoutWorkItemAsync(new Sync.Checkout(), null, session, CancellationToken.None));
            await this.proxy.CheckInWorkItemAsync(workItem.Id, session, CancellationToken.None);
            // After check-in, the same item can be checked out again.
            Assert.NotNull(await this.proxy.CheckoutWorkItemAsync(new Sync.Checkout(), null, session, CancellationToken.None));
        }

        [Fact]
        public async Task ATrainingSessionReadsTheProgramsClientsAndAJobDownloadedKnowsItsProgramAndLesson()
        {
            // Joined as App joins them for a training login: the training subsystem loads the
            // programs into a new proxy as the session starts.
            var trainingProxy = new TrainingProxy.TrainingProxy();
            var connection = new ConnectionSettingsSubsystem();
            // The proxy is set on the connection settings before the subsystems that take those
            // settings are initialized.
            connection.SetProxy(trainingProxy);
            var sessions = new SessionSubsystem();
            var database = new DatabaseSubsystem();
            new CachingSubsystem().Initialize(connection, sessions, database);
            var transfer = new TransferSubsystem();
            transfer.Initialize(connection, sessions, database, new StorageSubsystem());
            new TrainingSubsystem().Initialize(this.directory, sessions, connection);
            // The sink from SessionDataTests collects the jobs that TransferSubsystem reports as
            // downloaded.
            var sink = new SessionDataTests.Sink();
            transfer.AddListener(sink);

            var token = await trainingProxy.LoginAsync("TRAIN", "student", "any", "WS1", "6.1.0", "127.0.0.1", null, CancellationToken.None);
            var session = new Session(token, token.UserURL, "TRAIN", "student", "any", 1, true, "WS1");
            // The database is set up before the session is set, so it is ready when the session
            // starts.
            await database.InitializeAsync(Path.Combine(this.directory, "Database"), "Database.xml", session);
            Assert.True(await sessions.SetSessionAsync(session));
            // The client comes from the program's Clients list once the session has started.
            Assert.True(database.TryGetClientsForCompanyUser(session.Identity, out var clients));
            Assert.Equal(ClientId, Assert.Single(clients).Id);

            await transfer.DownloadMoreJobsAsync(CancellationToken.None);
            var job = Assert.Single(sink.Downloaded);
            // The downloaded job carries both the program id and the lesson id of the pool item it
            // came from.
            Assert.Equal((ProgramId, LessonId), (job.TrainingProgram, job.TrainingLesson));
        }

        [Fact]
        public async Task ArtifactSearchFindsThePatientAndRefusesAQueryWithoutCriteria()
        {
            var fullName = new Field { Source = Sources.Patient, Attribute = "FullName" };
            // Builds a patient query that returns FullName and filters LastName on the given text.
            Func<string, Query> query = lastName => new Query
            {
                Sources = new List<string> { Sources.Patient },
                Columns = new List<Field> { fullName },
                Parameters = new List<QueryParameterFieldData>
                {
                    new QueryParameterFieldData { Field = new Field { Source = Sources.Patient, Attribute = "LastName" }, Data = new TextData { Data = lastName } }
                }
            };

            // A leading space and lower case still match the stored last name.
            var rows = await this.proxy.PostArtifactSearchAsync(query(" doe"), ArtifactSearchURL, null, CancellationToken.None);
            var row = Assert.Single(rows);
            Assert.Equal("John Doe", ((TextData)Assert.Single(row.Content.Fields).Data).Data);

            Assert.Empty(await this.proxy.PostArtifactSearchAsync(query("Roe"), ArtifactSearchURL, null, CancellationToken.None));
            // An empty value counts as no criteria, and the search throws with this exact message.
            var refused = await Assert.ThrowsAsync<InvalidOperationException>(() => this.proxy.PostArtifactSearchAsync(query(""), ArtifactSearchURL, null, CancellationToken.None));
            Assert.Equal("No Criteria Specified", refused.Message);
        }

        [Fact]
        public async Task CdaPreviewIsRenderedThroughTheEmbeddedStylesheet()
        {
            // ContentTypes.CDAUri marks the transcription as CDA, so the preview is produced
            // through the stylesheet; the patient's name is also expected in the output.
            var job = new Job() { TranscriptionContentType = ContentTypes.CDAUri, Patient = new Patient() { Code = "MRN1", FullName = "John Doe" } };
            // CreatePreviewZipAsync from ServiceRoundTripTests packs the job and the document into
            // the package the preview call takes.
            var package = await ServiceRoundTripTests.CreatePreviewZipAsync(job,
                "<ClinicalDocument xmlns='urn:hl7-org:v3'><component><structuredBody><component><section><title>Assessment</title><text><paragraph>Stable &amp; improving.</paragraph></text></section></component></structuredBody></component></ClinicalDocument>");

            var preview = await this.proxy.PostTranscriptionPreviewAsync(package, null, null, null, CancellationToken.None);

            // The section title becomes an h3 and the paragraph becomes a p inside a div, with
            // &amp; still escaped in the HTML.
            Assert.Contains("<h3>Assessment</h3><div><p>Stable &amp; improving.</p></div>", preview.TranscriptionPreviewContentString);
            Assert.Contains("John Doe", preview.TranscriptionPreviewContentString);
            // Fetching by the returned URL gives back the same instance, so the proxy holds
            // previews in memory.
            Assert.Same(preview, await this.proxy.GetTranscriptionPreviewAsync(preview.TranscriptionPreviewURL, null, CancellationToken.None));
        }
    }
}
