using System.ComponentModel;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.Demographics
{
    /// <summary>
    /// The patient details dialog: a copy of the job's patient to edit, captioned with the
    /// client's labels. Result is true when the user saved. The class is in the Demographics
    /// namespace, which the main window imports for it, and in its own folder.
    /// </summary>
    public class PatientDetailsViewModel : INotifyPropertyChanged, ICanBeDone
    {
        private PatientViewModel _Patient;
        private ClientLabelsViewModel _Labels;
        private bool _Result;
        private bool _IsDone;

        public PatientViewModel Patient
        {
            get { return _Patient; }
            set
            {
                if (_Patient != value)
                {
                    _Patient = value;
                    OnPropertyChanged(nameof(Patient));
                }
            }
        }

        public ClientLabelsViewModel Labels
        {
            get { return _Labels; }
            set
            {
                if (_Labels != value)
                {
                    _Labels = value;
                    OnPropertyChanged(nameof(Labels));
                }
            }
        }

        public bool Result
        {
            get { return _Result; }
            set
            {
                if (_Result != value)
                {
                    _Result = value;
                    OnPropertyChanged(nameof(Result));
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
