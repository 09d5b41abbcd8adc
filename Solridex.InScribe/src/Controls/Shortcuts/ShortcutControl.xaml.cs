/*
 * Displays one shortcut entry and keeps its selection, background and description column width in
 * step through dependency properties. OnPropertyChanged is the single hub. A change to IsSelected
 * picks the background brush. A change to TextSize recomputes DescriptionColumnSize through
 * ShortcutFactory.CalculateColumnWidth. A change to the inherited Visibility is raised again as
 * the VisibilityChanged event. A double-click flips IsSelected, which then takes the same path
 * through the hub.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Solridex.InScribe.Controls.Shortcuts {

    /// <summary>
    /// Carries the control's Visibility as it stands after the change, read at the moment the event
    /// is raised.
    /// </summary>
    public class VisibilityChangedEventArgs : EventArgs {
        public Visibility Visibility { get; set; }
    }

    public partial class ShortcutControl : UserControl {

        /// <summary>
        /// The description column starts at the base width. Whenever TextSize changes, both widths
        /// are passed to the column calculation.
        /// </summary>
        private const double DescriptionColumnBaseWidth = 250.0;
        private const double DescriptionColumnVariableWidth = 150.0;

        /// <summary>
        /// Raised from OnPropertyChanged after each change of the inherited Visibility property.
        /// Handlers get the new value in the args.
        /// </summary>
        public event EventHandler<VisibilityChangedEventArgs> VisibilityChanged;

        public ShortcutControl() {
            InitializeComponent();

            // Until TextSize is first set, the column keeps this base width. Setting TextSize
            // replaces it with the calculated width.
            DescriptionColumnSize = DescriptionColumnBaseWidth;
        }

        #region Dependency Properties

        public static readonly DependencyProperty DisplayTextProperty = DependencyProperty.Register("DisplayText", typeof(string), typeof(ShortcutControl), new PropertyMetadata(null));
        /// <summary>
        /// IsSelected defaults to null, and WPF reports a property only when its value actually
        /// changes. So CurrentBackgroundColor stays null until IsSelected is first set.
        /// </summary>
        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register("IsSelected", typeof(bool?), typeof(ShortcutControl), new PropertyMetadata(null));
        public static readonly DependencyProperty KeyProperty = DependencyProperty.Register("Key", typeof(KeyGesture), typeof(ShortcutControl), new PropertyMetadata(null));
        public static readonly DependencyProperty CurrentBackgroundColorProperty = DependencyProperty.Register("CurrentBackgroundColor", typeof(Brush), typeof(ShortcutControl), new PropertyMetadata(null));
        public static readonly DependencyProperty TextSizeProperty = DependencyProperty.Register("TextSize", typeof(double?), typeof(ShortcutControl), new PropertyMetadata(null));
        public static readonly DependencyProperty DescriptionColumnSizeProperty = DependencyProperty.Register("DescriptionColumnSize", typeof(double?), typeof(ShortcutControl), new PropertyMetadata(null));

        #endregion Dependency Properties

        #region Public Properties

        public string DisplayText {
            get { return (string)GetValue(DisplayTextProperty); }
            set { SetValue(DisplayTextProperty, value); }
        }

        public bool? IsSelected {
            get { return (bool?)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        public KeyGesture Key {
            get { return (KeyGesture)GetValue(KeyProperty); }
            set { SetValue(KeyProperty, value); }
        }

        public Brush CurrentBackgroundColor {
            get { return (Brush)GetValue(CurrentBackgroundColorProperty); }
            set { SetValue(CurrentBackgroundColorProperty, value); }
        }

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
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e) {
            base.OnPropertyChanged(e);

            if (e.Property == ShortcutControl.IsSelectedProperty) {

                // Both false and null select the transparent brush. A new brush is created on
                // every change of IsSelected.
                if (this.IsSelected == true) {
                    CurrentBackgroundColor = new SolidColorBrush(Colors.CornflowerBlue);
                }
                else {
                    CurrentBackgroundColor = new SolidColorBrush(Colors.Transparent);
                }
            }
            if (e.Property == ShortcutControl.TextSizeProperty) {
                DescriptionColumnSize = Solridex.InScribe.Windows.Shortcuts.ShortcutFactory.CalculateColumnWidth(TextSize, DescriptionColumnBaseWidth, DescriptionColumnVariableWidth);
            }
            if (e.Property == ShortcutControl.VisibilityProperty) {
                this.VisibilityChanged?.Invoke(this, new VisibilityChangedEventArgs { Visibility = this.Visibility });
            }
        }
        #endregion Property Changed Event Handlers

        #region Double-Click Event Handler
        private void UserControl_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            // Lifted negation leaves null as null, so a double-click does nothing until IsSelected
            // holds true or false.
            this.IsSelected = !this.IsSelected;
        }
        #endregion Double-Click Event Handler
    }
}
