using System;
using System.Collections.ObjectModel;
using System.Linq;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Windows.Main;
using Xunit;

namespace Solridex.InScribe.Tests
{
    /// <summary>
    /// The side panels' list rules the main window's handlers apply before syncing into the job:
    /// the authenticators' signing order and the QA feedback under the ratings.
    /// </summary>
    public class PanelHandlerTests
    {
        [Fact]
        public void AnAuthenticatorIsAddedOnceAndMovesUpAndDownPastOneNeighbourAtATime()
        {
            AuthenticatorViewModel a = Authenticator("a"), b = Authenticator("b"), c = Authenticator("c");
            var authenticators = new ObservableCollection<AuthenticatorViewModel> { a, b };

            Assert.True(SidePanelRules.TryAddAuthenticator(authenticators, c));
            // The same clinician chosen again (a new view model, the same id) is not added twice.
            Assert.False(SidePanelRules.TryAddAuthenticator(authenticators, Authenticator("a")));
            Assert.Equal(new[] { a, b, c }, authenticators);

            SidePanelRules.MoveAuthenticator(authenticators, c, -1);
            Assert.Equal(new[] { a, c, b }, authenticators);
            SidePanelRules.MoveAuthenticator(authenticators, a, 1);
            Assert.Equal(new[] { c, a, b }, authenticators);
            SidePanelRules.MoveAuthenticator(authenticators, a, -1);
            Assert.Equal(new[] { a, c, b }, authenticators);
        }

        [Fact]
        public void FeedbackGivenUnderARatingStaysInTheTreeAndTheJobsListUntilRemoved()
        {
            var rating = new QARatingViewModel { Id = new Uri("urn:rating:1"), CategoryId = new Uri("urn:category:1") };
            var jobFeedback = new ObservableCollection<QAFeedbackRatingViewModel>();

            var first = SidePanelRules.AddFeedback(rating, jobFeedback, TimeSpan.FromSeconds(12), "m1");
            var second = SidePanelRules.AddFeedback(rating, jobFeedback, null, "m2");

            Assert.Same(rating, first.Parent);
            Assert.Equal(rating.Id, first.RatingId);
            Assert.Equal(rating.CategoryId, first.CategoryId);
            Assert.Equal(TimeSpan.FromSeconds(12), first.DictationTime);
            Assert.Equal("m1", first.ErrorMarker);
            Assert.NotEqual(first.Id, second.Id);
            Assert.Equal(new QARatingTreeViewModel[] { first, second }, rating.Items);
            Assert.Equal(new[] { first, second }, jobFeedback);
            // Enter on the rating goes back to the feedback given first.
            Assert.Same(first, SidePanelRules.FindFeedback(rating));

            SidePanelRules.RemoveFeedback(first, jobFeedback);

            Assert.Equal(new QARatingTreeViewModel[] { second }, rating.Items);
            Assert.Equal(new[] { second }, jobFeedback);
            Assert.Same(second, SidePanelRules.FindFeedback(rating));
            Assert.Null(SidePanelRules.FindFeedback(new QARatingViewModel()));
        }

        private static AuthenticatorViewModel Authenticator(string name)
        {
            return new AuthenticatorViewModel { Id = new Uri("urn:clinician:" + name), FullName = name };
        }
    }
}
