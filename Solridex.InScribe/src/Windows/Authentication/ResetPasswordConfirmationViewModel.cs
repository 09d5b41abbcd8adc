using System.ComponentModel;

namespace Solridex.InScribe.Windows.Authentication
{
    /// <summary>
    /// Holds the emailed reset code. A null ResetCode means no code: the window disables OK for it
    /// and treats closing with it as cancelling. A code typed and deleted is no code either.
    /// </summary>
    public class ResetPasswordConfirmationViewModel : INotifyPropertyChanged, ICanBeDone
    {
        private string _ResetCode;
        private bool _IsDone;

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public string ResetCode
        {
            get { return _ResetCode; }
            set
            {
                value = string.IsNullOrEmpty(value) ? null : value;
                if (_ResetCode != value)
                {
                    _ResetCode = value;
                    OnPropertyChanged(nameof(ResetCode));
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
    }
}
