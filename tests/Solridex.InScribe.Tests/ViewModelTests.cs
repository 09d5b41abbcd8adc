/*
 * InitializeAsync builds, in the order each step needs, a server on a free loopback port, a login,
 * a session database in a fresh temp folder, and a caching subsystem that has already fetched
 * client 1's document types, locations and users. Some tests build view models through
 * ViewModelFactory from pool items, searches and database entities, then check what they show.
 * Others exercise the author filter, login auto-fill, the reset code, settings round trips and
 * carbon copy editing without calling the server. DisposeAsync stops the server and deletes the
 * folder.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using IFX.KB.Services.Contracts;
using Microsoft.AspNetCore.Builder;
using ShadowSyncServer;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.InScribe.Subsystems.Caching;
using Solridex.InScribe.Subsystems.ConnectionSettings;
using Solridex.InScribe.Subsystems.Database;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.Subsystems.Settings.Entities;
using Solridex.InScribe.Subsystems.Training;
using Solridex.InScribe.Subsystems.Transfer;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Windows.Authentication;
using Solridex.InScribe.Windows.Authors;
using Solridex.InScribe.Windows.Pool;
using Solridex.ShadowSync.Model;
using Xunit;
using ClientUser = Solridex.InScribe.Subsystems.Database.Entities.ClientUser;
using Patient = Solridex.ShadowSync.Model.Patient;
using Session = Solridex.InScribe.Subsystems.Session.Session;

namespace Solridex.InScribe.Tests
{
    /// <summary>
    /// The view models as the factories fill them from the service's stand-in and the session's
    /// database, and the dialogs' rules that touch no WPF type. The hot keys (WPF key gestures)
    /// and the value converters (WPF interfaces) are not run here.
    /// </summary>
    public class ViewModelTests : IAsyncLifetime
    {
        private static readonly CancellationToken none = CancellationToken.None;
        /// <summary>
        /// The id under which the client is cached; its path on the server is passed separately to
        /// GetClientAsync.
        /// </summary>
        private static readonly Uri clientId = new Uri("http://clients.example/1");

        private readonly string root = Path.Combine(Path.GetTempPath(), "ViewModelTests", Guid.NewGuid().ToString("N"));
        private WebApplication server;
        private Proxy proxy;
        private Session session;
        /// <summary>
        /// These subsystems are shared between InitializeAsync and the tests; caching reads through
        /// the connection's proxy and stores what it fetches in the database.
        /// </summary>
        private readonly ConnectionSettingsSubsystem connectionSettings = new ConnectionSettingsSubsystem();
        private readonly SessionSubsystem sessions = new SessionSubsystem();
        private readonly DatabaseSubsystem database = new DatabaseSubsystem();
        private readonly CachingSubsystem caching = new CachingSubsystem();

        public async Task InitializeAsync()
        {
            this.server = StandInServer.Create(new[] { "--urls", "http://127.0.0.1:0" });
            await this.server.StartAsync();
            this.proxy = new Proxy(new Uri(this.server.Urls.First() + "/"));
            var token = await this.proxy.LoginAsync("DEMO", "mt1", "Dictate-1", "WS1", "6.1.0", "127.0.0.1", null, none);
            // The service token is kept inside Session so that later proxy calls can pass
            // session.Token.
            this.session = new Session(token, token.UserURL, "DEMO", "mt1", "Dictate-1", 1, false, "WS1");
            // Set before caching is initialized, since caching fetches through these connection
            // settings.
            this.connectionSettings.SetProxy(this.proxy);
            // The database for this session exists before the session is set on the subsystem.
            await this.database.InitializeAsync(this.root, "Database.xml", this.session);
            this.caching.Initialize(this.connectionSettings, this.sessions, this.database);
            Assert.True(await this.sessions.SetSessionAsync(this.session));

            // The job list and the pool show the client's records as the main window loads them.
            var client = await this.caching.GetClientAsync(clientId, new Uri(this.server.Urls.First() + "/Clients/1"), none);
            // These lookups fill the database so the factories can name a work item's document
            // type, location and author from ids alone.
            await this.caching.GetClientDocumentTypesAsync(client, none);
            await this.caching.GetClientLocationsAsync(client, none);
            await this.caching.GetClientUsersAsync(client, none);
        }

        public async Task DisposeAsync()
        {
            this.proxy.Dispose();
            await this.server.DisposeAsync();
            // Checked first because a setup that failed early may have left no folder.
            if (Directory.Exists(this.root))
            {
                Directory.Delete(this.root, true);
            }
        }

        [Fact]
        public async Task AWorkItemsJobShowsInTheJobListAndItsPatientsPriorTranscriptionIsFound()
        {
            // Picked by receipt code because the pool holds two items.
            var workItem = (await this.GetPoolAsync()).Single(i => i.Content.ReceiptCode == "A-1001");
            var job = ModelFactory.CreateJobFromWorkItem(workItem);

            // The factory resolves the client code, author, document type and location names from
            // the database filled during setup.
            var availableJob = ViewModelFactory.CreateAvailableJobViewModel(job, new JobSubsystem(), this.database, new TransferSubsystem(), new TrainingSubsystem(), true);

            Assert.Equal(job.LocalId, availableJob.LocalId);
            Assert.Equal("5001", availableJob.TranscriptionInfo);
            Assert.Equal("CLINIC", availableJob.Client);
            Assert.Equal("Jane Jones", availableJob.Author);
            Assert.Equal("Follow-up", availableJob.DocumentType);
            Assert.Equal("Main Street Office", availableJob.Location);
            Assert.Equal(1, availableJob.Priority);
            Assert.Equal(TimeSpan.FromSeconds(90), availableJob.DictationLength);

            // A search by the job's patient code finds exactly one prior transcription.
            var search = new TranscriptionSearch { Patient = new Patient { Code = job.Patient.Code } };
            var found = await this.proxy.PostCompanyUserTranscriptionSearchAsync(search, new Uri(this.server.Urls.First() + "/Transcriptions/Search"), this.session.Token, none);
            var transcription = ViewModelFactory.CreateTranscriptionViewModel(Assert.Single(found), false);

            Assert.Equal(4001, transcription.TranscriptionId);
            Assert.Equal("A-0901", transcription.ReceiptCode);
            Assert.Equal("MRN-100", transcription.Patient.Code);
            Assert.Equal("Ann Baker", transcription.Patient.FullName);
            // That transcription has no author, so the view model leaves Author null.
            Assert.Null(transcription.Author);
        }

        [Fact]
        public async Task ThePoolCountsItsItemsAndTotalsTheirLength()
        {
            var items = await this.GetPoolAsync();
            // ItemsInPool and TotalLength are derived from PoolItems. With A-1001 at 90 s, the
            // total of 210 s means A-1002 lasts 120 s.
            var pool = new PoolViewModel
            {
                PoolItems = new ObservableCollection<PoolItemViewModel>(items.Select(i => ViewModelFactory.CreatePoolItemViewModel(i.Content, this.database, false, true)))
            };

            Assert.Equal(2, pool.ItemsInPool);
            Assert.Equal(TimeSpan.FromSeconds(210), pool.TotalLength);
            var first = pool.PoolItems.Single(i => i.ReceiptCode == "A-1001");
            Assert.Equal("CLINIC", first.Client.Code);
            Assert.Equal("FU", first.DocumentType.Title);
            Assert.Equal("Jane Jones", first.Author.DisplayName);
            // A-1002 shows no author.
            Assert.Null(pool.PoolItems.Single(i => i.ReceiptCode == "A-1002").Author);
        }

        [Fact]
        public void TheAuthorListIsFilteredByAnyPartOfTheNameAndShowsNamesInTheChosenOrder()
        {
            // When name parts are present, DisplayName is built from them: last name first gives
            // "Last, Suffix, First Middle" and the other order gives "First Middle Last, Suffix".
            // The comma before the suffix comes from UseCommaBeforeSuffix.
            var jones = new ClientUser { Id = new Uri("http://clients.example/1/Users/DRJ"), FirstName = "Jane", MiddleName = "Q", LastName = "Jones", Suffix = "MD", UseCommaBeforeSuffix = true, FullName = "Jane Jones, MD" };
            var murray = new ClientUser { Id = new Uri("http://clients.example/1/Users/RM"), FullName = "Ray Murray" };
            var lastNameFirst = ViewModelFactory.CreateAuthorViewModel(jones, false);
            Assert.Equal("Jones, MD, Jane Q", lastNameFirst.DisplayName);
            Assert.Equal("Jane Q Jones, MD", ViewModelFactory.CreateAuthorViewModel(jones, true).DisplayName);
            // Without name parts the stored full name is shown.
            var murrayViewModel = ViewModelFactory.CreateAuthorViewModel(murray, false);
            Assert.Equal("Ray Murray", murrayViewModel.DisplayName);

            var authors = new AuthorListViewModel { AllAuthors = new ObservableCollection<AuthorViewModel> { lastNameFirst, murrayViewModel } };
            // The filter matches regardless of case, and a single match becomes the selection.
            authors.AuthorFilter = "RAY";
            Assert.Same(murrayViewModel, Assert.Single(authors.FilteredAuthors));
            Assert.Same(murrayViewModel, authors.SelectedAuthor);

            // With no match, the list is empty and the selection is cleared.
            authors.AuthorFilter = "smith";
            Assert.Empty(authors.FilteredAuthors);
            Assert.Null(authors.SelectedAuthor);

            // A blank filter shows the whole list, as the very same collection instance, and
            // selects its first author.
            authors.AuthorFilter = " ";
            Assert.Same(authors.AllAuthors, authors.FilteredAuthors);
            Assert.Same(lastNameFirst, authors.SelectedAuthor);
        }

        [Fact]
        public void ASavedUserNameFillsInItsCompanyAndServer()
        {
            // The first argument is the server id; saved credentials refer to servers through it.
            var primary = ViewModelFactory.CreateServerViewModel(ModelFactory.CreateServer("HTTP___PRIMARY", "primary", new Uri("http://primary.test/"), null));
            var backup = ViewModelFactory.CreateServerViewModel(ModelFactory.CreateServer("HTTP___BACKUP", "backup", new Uri("http://backup.test/"), null));
            var login = new LoginViewModel
            {
                Servers = new ObservableCollection<ServerViewModel> { primary, backup },
                Credentials = new ObservableCollection<LoginCredentialsViewModel>
                {
                    ViewModelFactory.CreateLoginCredentialsViewModel(ModelFactory.CreateLoginCredential(" Mary ", "7", null, "HTTP___BACKUP")),
                    ViewModelFactory.CreateLoginCredentialsViewModel(ModelFactory.CreateLoginCredential("tom", "9", null, "HTTP___GONE"))
                }
            };
            Assert.True(login.HasMultipleServers);

            login.UserName = "MARY";
            // UserName is replaced by the saved spelling, trimmed.
            Assert.Equal("Mary", login.UserName);
            Assert.Equal("7", login.CompanyCode);
            Assert.Same(backup, login.Server);

            // A server no longer offered falls back to the first one.
            login.UserName = "tom";
            Assert.Equal("9", login.CompanyCode);
            Assert.Same(primary, login.Server);

            // An unknown name leaves what was filled in.
            login.UserName = "nobody";
            Assert.Equal("9", login.CompanyCode);
            // With the name mary_1 and no server id, the factory returns null instead of a
            // credential.
            Assert.Null(ModelFactory.CreateLoginCredential("mary_1", "7", null, null));
        }

        [Fact]
        public void AResetCodeTypedAndDeletedIsNoCode()
        {
            // The reset window's box writes every change; the login resets only with a code.
            var confirmation = new ResetPasswordConfirmationViewModel { ResetCode = "R35ET-1" };
            // Clearing the box sets null rather than an empty string, so code that checks for a
            // reset code only has to test for null.
            confirmation.ResetCode = "";
            Assert.Null(confirmation.ResetCode);
        }

        [Fact]
        public void EachSettingsViewModelTurnsBackIntoTheSettingsItCameFrom()
        {
            // Each settings type goes to its view model and back. Any names given after the lambda
            // are members the view model does not carry, and they are left out of the comparison.
            AssertRoundTrip(Filled<AutoTextSettings>(), i => ModelFactory.CreateAutoTextSettingsEntity(ViewModelFactory.CreateAutoTextSettingsViewModel(i)));
            AssertRoundTrip(Filled<FunctionKeyAssignments>(), i => ModelFactory.CreateFunctionKeyAssignmentsEntity(ViewModelFactory.CreateFunctionKeyAssignmentsViewModel(i)));
            AssertRoundTrip(Filled<MTNoteSettings>(), i => ModelFactory.CreateMTNoteSettingsViewModel(ViewModelFactory.CreateMTNoteSettingsViewModel(i)));
            AssertRoundTrip(Filled<AuthorPlaybackSettings>(), i => ModelFactory.CreateAuthorPlaybackSettingsEntity(ViewModelFactory.CreateAuthorPlaybackSettingsViewModel(i)));
            AssertRoundTrip(Filled<ProblemListSettings>(), i => ModelFactory.CreateProblemListSettingsEntity(ViewModelFactory.CreateProblemListSettingsViewModel(i)));
            AssertRoundTrip(Filled<PromptSettings>(), i => ModelFactory.CreatePromptSettingsEntity(ViewModelFactory.CreatePromptSettingsViewModel(i)));
            AssertRoundTrip(Filled<QAFeedbackSettings>(), i => ModelFactory.CreateQAFeedbackSettingsEntity(ViewModelFactory.CreateQAFeedbackSettingsViewModel(i)), nameof(QAFeedbackSettings.FeedbackLastViewed));
            AssertRoundTrip(Filled<SearchSettings>(), i => ModelFactory.CreateSearchSettingsEntity(ViewModelFactory.CreateSearchSettingsViewModel(i)), nameof(SearchSettings.AutoLoadFirstPatientFromDictatorListing));
            AssertRoundTrip(Filled<ShortcutSettings>(), i => ModelFactory.CreateShortcutSettingsEntity(ViewModelFactory.CreateShortcutSettingsViewModel(i)));
            AssertRoundTrip(Filled<SpellcheckSettings>(), i => ModelFactory.CreateSpellcheckSettingsEntity(ViewModelFactory.CreateSpellcheckSettingsViewModel(i)));
            AssertRoundTrip(Filled<ToolBarConfiguration>(), i => ModelFactory.CreateToolbarConfigurationEntity(ViewModelFactory.CreateToolbarConfigurationViewModel(i)));
            AssertRoundTrip(Filled<WindowConfiguration>(), i => ModelFactory.CreateWindowConfigurationEntity(ViewModelFactory.CreateWindowConfigurationViewModel(i)));
            AssertRoundTrip(Filled<AssociateSettings>(), i => ModelFactory.CreateAssociateSettingsEntity(ViewModelFactory.CreateAssociateSettingsViewModel(i)));
            AssertRoundTrip(Filled<PriorTranscriptionsSettings>(), i => ModelFactory.CreatePriorTranscriptionsSettingsEntity(ViewModelFactory.CreatePriorTranscriptionsSettingsViewModel(i)));
            AssertRoundTrip(Filled<PreviewTranscriptionSettings>(), i => ModelFactory.CreatePreviewTranscriptionSettingsEntity(ViewModelFactory.CreatePreviewTranscriptionSettingsViewModel(i)));
        }

        [Fact]
        public void AnEditedCarbonCopyUpdatesTheListedOneAndAPatientCopyTakesTheNameParts()
        {
            // A full name in "Last, First Middle" form is split into its three parts, and the code
            // gets the prefix PAT in front of the patient code.
            var patient = new Subsystems.Job.Patient { Code = "MRN-100", FullName = "Baker, Ann Marie" };
            var listed = ViewModelFactory.CreatePatientAssociateViewModel(patient, true);
            Assert.Equal(("Ann", "Marie", "Baker"), (listed.FirstName, listed.MiddleName, listed.LastName));
            Assert.Equal("PATMRN-100", listed.Code);

            // Clone gives an independent copy: its greeting and its AssociateTypes list change
            // without touching the listed view model.
            var edited = listed.Clone();
            edited.Greeting = "Ms. Baker";
            edited.AssociateTypes.Add(new AssociateTypeViewModel { Name = "Patient" });
            // The greeting starts as the full name.
            Assert.Equal("Baker, Ann Marie", listed.Greeting);
            Assert.Empty(listed.AssociateTypes);

            // Update copies the edited values back, including the associate types, and IsPrimary
            // is still true afterwards.
            listed.Update(edited);
            Assert.Equal("Ms. Baker", listed.Greeting);
            Assert.Equal("Patient", Assert.Single(listed.AssociateTypes).Name);
            Assert.True(listed.IsPrimary);
        }

        [Fact]
        public void ACarbonCopyFromTheDirectoryOrTypedInGoesWithAFullNameMadeFromItsParts()
        {
            // As the associate search takes the Benchmark KB's physicians.
            var physician = new PhysicianEntry { Id = "1001", FirstName = "Ruth", LastName = "Adams", Credentials = "MD" };
            // database.Create turns the directory entries into associate entities before the
            // factory makes view models from them.
            var found = ViewModelFactory.CreateAssociateViewModels(this.database.Create(new[] { physician }), AssociateCreationType.Normal, this.database).Single();
            // FullName joins the first name, last name and credentials with spaces.
            Assert.Equal("Ruth Adams MD", ModelFactory.CreateAssociate(found).FullName);

            // Typed into the details window, then edited there.
            var typed = new AssociateViewModel { FirstName = "Victor", LastName = "Adler" };
            var edited = typed.Clone();
            edited.LastName = "Adler-Moss";
            typed.Update(edited);
            // The full name is rebuilt from the parts after Update, so it follows the edited last
            // name.
            Assert.Equal("Victor Adler-Moss", ModelFactory.CreateAssociate(typed).FullName);
        }

        /// <summary>
        /// A settings entity with each member set to a value other than its default.
        /// </summary>
        private static T Filled<T>() where T : new()
        {
            var settings = new T();
            foreach (var property in typeof(T).GetProperties().Where(p => p.CanWrite))
            {
                // Nullable.GetUnderlyingType unwraps, for example, int? to int, so nullable
                // members get the same values; for other types it returns null and the type is
                // used as it is.
                var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                // The value is chosen by type: true, 7, 2.5, 1.5, the property's own name, a URI
                // ending in that name, a fixed date, or the enum's last declared value. Any other
                // type throws NotSupportedException and stops the test.
                object value = type == typeof(bool) ? true
                    : type == typeof(int) ? 7
                    : type == typeof(double) ? 2.5
                    : type == typeof(decimal) ? 1.5m
                    : type == typeof(string) ? property.Name
                    : type == typeof(Uri) ? new Uri("http://settings.test/" + property.Name)
                    : type == typeof(DateTimeOffset) ? new DateTimeOffset(2026, 12, 1, 8, 0, 0, TimeSpan.Zero)
                    : type.IsEnum ? Enum.GetValues(type).Cast<object>().Last()
                    : throw new NotSupportedException(property.Name);
                property.SetValue(settings, value);
            }
            return settings;
        }

        /// <summary>
        /// The settings that come back hold every value that went in, but those the view model
        /// does not carry.
        /// </summary>
        private static void AssertRoundTrip<T>(T settings, Func<T, T> roundTrip, params string[] notCarried)
        {
            var back = roundTrip(settings);
            // Read-only properties are compared too, since only the named members are excluded.
            foreach (var property in typeof(T).GetProperties().Where(p => !notCarried.Contains(p.Name)))
            {
                // object.Equals compares boxed values by value and uses Uri's own equality; the
                // failure message names the type and the member that differ.
                Assert.True(Equals(property.GetValue(settings), property.GetValue(back)), typeof(T).Name + "." + property.Name);
            }
        }

        private Task<IEnumerable<WorkItemContainer>> GetPoolAsync()
        {
            // The pool is fetched from the server's /Pool path with the session token on each
            // call.
            return this.proxy.GetCompanyUserTranscriptionPoolAsync(new Uri(this.server.Urls.First() + "/Pool"), this.session.Token, none);
        }
    }
}
