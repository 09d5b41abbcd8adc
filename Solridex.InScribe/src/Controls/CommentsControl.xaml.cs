/*
 * Provides a comments control with two combo boxes sorted by item Name and a text box into which
 * InsertText splices text at the caret and then restores focus.
 */
namespace Solridex.InScribe.Controls
{
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    public partial class CommentsControl : UserControl
    {
        public CommentsControl()
        {
            InitializeComponent();

            // Sorting is applied to each combo box's item view, so items added later also stay in
            // ascending Name order.
            this.cmbAutoTextItems.Items.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));
            this.cmbCannedComments.Items.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));

            this.cmbCannedComments.KeyDown += CmbCannedComments_KeyDown;
        }

        private void CmbCannedComments_KeyDown(object sender, KeyEventArgs e)
        {
        }

        public void FocusTextBox()
        {
            this.commentsTextBox.Focus();
        }

        internal void InsertText(string text)
        {
            string allText = this.commentsTextBox.Text;
            int currentIndex = this.commentsTextBox.CaretIndex;
            // With text "abcd", caret 2 and inserted "X", the result is "abXcd"; the caret is set
            // afterwards to 3, just after the insert, because replacing Text moves it.
            this.commentsTextBox.Text = allText.Substring(0, currentIndex) + text + allText.Substring(currentIndex);
            this.commentsTextBox.CaretIndex = currentIndex + text.Length;
            this.commentsTextBox.Focus();
        }
    }
}
