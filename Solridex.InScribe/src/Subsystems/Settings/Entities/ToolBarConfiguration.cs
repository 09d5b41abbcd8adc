/*
 * Holds which main-window areas are shown, as nullable flags that all start true; a caller can
 * later set any of them to false or null.
 */
namespace Solridex.InScribe.Subsystems.Settings.Entities
{
    public class ToolBarConfiguration
    {
        public ToolBarConfiguration()
        {
            this.ShowEditor = true;
            this.ShowDemographics = true;
            this.ShowRatings = true;
            this.ShowLists = true;
            this.ShowStatusBar = true;
        }

        public bool? ShowEditor { get; set; }

        public bool? ShowDemographics { get; set; }

        public bool? ShowRatings { get; set; }

        public bool? ShowLists { get; set; }

        public bool? ShowStatusBar { get; set; }
    }
}
