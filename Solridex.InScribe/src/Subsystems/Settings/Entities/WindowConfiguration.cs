/*
 * Stores the main window's position, size and maximized state, plus the sizes of its panels and
 * list columns, through IWindowState. Every value is nullable, and only IsMaximized is given a
 * default (false). All other sizes and positions are null until something records them.
 */
namespace Solridex.InScribe.Subsystems.Settings.Entities
{
    public class WindowConfiguration: IWindowState
    {
        public WindowConfiguration()
        {
            this.IsMaximized = false;
        }

        /// <summary>
        /// Left, Top, Height and Width hold the window bounds; a null means no bound has been
        /// stored.
        /// </summary>
        public double? Left { get; set; }

        public double? Top { get; set; }

        public double? Height { get; set; }

        public double? Width { get; set; }

        public bool? IsMaximized { get; set; }

        public bool? ShowDiscreteData { get; set; }

        public bool? MaximizeEditor { get; set; }

        /// <summary>
        /// The panel heights and widths and the column widths below are separate nullable doubles,
        /// so each can be stored or left null on its own.
        /// </summary>
        public double? DemographicsColumnWidth { get; set; }

        public double? DemographicsLabelsColumnWidth { get; set; }

        public double? AvailableJobsHeight { get; set; }

        public double? AdditionalPanelsHeight { get; set; }

        public double? OrdersPanelHeight { get; set; }

        public double? AssociatesPanelWidth { get; set; }

        public double? AuthorizersPanelWidth { get; set; }

        public double? CommentTagsPanelWidth { get; set; }

        public double? CommentsPanelWidth { get; set; }

        public double? PriorityColumnWidth { get; set; }

        public double? TIDColumnWidth { get; set; }

        public double? ClientColumnWidth { get; set; }

        public double? DocumentTypeColumnWidth { get; set; }

        public double? AuthorColumnWidth { get; set; }

        public double? LocationColumnWidth { get; set; }

        public double? DateDictatedColumnWidth { get; set; }

        public double? DictationLengthColumnWidth { get; set; }

        public double? DueDateColumnWidth { get; set; }

        public double? StatusColumnWidth { get; set; }

        public double? LessonNameColumnWidth { get; set; }

        public double? LessonTopicColumnWidth { get; set; }

        public double? DateQueuedColumnWidth { get; set; }

    }
}
