/*
 * Each test instance works in its own folder under the temp path, named by a fresh GUID and
 * removed in Dispose, so tests do not share files. The auto-text test lists, loads and validates
 * files by extension. The dictionary test copies installed files into empty folders, then copies
 * again over changed files. The analytics test records timings, ratios and feature use against a
 * session, then checks which hits reach the service before and after the session is cleared.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using AnalyticsService;
using Solridex.InScribe.Editor.Common.Fields;
using Solridex.InScribe.Subsystems.Analytics;
using Solridex.InScribe.Subsystems.AutoText;
using Solridex.InScribe.Subsystems.AutoText.Entities;
using Solridex.InScribe.Subsystems.Dictionary;
using Solridex.InScribe.Subsystems.Localization;
using Solridex.InScribe.Subsystems.Session;
using Xunit;
using Timer = Solridex.InScribe.Subsystems.Analytics.Timer;

namespace Solridex.InScribe.Tests
{
    /// <summary>
    /// The main window's helper subsystems that touch no WPF type: auto-text, dictionaries,
    /// localization and analytics. Action, Shortcuts and Reporting build WPF commands, gestures
    /// and documents and are not run here.
    /// </summary>
    public class SubsystemTests : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits without dashes; xUnit builds a new instance for each
        /// test, so each test gets its own folder.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), "SubsystemTests", Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(this.root))
            {
                // Deleted recursively because the tests create nested folders and files inside it.
                Directory.Delete(this.root, true);
            }
        }

        private void WriteFile(string path, string content)
        {
            // Missing folders on the path are created first, since File.WriteAllText throws
            // DirectoryNotFoundException when the folder does not exist.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, content);
        }

        [Fact]
        public async Task AutoTextsAreListedWithTheirCannedCommentsLoadedAndNewNamesChecked()
        {
            string folder = Path.Combine(this.root, "AutoText");
            // The two .htx files are auto-texts, the empty .hcc beside followup marks it as having
            // a canned comment, and the .txt file must be left out of every list.
            WriteFile(Path.Combine(folder, "normal.htx"), "<p>Normal exam.</p>");
            WriteFile(Path.Combine(folder, "followup.htx"), "<p>Follow up in two weeks.</p>");
            WriteFile(Path.Combine(folder, "followup.hcc"), string.Empty);
            WriteFile(Path.Combine(folder, "notes.txt"), "not an auto-text");
            var autoText = new AutoTextSubsystem();
            autoText.Initialize(folder);

            List<AutoTextFile> all = await autoText.GetFilesAsync(true, true, CancellationToken.None);
            // Names come without their extension and in name order, so followup comes before
            // normal.
            Assert.Equal(new[] { "followup", "normal" }, all.Select(i => i.Name));
            Assert.True(all[0].IsCannedComment);
            Assert.Equal(Path.Combine(folder, "followup.hcc"), all[0].CannedCommentFilePath);
            Assert.False(all[1].IsCannedComment);
            Assert.Null(all[1].CannedCommentFilePath);
            // With the first argument false, only the file with a canned comment remains.
            Assert.Equal(new[] { "followup" }, (await autoText.GetFilesAsync(false, true, CancellationToken.None)).Select(i => i.Name));

            AutoTextFile normal = await autoText.GetFileAsync("normal", CancellationToken.None);
            using (var content = new MemoryStream())
            {
                // LoadContentAsync writes the file's bytes into the stream it is given; they are
                // decoded as UTF-8 here for the comparison.
                await autoText.LoadContentAsync(normal, content, CancellationToken.None);
                Assert.Equal("<p>Normal exam.</p>", Encoding.UTF8.GetString(content.ToArray()));
            }
            // A name with no file gives null rather than an exception.
            Assert.Null(autoText.GetFile("missing", CancellationToken.None));

            // A new name is valid; a name already taken or one containing a path separator is not.
            Assert.True(autoText.IsValid("discharge"));
            Assert.False(autoText.IsValid("normal"));
            Assert.False(autoText.IsValid("follow/up"));

            // The fields carry the labels they are shown under and write demographics fields
            // the editor's parser reads back.
            var labels = new AutoTextFieldLabels { PatientName = new LocalizationSubsystem().Current.GlobalStrings.DefaultPatientNameLabel };
            // The patient-name field is looked up by Name. Its Value is bracketed field text,
            // which BracketedFieldParser turns back into a DemographicsField that refers to the
            // patient name.
            AutoTextField patientName = autoText.GetAutoTextFields(labels).Single(i => i.Name == "Name");
            Assert.Equal(DemographicsFieldReference.PatientName, ((DemographicsField)BracketedFieldParser.Parse(patientName.Value)).Reference);
            // Each function's text must parse to exactly one function.
            Assert.All(autoText.GetAutoTextFunctions(), i => Assert.Single(BracketedFieldParser.Parse(i.Value).Functions));
        }

        [Fact]
        public async Task InstalledDictionariesAreCopiedIntoEmptyFoldersAndTheUsersWordsKept()
        {
            string installed = Path.Combine(this.root, "Installed");
            string compiled = Path.Combine(this.root, "Editor", "Compiled");
            string user = Path.Combine(this.root, "Editor", "User");
            // The installed folder holds one .clx, one .tlx and one .txt; only the first two count
            // as dictionaries.
            WriteFile(Path.Combine(installed, "medical.clx"), "compiled 1");
            WriteFile(Path.Combine(installed, "english.tlx"), "installed words");
            WriteFile(Path.Combine(installed, "readme.txt"), "not a dictionary");
            var dictionaries = new DictionarySubsystem();
            dictionaries.Initialize(installed);

            // Neither target folder exists yet, so the copies below must create them.
            await dictionaries.CopyInstalledCompiledDictionaryFilesAsync(compiled, CancellationToken.None);
            await dictionaries.CopyInstalledUserDictionaryFilesAsync(user, CancellationToken.None);

            // The default lists hold bare file names, not paths.
            Assert.Equal(new[] { "medical.clx" }, dictionaries.GetDefaultCompiledDictionaries());
            Assert.Equal(new[] { "english.tlx" }, dictionaries.GetDefaultUserDictionaries());
            var compiledFile = (await dictionaries.GetCompiledDictionaryFilesAsync(compiled, CancellationToken.None)).Single();
            Assert.Equal(Path.Combine(compiled, "medical.clx"), compiledFile.FilePath);
            Assert.True(compiledFile.IsCompiledDictionary);
            Assert.Equal("installed words", File.ReadAllText(Path.Combine(user, "english.tlx")));
            // A file from the user folder is not marked as a compiled dictionary.
            Assert.False((await dictionaries.GetUserDictionaryFilesAsync(user, CancellationToken.None)).Single().IsCompiledDictionary);

            // A later copy brings a new compiled dictionary but leaves the words the user added.
            File.WriteAllText(Path.Combine(user, "english.tlx"), "installed words, my words");
            File.WriteAllText(Path.Combine(installed, "medical.clx"), "compiled 2");
            await dictionaries.CopyInstalledCompiledDictionaryFilesAsync(compiled, CancellationToken.None);
            await dictionaries.CopyInstalledUserDictionaryFilesAsync(user, CancellationToken.None);
            // Compiled dictionaries are replaced on every copy, while a user dictionary already in
            // place is left as the user changed it.
            Assert.Equal("compiled 2", File.ReadAllText(Path.Combine(compiled, "medical.clx")));
            Assert.Equal("installed words, my words", File.ReadAllText(Path.Combine(user, "english.tlx")));
        }

        [Fact]
        public void EnglishIsOfferedAndItsTextsAreCurrent()
        {
            var localization = new LocalizationSubsystem();

            // English is the only language offered.
            Assert.Equal("en-US", localization.GetSupportedLanguages().Single().Code);
            // GetNextGotSome is a composite format string with one placeholder for the count, so 3
            // yields the sentence in the assertion.
            Assert.Equal("Downloaded 3 transcriptions.", string.Format(localization.Current.MainWindow.CommandBindings.GetNextGotSome, 3));
        }

        [Fact]
        public async Task TimingsRatiosAndFeatureUseAreHandedToTheServiceWhenTheSessionCloses()
        {
            // GetHits on StandInAnalytics returns the hits sent to it so far, which lets the test
            // look at the same service before and after the session closes.
            var service = new StandInAnalytics();
            var analytics = new AnalyticsSubsystem(service);
            var sessions = new SessionSubsystem();
            // Initialize ties analytics to the session subsystem, so clearing the session later is
            // what releases the aggregated values.
            analytics.Initialize(sessions);
            Assert.True(await sessions.SetSessionAsync(new Session(null, new Uri("http://service.test/users/mt01"), "c1", "mt01", "secret", 1, false, "ws")));

            var slow = new Timer();
            // The sleep makes the first timer read at least 40 ms, so the average of the two
            // timings has a floor of about 20 ms.
            Thread.Sleep(40);
            analytics.TrackAggregateTiming(slow, Category.Editor, TimingVariable.EditorLoadDocumentAsync, "Load document");
            var fast = new Timer();
            analytics.TrackAggregateTiming(fast, Category.Editor, TimingVariable.EditorLoadDocumentAsync, "Load document");
            // Three of the four values are true, so the ratio sent is 75.
            foreach (bool preselected in new[] { true, true, false, true })
            {
                analytics.TrackAggregateRatio(preselected, Category.MainWindow, RatioAction.HeaderConfigurationPreselected, "Activating job");
            }
            analytics.TrackFeatureUse(FeatureEventKeys.ConnectedFootpedal);
            analytics.TrackEvent(Category.DatabaseStatistics, "Close", "Count of entities", 12);

            // Only the plain event goes out before the session ends.
            Assert.Equal(12, service.GetHits().Single().Value);
            // Read after both timings were tracked: the timers keep running, so each Elapsed read
            // here is at least the value recorded, and the average sent cannot exceed this bound.
            double upperBound = (slow.Elapsed + fast.Elapsed).TotalMilliseconds / 2;

            Assert.True(await sessions.ClearSessionAsync());

            IReadOnlyList<AnalyticsHit> hits = service.GetHits();
            AnalyticsHit timing = hits.Single(i => i.Kind == AnalyticsHitKind.Timing);
            Assert.Equal(TimingVariable.EditorLoadDocumentAsync, timing.Action);
            // For example, 40 ms and almost 0 ms average to about 20 ms, which is why the lower
            // bound is 20.
            Assert.InRange(timing.Value, 20, upperBound);
            Assert.Equal(75, hits.Single(i => i.Action == RatioAction.HeaderConfigurationPreselected).Value);
            // A feature used in this session sends 100 in the per-session category, and a feature
            // never used, checked next, sends 0.
            Assert.Equal(100, hits.Single(i => i.Label == FeatureLabel.ConnectedFootpedal && i.Category == Category.FeaturePerSession).Value);
            Assert.Equal(0, hits.Single(i => i.Label == FeatureLabel.BenchmarkKBHasCredentials).Value);
        }
    }
}
