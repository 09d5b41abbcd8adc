namespace Solridex.InScribe.Controls
{
    using System.Windows.Controls;

    /// <summary>
    /// The side panel of the job's comment tags: one of the client's tags is picked and added,
    /// one of the job's is selected and deleted. The main window focuses it when jumping to the
    /// tags and after adding one.
    /// </summary>
    public partial class CommentTagsControl : UserControl
    {
        public CommentTagsControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Moves keyboard focus to the tag combo box, where the next tag is picked.
        /// </summary>
        public void FocusTextBox()
        {
            this.commentTagComboBox.Focus();
        }
    }
}
