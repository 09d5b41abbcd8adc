/*
 * View model behind a training wizard whose page-dependent Back, Next and Finish availability is
 * derived from CurrentPage. Every property uses a change-guarded setter that raises
 * PropertyChanged, and OnPropertyChanged doubles as the hook that recomputes the three button
 * flags whenever CurrentPage changes. The commands are plain settable properties with no behavior
 * of their own here, so they stay null until something assigns them. The constructor runs the same
 * button calculation once so the flags match the starting page before any page change happens.
 */
using Solridex.InScribe.ViewModels;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;

namespace Solridex.InScribe.Windows.Training
{
    public class TrainingWizardViewModel : INotifyPropertyChanged, ICanBeDone
    {
        /// <summary>
        /// The CurrentPage setter only recalculates buttons on a change, and the field starts at
        /// the enum's default value without passing through that setter, so this call is what makes
        /// the initial flags consistent with the starting page.
        /// </summary>
        public TrainingWizardViewModel()
        {
            SetButtonsByPage();
        }


        private bool _IsDone;
        /// <summary>
        /// Part of ICanBeDone; no code in this class assigns it, so it changes only when set from
        /// outside.
        /// </summary>
        public bool IsDone
        {
            get { return _IsDone; }
            set
            {
                // Each setter raises PropertyChanged only when the new value differs, so assigning
                // the current value again produces no notification.
                if (_IsDone != value)
                {
                    _IsDone = value;
                    OnPropertyChanged("IsDone");
                }
            }
        }

        private ObservableCollection<TrainingProgramViewModel> _TrainingPrograms;
        public ObservableCollection<TrainingProgramViewModel> TrainingPrograms
        {
            get { return _TrainingPrograms; }
            set
            {
                // Comparison is by reference: adding or removing items in the existing collection
                // never reaches this setter, since the ObservableCollection raises its own
                // collection notifications.
                if (_TrainingPrograms != value)
                {
                    _TrainingPrograms = value;
                    OnPropertyChanged("TrainingPrograms");
                }
            }
        }

        private TrainingProgramViewModel _SelectedTrainingProgram;
        public TrainingProgramViewModel SelectedTrainingProgram
        {
            get { return _SelectedTrainingProgram; }
            set
            {
                // No check ties this to TrainingPrograms, so the selection may be null or an item
                // outside the current collection.
                if (_SelectedTrainingProgram != value)
                {
                    _SelectedTrainingProgram = value;
                    OnPropertyChanged("SelectedTrainingProgram");
                }
            }
        }

        /// <summary>
        /// Publicly settable, but SetButtonsByPage overwrites this and the other two availability
        /// flags every time CurrentPage changes.
        /// </summary>
        private bool _IsNextAvailable;
        public bool IsNextAvailable
        {
            get { return _IsNextAvailable; }
            set
            {
                if (_IsNextAvailable != value)
                {
                    _IsNextAvailable = value;
                    OnPropertyChanged("IsNextAvailable");
                }
            }
        }

        private bool _IsFinishAvailable;
        public bool IsFinishAvailable
        {
            get { return _IsFinishAvailable; }
            set
            {
                if (_IsFinishAvailable != value)
                {
                    _IsFinishAvailable = value;
                    OnPropertyChanged("IsFinishAvailable");
                }
            }
        }

        private bool _IsBackAvailable;
        public bool IsBackAvailable
        {
            get { return _IsBackAvailable; }
            set
            {
                if (_IsBackAvailable != value)
                {
                    _IsBackAvailable = value;
                    OnPropertyChanged("IsBackAvailable");
                }
            }
        }

        private TrainingWizardPage _CurrentPage;
        public TrainingWizardPage CurrentPage
        {
            get { return _CurrentPage; }
            set
            {
                // Because of this guard, setting the page it is already on does not rerun
                // SetButtonsByPage, so flags changed by hand survive until a real page change.
                if (_CurrentPage != value)
                {
                    _CurrentPage = value;
                    OnPropertyChanged("CurrentPage");
                }
            }
        }


        // Commands
        private ICommand _Refresh;
        /// <summary>
        /// Command properties are injected from outside; the availability flags are independent of
        /// each command's CanExecute, so both must be kept in step by whoever binds them.
        /// </summary>
        public ICommand Refresh
        {
            get { return _Refresh; }
            set
            {
                if (_Refresh != value)
                {
                    _Refresh = value;
                    OnPropertyChanged("Refresh");
                }
            }
        }

        private ICommand _Install;
        public ICommand Install
        {
            get { return _Install; }
            set
            {
                if (_Install != value)
                {
                    _Install = value;
                    OnPropertyChanged("Install");
                }
            }
        }

        private ICommand _Back;
        public ICommand Back
        {
            get { return _Back; }
            set
            {
                if (_Back != value)
                {
                    _Back = value;
                    OnPropertyChanged("Back");
                }
            }
        }

        private ICommand _Next;
        public ICommand Next
        {
            get { return _Next; }
            set
            {
                if (_Next != value)
                {
                    _Next = value;
                    OnPropertyChanged("Next");
                }
            }
        }

        private ICommand _Finish;
        public ICommand Finish
        {
            get { return _Finish; }
            set
            {
                if (_Finish != value)
                {
                    _Finish = value;
                    OnPropertyChanged("Finish");
                }
            }
        }

        private ICommand _SelectAllLessons;
        public ICommand SelectAllLessons
        {
            get { return _SelectAllLessons; }
            set
            {
                if (_SelectAllLessons != value)
                {
                    _SelectAllLessons = value;
                    OnPropertyChanged("SelectAllLessons");
                }
            }
        }

        private ICommand _UnselectAllLessons;
        public ICommand UnselectAllLessons
        {
            get { return _UnselectAllLessons; }
            set
            {
                if (_UnselectAllLessons != value)
                {
                    _UnselectAllLessons = value;
                    OnPropertyChanged("UnselectAllLessons");
                }
            }
        }

        private string _StatusMessage;
        public string StatusMessage
        {
            get { return _StatusMessage; }
            set
            {
                // String inequality in C# compares contents, so an equal but distinct string
                // instance raises no notification.
                if (_StatusMessage != value)
                {
                    _StatusMessage = value;
                    OnPropertyChanged("StatusMessage");
                }
            }
        }

        #region Helper functions
        /// <summary>
        /// Maps each page to the three flags: Program enables only Next, Lesson enables Back and
        /// Finish, and any other value disables all three. Moving from Program to Lesson flips all
        /// three flags, raising three separate notifications.
        /// </summary>
        private void SetButtonsByPage()
        {
            switch (CurrentPage)
            {
                case TrainingWizardPage.Program:
                    IsBackAvailable = false;
                    IsNextAvailable = true;
                    IsFinishAvailable = false;
                    break;
                case TrainingWizardPage.Lesson:
                    IsBackAvailable = true;
                    IsNextAvailable = false;
                    IsFinishAvailable = true;
                    break;
                default:
                    IsBackAvailable = false;
                    IsNextAvailable = false;
                    IsFinishAvailable = false;
                    break;
            }
        }

        #endregion


        /// <summary>
        /// Raised by every property setter with the property's name.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        //Create the OnPropertyChanged method to raise the event
        private void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local keeps the null check and the invocation on the same
            // handler list even if a subscriber detaches in between.
            PropertyChangedEventHandler handler = PropertyChanged;

            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }

            // Listeners are notified of CurrentPage before the flags are recalculated, so a
            // handler reacting to the page change still sees the previous page's button states at
            // that moment.
            if (propertyName == "CurrentPage")
            {
                SetButtonsByPage();
            }
        }
    }
}
