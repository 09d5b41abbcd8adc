using System.Linq;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Windows.WorkflowOverride;
using Xunit;

namespace Solridex.InScribe.Tests
{
    /// <summary>
    /// The choices the Mark for QA dialog offers, from the values the main window gives it (the
    /// client relationship's QA levels and QA-before-release, the pool's deliver-to-client, the
    /// user's own level).
    /// </summary>
    public class WorkflowOverrideTests
    {
        [Fact]
        public void OffersTheLevelsAboveTheUsersOwnAndTheAllowedDeliveries()
        {
            var viewModel = new WorkflowOverrideViewModel
            {
                QALevels = 3,
                CurrentLevel = 1,
                CanDeliverToClient = true,
                CanDeliverToOutsourceQA = false,
            };

            Assert.Equal(new[] { "QA Level 2", "QA Level 3", "Client" }, viewModel.OverrideLevels.Select(i => i.Key));
            Assert.Equal(new[] { QALevelStatusUri.Level(2), QALevelStatusUri.Level(3), QALevelStatusUri.Client }, viewModel.OverrideLevels.Select(i => i.Value));

            // A user with no level of their own may send to every level; outsourced QA only when
            // the client releases after QA.
            viewModel.CurrentLevel = null;
            viewModel.CanDeliverToClient = null;
            viewModel.CanDeliverToOutsourceQA = true;
            Assert.Equal(new[] { QALevelStatusUri.Level(1), QALevelStatusUri.Level(2), QALevelStatusUri.Level(3), QALevelStatusUri.OutsourceQA }, viewModel.OverrideLevels.Select(i => i.Value));
        }
    }
}
