using System.ComponentModel;
using Solridex.InScribe.Windows.Main;

namespace Solridex.InScribe.Windows.QAFeedback
{
    /// <summary>
    /// The QA feedback window: the main window's view model, whose QA ratings tree the window
    /// shows and whose chosen rating it sets, so the main window's rating commands act on what is
    /// chosen here. IsDone ends the window.
    /// </summary>
    public class QAFeedbackViewModel : INotifyPropertyChanged, ICanBeDone
    {
        private MainWindowViewModel _MainWindowViewModel;
        private bool _IsDone;

        public MainWindowViewModel MainWindowViewModel
        {
            get { return _MainWindowViewModel; }
            set
            {
                if (_MainWindowViewModel != value)
                {
                    _MainWindowViewModel = value;
                    OnPropertyChanged(nameof(MainWindowViewModel));
                }
            }
        }

        public bool IsDone
        {
            get { return _IsDone; }
            set
            {
                if (_IsDone != value)
                {
                    _IsDone = value;
                    OnPropertyChanged(nameof(IsDone));
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
