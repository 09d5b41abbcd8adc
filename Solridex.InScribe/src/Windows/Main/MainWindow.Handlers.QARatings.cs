using System;
using System.Threading.Tasks;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Operation;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.Main
{
    /// <summary>
    /// The ratings tab of a QA review: feedback is given under a rating at the place of the error
    /// (the dictation's position and a bookmark in the text), noted, gone back to and removed.
    /// Each change is synced into the job's QA feedback at once.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// The notes box of the ratings tab writes into the chosen feedback as the user types;
        /// leaving it (QARatingsControl) brings the notes into the job.
        /// </summary>
        private Task OnQARatingNotesChangedAsync(Job job, bool isJobDone, Operation operation)
        {
            SyncQARatings(job);
            return Task.CompletedTask;
        }

        private Task OnAddQARatingAsync(Job job, bool isJobDone, QARatingViewModel rating, Operation operation)
        {
            try
            {
                AddQAFeedback(job, rating);
                return Task.CompletedTask;
            }
            catch (Exception)
            {
                OperationSubsystem.UpdateStatus("Unable to Add QA Rating.");
                throw;
            }
        }

        /// <summary>
        /// Enter on a rating: the feedback already given for it is gone back to, so a second
        /// press does not record the same error twice; a rating without feedback gets its first.
        /// </summary>
        private Task OnAddOrSelectQARatingAsync(Job job, bool isJobDone, QARatingViewModel rating, Operation operation)
        {
            try
            {
                var feedback = SidePanelRules.FindFeedback(rating);
                if (feedback == null)
                {
                    AddQAFeedback(job, rating);
                }
                else
                {
                    SelectQAFeedback(feedback);
                }

                return Task.CompletedTask;
            }
            catch (Exception)
            {
                OperationSubsystem.UpdateStatus("Unable to Add QA Rating.");
                throw;
            }
        }

        /// <summary>
        /// The feedback and its bookmark in the text are removed; the rating above it is chosen.
        /// </summary>
        private Task OnDeleteQARatingAsync(Job job, bool isJobDone, QAFeedbackRatingViewModel feedback, Operation operation)
        {
            try
            {
                var rating = feedback.Parent;
                SidePanelRules.RemoveFeedback(feedback, MainWindowViewModel.CurrentJobQAFeedbackRatings);
                SyncQARatings(job);
                if (!string.IsNullOrEmpty(feedback.ErrorMarker))
                {
                    editorControl.RemoveBookmark(feedback.ErrorMarker);
                }

                if (rating != null)
                {
                    rating.IsSelected = true;
                }

                MainWindowViewModel.SelectedQARating = rating;
                return Task.CompletedTask;
            }
            catch (Exception)
            {
                OperationSubsystem.UpdateStatus("Unable to Remove QA Rating.");
                throw;
            }
        }

        private Task OnSelectQARatingAsync(Job job, bool isJobDone, QAFeedbackRatingViewModel feedback, Operation operation)
        {
            try
            {
                SelectQAFeedback(feedback);
                return Task.CompletedTask;
            }
            catch (Exception)
            {
                OperationSubsystem.UpdateStatus("Unable to Select QA Rating.");
                throw;
            }
        }

        /// <summary>
        /// The error is marked where the user is: a bookmark at the editor's selection and the
        /// dictation's position when it can be played. The new feedback is chosen and its notes
        /// box takes the keyboard.
        /// </summary>
        private void AddQAFeedback(Job job, QARatingViewModel rating)
        {
            string errorMarker = Guid.NewGuid().ToString("N");
            editorControl.AddBookmark(errorMarker);
            TimeSpan? dictationTime = MainWindowViewModel.CanUseMediaControls ? AudioPlayerSubsystem.Position : (TimeSpan?)null;

            var feedback = SidePanelRules.AddFeedback(rating, MainWindowViewModel.CurrentJobQAFeedbackRatings, dictationTime, errorMarker);
            SyncQARatings(job);

            feedback.IsSelected = true;
            MainWindowViewModel.SelectedQARating = feedback;
            ratingsControl.commentsControl.Focus();
        }

        /// <summary>
        /// Goes back to the error: the feedback is chosen, the text shows its bookmark and the
        /// dictation is set to its place.
        /// </summary>
        private void SelectQAFeedback(QAFeedbackRatingViewModel feedback)
        {
            feedback.IsSelected = true;
            MainWindowViewModel.SelectedQARating = feedback;

            if (!string.IsNullOrEmpty(feedback.ErrorMarker))
            {
                editorControl.GoToBookmark(feedback.ErrorMarker);
            }

            if (feedback.DictationTime.HasValue && MainWindowViewModel.CanUseMediaControls)
            {
                MainWindowViewModel.DictationPosition = feedback.DictationTime.Value;
                AudioPlayerSubsystem.Position = feedback.DictationTime.Value;
            }
        }
    }
}
