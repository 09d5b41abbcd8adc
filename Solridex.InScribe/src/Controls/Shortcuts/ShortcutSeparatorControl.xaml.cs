/*
 * A user control for a separator among shortcut entries that keeps its description column width in
 * step with its text size. It uses the same 250 base and 150 variable widths as ShortcutControl.
 * DescriptionColumnSize starts at the base width and is recomputed through
 * ShortcutFactory.CalculateColumnWidth each time TextSize changes. WPF calls OnPropertyChanged
 * only when a value actually differs, so setting the same TextSize again does nothing.
 */
using System.Windows;
using System.Windows.Controls;

namespace Solridex.InScribe.Controls.Shortcuts {

    public partial class ShortcutSeparatorControl : UserControl {

        private const double DescriptionColumnBaseWidth = 250.0;
        private const double DescriptionColumnVariableWidth = 150.0;

        public ShortcutSeparatorControl() {
            InitializeComponent();

            DescriptionColumnSize = DescriptionColumnBaseWidth;
        }

        #region Dependency Properties

        public static readonly DependencyProperty TextSizeProperty = DependencyProperty.Register("TextSize", typeof(double?), typeof(ShortcutSeparatorControl), new PropertyMetadata(null));
        public static readonly DependencyProperty DescriptionColumnSizeProperty = DependencyProperty.Register("DescriptionColumnSize", typeof(double?), typeof(ShortcutSeparatorControl), new PropertyMetadata(null));

        #endregion Dependency Properties

        #region Public Properties

        public double? TextSize {
            get { return (double?)GetValue(TextSizeProperty); }
            set { SetValue(TextSizeProperty, value); }
        }

        public double? DescriptionColumnSize {
            get { return (double?)GetValue(DescriptionColumnSizeProperty); }
            set { SetValue(DescriptionColumnSizeProperty, value); }
        }

        #endregion Public Properties

        #region Property Changed Event Handlers
        /// <summary>
        /// Assigning DescriptionColumnSize here re-enters this method for that property. It matches
        /// no branch, so there is no loop.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e) {
            base.OnPropertyChanged(e);

            if (e.Property == ShortcutSeparatorControl.TextSizeProperty) {
                DescriptionColumnSize = Solridex.InScribe.Windows.Shortcuts.ShortcutFactory.CalculateColumnWidth(TextSize, DescriptionColumnBaseWidth, DescriptionColumnVariableWidth);
            }
        }
        #endregion Property Changed Event Handlers
    }
}
