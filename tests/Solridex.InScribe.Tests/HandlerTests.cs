/*
 * Builds one job with an author, one tag and a loaded document, then clones it with the options
 * JobCopyOptions.For gives for a copy type and a take-tags flag. The clones show which parts a
 * copy keeps for each choice.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Windows.CopyTranscription;
using Solridex.InScribe.Windows.Main;
using Xunit;

namespace Solridex.InScribe.Tests
{
    /// <summary>
    /// The rules the main window's command handlers rest on that touch no WPF type: what a copy of
    /// a job takes.
    /// </summary>
    public class HandlerTests
    {
        [Fact]
        public async Task ACopyOfTheDictationLeavesTheTranscriptionAndTakesTheTagsOnlyWhenAsked()
        {
            var job = new Job
            {
                Author = new Uri("http://example.com/Users/7"),
                Tags = new ObservableCollection<Uri> { new Uri("http://example.com/Tags/1") }
            };
            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes("<p>typed</p>")))
            {
                await job.LoadDocumentAsync(stream);
            }

            // A dictation copy without tags keeps the author but has neither tags nor the
            // document.
            Job dictation = await job.CloneAsync(JobCopyOptions.For(CopyTranscriptionType.Dictation, false));
            Job dictationWithTags = await job.CloneAsync(JobCopyOptions.For(CopyTranscriptionType.Dictation, true));
            // A transcription copy has the document, yet with the tag flag false it still carries
            // no tags.
            Job transcription = await job.CloneAsync(JobCopyOptions.For(CopyTranscriptionType.Transcription, false));

            Assert.Equal(job.Author, dictation.Author);
            Assert.Null(dictation.Tags);
            Assert.False(dictation.HasDocument);
            Assert.Single(dictationWithTags.Tags);
            Assert.True(transcription.HasDocument);
            Assert.Null(transcription.Tags);
            // DictationAndHeader with tags still leaves out CloneOptions.CopyTranscription, so
            // that copy type does not take the document.
            Assert.False(JobCopyOptions.For(CopyTranscriptionType.DictationAndHeader, true).HasFlag(CloneOptions.CopyTranscription));
        }
    }
}
