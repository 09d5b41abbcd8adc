using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Solridex.InScribe.Subsystems.AutoText;
using Solridex.InScribe.Subsystems.AutoText.Entities;
using Solridex.InScribe.Windows.Spellcheck;
using Xunit;

namespace Solridex.InScribe.Tests
{
    /// <summary>
    /// The rules under the options, AutoText and spell-check windows that touch no WPF type (the
    /// windows themselves and the options' user settings, which hold WPF colours, are followed
    /// through the code only).
    /// </summary>
    public class OptionsTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "OptionsTests", Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(this.root))
            {
                Directory.Delete(this.root, true);
            }
        }

        private static MemoryStream Content(string text)
        {
            return new MemoryStream(Encoding.UTF8.GetBytes(text));
        }

        private static async Task<string> LoadAsync(AutoTextSubsystem autoText, AutoTextFile autoTextFile)
        {
            using (var stream = new MemoryStream())
            {
                await autoText.LoadContentAsync(autoTextFile, stream, CancellationToken.None);
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        [Fact]
        public async Task AnAutoTextAddedInTheAutoTextWindowIsListedAndItsEditedScriptSavedOverTheOldOne()
        {
            var autoText = new AutoTextSubsystem();
            autoText.Initialize(Path.Combine(this.root, "AutoText"));

            AutoTextFile added = await autoText.AddFileAsync("discharge", Content("<p>Discharged home in good condition.</p>"), CancellationToken.None);
            Assert.Equal(new[] { "discharge" }, (await autoText.GetFilesAsync(true, false, CancellationToken.None)).Select(i => i.Name));
            Assert.False(autoText.IsValid("discharge"));

            // A shorter script replaces the whole of the longer one.
            await autoText.SaveContentAsync(added, Content("<p>Home.</p>"), CancellationToken.None);
            Assert.Equal("<p>Home.</p>", await LoadAsync(autoText, await autoText.GetFileAsync("discharge", CancellationToken.None)));

            // A name taken adds nothing and leaves the script.
            await Assert.ThrowsAsync<ArgumentException>(() => autoText.AddFileAsync("discharge", Content("<p>Other.</p>"), CancellationToken.None));
            Assert.Equal("<p>Home.</p>", await LoadAsync(autoText, added));
            Assert.Single(await autoText.GetFilesAsync(true, true, CancellationToken.None));
        }

        [Fact]
        public void ASuggestionChosenInTheSpellcheckWindowBecomesTheReplacement()
        {
            var viewModel = new SpellcheckViewModel { ReplacementText = "recieve" };
            viewModel.Suggestions = new ObservableCollection<string> { "receive", "relieve" };
            Assert.True(viewModel.HasSuggestions);

            viewModel.SelectedSuggestion = "relieve";
            Assert.Equal("relieve", viewModel.ReplacementText);

            // The window clears the choice for the next word before it shows the replacement the
            // run proposes; clearing changes no replacement.
            viewModel.SelectedSuggestion = null;
            Assert.Equal("relieve", viewModel.ReplacementText);
            viewModel.Suggestions = null;
            Assert.False(viewModel.HasSuggestions);
        }
    }
}
