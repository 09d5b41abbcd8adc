/*
 * Holds the personal files dialog's state as bindable properties: the backup sets, the selected
 * set, five commands, a status message and the IsDone flag. Each setter stores the new value and
 * raises PropertyChanged only when it differs by the != operator. For the collection, the selected
 * set and the commands that is reference inequality; for the status message it compares the string
 * contents. The class does no backup or restore work itself. The five commands are assigned from
 * outside, and each one stays null until then.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.PersonalFiles
{
    /// <summary>
    /// Backs up and restores the user's personal files, to and from a named backup set or a
    /// file the user picks, with the commands that do it.
    /// </summary>
    public class PersonalFilesViewModel : INotifyPropertyChanged, ICanBeDone
    {
        /// <summary>
        /// Replacing the whole collection raises BackupSets. Adding or removing items raises no
        /// event here; the ObservableCollection reports those changes through its own events.
        /// </summary>
        private ObservableCollection<BackupSetViewModel> _BackupSets;
        /// <summary>
        /// Starts null. Assigning the same instance again raises no event.
        /// </summary>
        private BackupSetViewModel _SelectedBackupSet;
        /// <summary>
        /// Like the other four command fields, this stays null until assigned from outside.
        /// </summary>
        private ICommand _BackupToSetCommand;
        private ICommand _RestoreFromSetCommand;
        private ICommand _DeleteSetCommand;
        private ICommand _BackupToLocationCommand;
        private ICommand _RestoreFromLocationCommand;
        /// <summary>
        /// Because != compares string contents, assigning an equal message raises no event, so the
        /// same text is not announced again.
        /// </summary>
        private string _StatusMessage;
        /// <summary>
        /// The ICanBeDone flag. Unlike PatientDetailsViewModel, this class has no Result alongside
        /// it.
        /// </summary>
        private bool _IsDone;

        public ObservableCollection<BackupSetViewModel> BackupSets
        {
            get { return _BackupSets; }
            set
            {
                // A different collection with the same items still counts as a change, because the
                // comparison is by reference.
                if (_BackupSets != value)
                {
                    _BackupSets = value;
                    OnPropertyChanged(nameof(BackupSets));
                }
            }
        }

        public BackupSetViewModel SelectedBackupSet
        {
            get { return _SelectedBackupSet; }
            set
            {
                if (_SelectedBackupSet != value)
                {
                    _SelectedBackupSet = value;
                    OnPropertyChanged(nameof(SelectedBackupSet));
                }
            }
        }

        public ICommand BackupToSetCommand
        {
            get { return _BackupToSetCommand; }
            set
            {
                if (_BackupToSetCommand != value)
                {
                    _BackupToSetCommand = value;
                    OnPropertyChanged(nameof(BackupToSetCommand));
                }
            }
        }

        public ICommand RestoreFromSetCommand
        {
            get { return _RestoreFromSetCommand; }
            set
            {
                if (_RestoreFromSetCommand != value)
                {
                    _RestoreFromSetCommand = value;
                    OnPropertyChanged(nameof(RestoreFromSetCommand));
                }
            }
        }

        public ICommand DeleteSetCommand
        {
            get { return _DeleteSetCommand; }
            set
            {
                if (_DeleteSetCommand != value)
                {
                    _DeleteSetCommand = value;
                    OnPropertyChanged(nameof(DeleteSetCommand));
                }
            }
        }

        public ICommand BackupToLocationCommand
        {
            get { return _BackupToLocationCommand; }
            set
            {
                if (_BackupToLocationCommand != value)
                {
                    _BackupToLocationCommand = value;
                    OnPropertyChanged(nameof(BackupToLocationCommand));
                }
            }
        }

        public ICommand RestoreFromLocationCommand
        {
            get { return _RestoreFromLocationCommand; }
            set
            {
                if (_RestoreFromLocationCommand != value)
                {
                    _RestoreFromLocationCommand = value;
                    OnPropertyChanged(nameof(RestoreFromLocationCommand));
                }
            }
        }

        public string StatusMessage
        {
            get { return _StatusMessage; }
            set
            {
                // A change between null and an empty string counts as a change and raises
                // StatusMessage.
                if (_StatusMessage != value)
                {
                    _StatusMessage = value;
                    OnPropertyChanged(nameof(StatusMessage));
                }
            }
        }

        public bool IsDone
        {
            get { return _IsDone; }
            set
            {
                // Setting true twice in a row raises IsDone only once, so listeners see the finish
                // a single time.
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
            // The handler is copied to a local first, so an unsubscribe between the null check and
            // the call cannot leave a null delegate to invoke.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
