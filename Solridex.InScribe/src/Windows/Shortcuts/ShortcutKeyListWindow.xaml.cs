using System;
using System.Diagnostics;
using System.Windows;

namespace Solridex.InScribe.Windows.Shortcuts
{
    /// <summary>
    /// Lists every action's shortcut key by section, filtered as the user types, with favourites
    /// marked by double-click. It stays open beside the main window, which waits on the
    /// DataContext and may hand it another view model meanwhile.
    /// </summary>
    public partial class ShortcutKeyListWindow : Window
    {
        /// <summary>
        /// The view model is also the DataContext, which the main window waits on and the rows
        /// bind to.
        /// </summary>
        public static readonly DependencyProperty ShortcutKeyListViewModelProperty = DependencyProperty.Register("ShortcutKeyListViewModel", typeof(ShortcutKeyListViewModel), typeof(ShortcutKeyListWindow), new PropertyMetadata(null, (d, e) => ((ShortcutKeyListWindow)d).DataContext = e.NewValue));

        private TraceSource traceSource;

        public ShortcutKeyListWindow()
        {
            this.traceSource = new TraceSource(this.GetType().FullName);
            this.InitializeComponent();

            foreach (var group in ShortcutFactory.CreateShortcutGroups())
            {
                this.shortcutGroups.Children.Add(group);
            }
        }

        public ShortcutKeyListViewModel ShortcutKeyListViewModel
        {
            get { return (ShortcutKeyListViewModel)GetValue(ShortcutKeyListViewModelProperty); }
            set { SetValue(ShortcutKeyListViewModelProperty, value); }
        }

        /// <summary>
        /// Closing from the title bar ends the list as Close does.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            this.Finish();
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.Finish();
        }

        private void Finish()
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "Finish");

            try
            {
                if (this.ShortcutKeyListViewModel != null)
                {
                    this.ShortcutKeyListViewModel.IsDone = true;
                }
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Finish: {0}", ex);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }
    }
}
