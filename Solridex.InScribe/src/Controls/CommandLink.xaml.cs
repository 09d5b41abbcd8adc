/*
 * Defines a Button subclass that exposes two string dependency properties, Link and Note, which
 * markup can bind or style; both default to null.
 */
namespace Solridex.InScribe.Controls
{
    using System.Windows;
    using System.Windows.Controls;

    public partial class CommandLink : Button
    {
        /// <summary>
        /// The Link and Note wrappers below only forward to GetValue and SetValue, so any logic
        /// added to them would be skipped when WPF sets the value through bindings or styles.
        /// </summary>
        public static readonly DependencyProperty LinkProperty = DependencyProperty.Register("Link", typeof(string), typeof(CommandLink), new UIPropertyMetadata((object)null));
        public static readonly DependencyProperty NoteProperty = DependencyProperty.Register("Note", typeof(string), typeof(CommandLink), new UIPropertyMetadata((object)null));

        public CommandLink()
        {
            InitializeComponent();
        }

        public string Link
        {
            get { return (string)GetValue(LinkProperty); }
            set { SetValue(LinkProperty, value); }
        }

        public string Note
        {
            get { return (string)GetValue(NoteProperty); }
            set { SetValue(NoteProperty, value); }
        }
    }
}
