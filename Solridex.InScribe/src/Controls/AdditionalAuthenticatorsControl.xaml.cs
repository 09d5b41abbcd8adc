/*
 * Hosts a user control whose FocusTextBox method moves keyboard focus to the authenticator combo
 * box.
 */
namespace Solridex.InScribe.Controls
{
    using System.Windows.Controls;

    public partial class AdditionalAuthenticatorsControl : UserControl
    {
        public AdditionalAuthenticatorsControl()
        {
            InitializeComponent();
        }

        public void FocusTextBox()
        {
            this.authenticatorComboBox.Focus();
        }
    }
}
