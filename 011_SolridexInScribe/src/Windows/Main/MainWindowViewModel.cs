using System.Collections.ObjectModel;
using System.ComponentModel;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.Main
{
    /// <summary>
    /// The main window's state. For now only the QA ratings tree of the current job's QA program
    /// (categories, their ratings, and under each rating the job's feedback) and the node chosen
    /// in it, which QARatingsControl shows and sets.
    /// </summary>
    public class MainWindowViewModel : INotifyPropertyChanged
    {
        private ObservableCollection<QARatingTreeViewModel> _QARatings;
        private QARatingTreeViewModel _SelectedQARating;

        public MainWindowViewModel()
        {
            this._QARatings = new ObservableCollection<QARatingTreeViewModel>();
        }

        public ObservableCollection<QARatingTreeViewModel> QARatings
        {
            get { return _QARatings; }
            set
            {
                if (_QARatings != value)
                {
                    _QARatings = value;
                    OnPropertyChanged(nameof(QARatings));
                }
            }
        }

        public QARatingTreeViewModel SelectedQARating
        {
            get { return _SelectedQARating; }
            set
            {
                if (_SelectedQARating != value)
                {
                    _SelectedQARating = value;
                    OnPropertyChanged(nameof(SelectedQARating));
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
