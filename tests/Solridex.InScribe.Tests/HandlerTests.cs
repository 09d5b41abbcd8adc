using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Windows.CopyTranscription;
using Solridex.InScribe.Windows.Main;
using Solridex.InScribe.Windows.TranscriptionLog;
using Solridex.ShadowSync.Model;
using Xunit;

namespace Solridex.InScribe.Tests
{
    /// <summary>
    /// The rules the main window's command handlers rest on that touch no WPF type: moving to the
    /// next or previous job, what a copy of a job takes, and the transcription log's totals.
    /// </summary>
    public class HandlerTests
    {
        [Fact]
        public void NextAndPreviousGoRoundTheJobListAndFindNoOtherBesideASingleJob()
        {
            Guid first = Guid.NewGuid(), second = Guid.NewGuid(), third = Guid.NewGuid();
            var listed = new List<Guid> { first, second, third };

            Assert.Equal(third, JobListNavigation.GetAdjacentJob(listed, second, true));
            Assert.Equal(first, JobListNavigation.GetAdjacentJob(listed, third, true));
            Assert.Equal(third, JobListNavigation.GetAdjacentJob(listed, first, false));
            Assert.Equal(first, JobListNavigation.GetAdjacentJob(listed, second, false));
            // A job no longer listed starts from either end.
            Assert.Equal(first, JobListNavigation.GetAdjacentJob(listed, Guid.NewGuid(), true));
            Assert.Equal(third, JobListNavigation.GetAdjacentJob(listed, Guid.NewGuid(), false));
            Assert.Null(JobListNavigation.GetAdjacentJob(new List<Guid> { first }, first, true));
            Assert.Null(JobListNavigation.GetAdjacentJob(new List<Guid>(), first, false));
        }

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

            Job dictation = await job.CloneAsync(JobCopyOptions.For(CopyTranscriptionType.Dictation, false));
            Job dictationWithTags = await job.CloneAsync(JobCopyOptions.For(CopyTranscriptionType.Dictation, true));
            Job transcription = await job.CloneAsync(JobCopyOptions.For(CopyTranscriptionType.Transcription, false));

            Assert.Equal(job.Author, dictation.Author);
            Assert.Null(dictation.Tags);
            Assert.False(dictation.HasDocument);
            Assert.Single(dictationWithTags.Tags);
            Assert.True(transcription.HasDocument);
            Assert.Null(transcription.Tags);
            Assert.False(JobCopyOptions.For(CopyTranscriptionType.DictationAndHeader, true).HasFlag(CloneOptions.CopyTranscription));
        }

        [Fact]
        public void TheLogTotalsAddTheLinesOfEachKindAndCountThePricedRecords()
        {
            var entries = new[]
            {
                new TranscriptionReportEntry { Lines = 40, QTLines = 5, DocumentPrice = 12.50m },
                new TranscriptionReportEntry { Lines = 30, IsShadowScribe = true, QTLines = null },
                new TranscriptionReportEntry { Lines = null, QTLines = 2, DocumentPrice = 0m }
            };
            var viewModel = new TranscriptionLogViewModel
            {
                SearchResults = new ObservableCollection<TranscriptionLogEntryViewModel>(entries.Select(i =>
                    ViewModelFactory.CreateTranscriptionLogEntryViewModel(new TranscriptionReportEntryContainer { Content = i })))
            };

            TranscriptionLogTotals.Apply(viewModel);

            Assert.Equal(40, viewModel.StandardLines);
            Assert.Equal(30, viewModel.ShadowScribeLines);
            Assert.Equal(7, viewModel.QualifiedLines);
            Assert.Equal(77, viewModel.TotalLines);
            Assert.Equal(3, viewModel.TotalRecords);
            Assert.Equal(1, viewModel.FlatRateRecords);
            Assert.Equal(12.50m, viewModel.TotalFlatRatePrice);

            viewModel.SearchResults = null;
            TranscriptionLogTotals.Apply(viewModel);
            Assert.Equal(0, viewModel.TotalLines);
            Assert.Equal(0, viewModel.TotalRecords);
        }
    }
}
