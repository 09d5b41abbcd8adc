/*
 * Stores the state of the problem list dialog as plain notifying properties with no logic of its
 * own. The window reacts to it in two ways. A change of CurrentProblem makes the window swap the
 * editor's document. The four commands are read by the window's CanExecute handlers and run after
 * the editor's text is copied back into its problem. The window writes StatusMessage on failure,
 * and Result then IsDone when the dialog ends. Each setter raises PropertyChanged only when the
 * new value differs from the stored one.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.ProblemList
{
    /// <summary>
    /// The problem list of a job's patient: one problem per client category, each with its
    /// document, the one being edited, whether the editor checks spelling as the user types and
    /// whether the job is to be invalidated afterwards, and the commands the main window supplies
    /// (insert one or all into the transcription, edit the patient, save the list). Result is true
    /// when the user finished rather than cancelled.
    /// </summary>
    public class ProblemListViewModel : INotifyPropertyChanged, ICanBeDone
    {
        private string _ClientId;
        /// <summary>
        /// Kept as a Uri rather than a string, so equality in its setter uses Uri comparison, not
        /// reference identity.
        /// </summary>
        private Uri _PatientId;
        private Uri _ProblemsURL;
        private ObservableCollection<PatientProblemViewModel> _PatientProblems;
        /// <summary>
        /// The window subscribes to the change notification of this value, and each real change
        /// makes it save the editor's text into the previous problem and load this one's.
        /// </summary>
        private PatientProblemViewModel _CurrentProblem;
        private bool _AutoSpellCheck;
        private bool _AutoInvalidate;
        /// <summary>
        /// Read by the window once, when its editor starts, to add key bindings; if it is null
        /// then, no editor shortcuts are bound.
        /// </summary>
        private ShortcutKeysViewModel _ShortcutKeys;
        private ObservableCollection<NameDoubleValueViewModel> _ZoomLevels;
        /// <summary>
        /// SelectCommand needs CurrentProblem to be set before the window enables it.
        /// SelectAllCommand needs a non-empty PatientProblems, and SaveCommand needs
        /// PatientProblems to be non-null. The window runs each one with a null parameter.
        /// </summary>
        private ICommand _SelectCommand;
        private ICommand _SelectAllCommand;
        private ICommand _EditPatientCommand;
        private ICommand _SaveCommand;
        /// <summary>
        /// The window puts its failure texts here, for example when showing a problem or running a
        /// command throws.
        /// </summary>
        private string _StatusMessage;
        /// <summary>
        /// The window sets this before IsDone, so a listener that wakes on IsDone reads the final
        /// value.
        /// </summary>
        private bool _Result;
        /// <summary>
        /// The window's Finish sets this only while it is still false, so the first way of ending
        /// the dialog fixes Result.
        /// </summary>
        private bool _IsDone;

        public string ClientId
        {
            get { return _ClientId; }
            set
            {
                if (_ClientId != value)
                {
                    _ClientId = value;
                    OnPropertyChanged(nameof(ClientId));
                }
            }
        }

        public Uri PatientId
        {
            get { return _PatientId; }
            set
            {
                // Uri's inequality operator compares values, so assigning an equal Uri built anew
                // raises no notification.
                if (_PatientId != value)
                {
                    _PatientId = value;
                    OnPropertyChanged(nameof(PatientId));
                }
            }
        }

        public Uri ProblemsURL
        {
            get { return _ProblemsURL; }
            set
            {
                if (_ProblemsURL != value)
                {
                    _ProblemsURL = value;
                    OnPropertyChanged(nameof(ProblemsURL));
                }
            }
        }

        public ObservableCollection<PatientProblemViewModel> PatientProblems
        {
            get { return _PatientProblems; }
            set
            {
                // Only replacing the whole collection raises PropertyChanged here. Adding or
                // removing problems is reported by the collection's own CollectionChanged instead.
                if (_PatientProblems != value)
                {
                    _PatientProblems = value;
                    OnPropertyChanged(nameof(PatientProblems));
                }
            }
        }

        public PatientProblemViewModel CurrentProblem
        {
            get { return _CurrentProblem; }
            set
            {
                // Reference comparison: setting the problem that is already current raises
                // nothing, so the window does not reload it.
                if (_CurrentProblem != value)
                {
                    _CurrentProblem = value;
                    OnPropertyChanged(nameof(CurrentProblem));
                }
            }
        }

        public bool AutoSpellCheck
        {
            get { return _AutoSpellCheck; }
            set
            {
                if (_AutoSpellCheck != value)
                {
                    _AutoSpellCheck = value;
                    OnPropertyChanged(nameof(AutoSpellCheck));
                }
            }
        }

        public bool AutoInvalidate
        {
            get { return _AutoInvalidate; }
            set
            {
                if (_AutoInvalidate != value)
                {
                    _AutoInvalidate = value;
                    OnPropertyChanged(nameof(AutoInvalidate));
                }
            }
        }

        public ShortcutKeysViewModel ShortcutKeys
        {
            get { return _ShortcutKeys; }
            set
            {
                if (_ShortcutKeys != value)
                {
                    _ShortcutKeys = value;
                    OnPropertyChanged(nameof(ShortcutKeys));
                }
            }
        }

        public ObservableCollection<NameDoubleValueViewModel> ZoomLevels
        {
            get { return _ZoomLevels; }
            set
            {
                if (_ZoomLevels != value)
                {
                    _ZoomLevels = value;
                    OnPropertyChanged(nameof(ZoomLevels));
                }
            }
        }

        public ICommand SelectCommand
        {
            get { return _SelectCommand; }
            set
            {
                if (_SelectCommand != value)
                {
                    _SelectCommand = value;
                    OnPropertyChanged(nameof(SelectCommand));
                }
            }
        }

        public ICommand SelectAllCommand
        {
            get { return _SelectAllCommand; }
            set
            {
                if (_SelectAllCommand != value)
                {
                    _SelectAllCommand = value;
                    OnPropertyChanged(nameof(SelectAllCommand));
                }
            }
        }

        public ICommand EditPatientCommand
        {
            get { return _EditPatientCommand; }
            set
            {
                if (_EditPatientCommand != value)
                {
                    _EditPatientCommand = value;
                    OnPropertyChanged(nameof(EditPatientCommand));
                }
            }
        }

        public ICommand SaveCommand
        {
            get { return _SaveCommand; }
            set
            {
                if (_SaveCommand != value)
                {
                    _SaveCommand = value;
                    OnPropertyChanged(nameof(SaveCommand));
                }
            }
        }

        public string StatusMessage
        {
            get { return _StatusMessage; }
            set
            {
                if (_StatusMessage != value)
                {
                    _StatusMessage = value;
                    OnPropertyChanged(nameof(StatusMessage));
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

        /// <summary>
        /// Raised synchronously on the setter's thread. The window's async handler runs up to its
        /// first await before the setter returns.
        /// </summary>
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
