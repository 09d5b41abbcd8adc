using System;
using System.Collections.ObjectModel;
using System.Linq;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.Main
{
    /// <summary>
    /// The side panels' list rules that need no window: the authenticators who sign the job, in
    /// their order, and the QA feedback given under the ratings of the ratings tree. The main
    /// window's handlers apply them and then sync the lists into the job.
    /// </summary>
    public static class SidePanelRules
    {
        #region Authenticators

        /// <summary>
        /// The chosen authenticator goes to the end of the job's list unless the job has one with
        /// the same id already; true when it was added.
        /// </summary>
        public static bool TryAddAuthenticator(ObservableCollection<AuthenticatorViewModel> authenticators, AuthenticatorViewModel chosen)
        {
            if (authenticators.Any(i => i.Id == chosen.Id))
            {
                return false;
            }

            authenticators.Add(chosen);
            return true;
        }

        /// <summary>
        /// Moves the authenticator by offset places (-1 up, +1 down); the others keep their order.
        /// The commands are offered only where there is a place to move to.
        /// </summary>
        public static void MoveAuthenticator(ObservableCollection<AuthenticatorViewModel> authenticators, AuthenticatorViewModel authenticator, int offset)
        {
            int index = authenticators.IndexOf(authenticator);
            authenticators.Move(index, index + offset);
        }

        #endregion

        #region QA feedback

        /// <summary>
        /// New feedback for the rating, at the dictation's place and the text's error marker: it is
        /// put under the rating in the tree and into the job's feedback list.
        /// </summary>
        public static QAFeedbackRatingViewModel AddFeedback(QARatingViewModel rating, ObservableCollection<QAFeedbackRatingViewModel> jobFeedbackRatings,
            TimeSpan? dictationTime, string errorMarker)
        {
            var feedback = ViewModelFactory.CreateQAFeedbackRatingViewModel(new QAFeedbackRating
            {
                CategoryId = rating.CategoryId,
                RatingId = rating.Id,
                DictationTime = dictationTime,
                ErrorMarker = errorMarker
            });
            feedback.Parent = rating;

            if (rating.Items == null)
            {
                rating.Items = new ObservableCollection<QARatingTreeViewModel>();
            }

            rating.Items.Add(feedback);
            rating.IsExpanded = true;
            jobFeedbackRatings.Add(feedback);
            return feedback;
        }

        /// <summary>
        /// The first feedback already given for the rating on this job, else null.
        /// </summary>
        public static QAFeedbackRatingViewModel FindFeedback(QARatingViewModel rating)
        {
            return rating.Items?.OfType<QAFeedbackRatingViewModel>().FirstOrDefault();
        }

        /// <summary>
        /// Takes the feedback out of the tree and out of the job's feedback list.
        /// </summary>
        public static void RemoveFeedback(QAFeedbackRatingViewModel feedback, ObservableCollection<QAFeedbackRatingViewModel> jobFeedbackRatings)
        {
            feedback.Parent?.Items?.Remove(feedback);
            jobFeedbackRatings.Remove(feedback);
        }

        #endregion
    }
}
