/*
 * Holds the state that an associate details view binds to: the associate being shown, lookup
 * collections for locations, authors and associate types, label and address settings, a focus
 * brush, status text, several flags and three commands that other code assigns. Each property
 * setter compares the new value with the stored one and raises PropertyChanged with the property's
 * name only when they differ, so bindings refresh only on a real change. The class runs no logic
 * of its own: other code fills these properties, and the view reads them and invokes the commands.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using Solridex.InScribe.ViewModels;
using System.Windows.Media;
using System.Windows.Input;

namespace Solridex.InScribe.Windows.Associates
{
    /// <summary>
    /// This is the ViewModel for the Associate Details Control.
    /// </summary>
    public class AssociateDetailsViewModel :
        INotifyPropertyChanged,
        ICanBeDone

    {
        #region Class level variables

        private ClientLabelsViewModel _Labels;
        private AssociateViewModel _CurrentAssociate;
        /// <summary>
        /// Nullable flags have three states, so a bound control can tell "not set" (null) apart
        /// from false.
        /// </summary>
        private bool? _IsEditMode;
        private bool? _CanChangePrimary;
        private AssociateSettingsViewModel _AssociateSettings;
        /// <summary>
        /// Unlike the two flags before it, this one is not set in the constructor, so it stays null
        /// until some other code assigns it.
        /// </summary>
        private bool? _CanAddAssociate;
        private ObservableCollection<LocationViewModel> _Locations;
        private ObservableCollection<AuthorViewModel> _Authors;
        private ObservableCollection<AssociateTypeViewModel> _AssociateTypes;
        private ClientAddressConfigurationViewModel _ClientAddressConfiguration;
        private SolidColorBrush _FocusedControlLabelBrush;
        private string _StatusMessage;
        private bool _IsDone;
        private ICommand _SearchByNameCommand;
        private ICommand _SearchByIdCommand;
        private ICommand _GenerateTWIMCCommand;

        #endregion

        #region Constructor

        /// <summary>
        /// Values are assigned through the properties, but no handler can be attached yet, so no
        /// PropertyChanged events are observed during construction.
        /// </summary>
        public AssociateDetailsViewModel()
        {
            //Used to disable the user specified selector if they shouldn't ever be able to change
            //the primary associate. 
            CanChangePrimary = false;
            IsEditMode = false;
            // The backing field already defaults to false, so this setter finds no difference and
            // raises nothing.
            IsDone = false;
        }

        #endregion

        #region Properties

        // Labels
        // -------------

        public ClientLabelsViewModel Labels
        {
            get { return _Labels; }
            set
            {
                // Assigning the instance that is already stored counts as no change and raises no
                // event; the same guard is used in every setter below.
                if (_Labels != value)
                {
                    _Labels = value;
                    OnPropertyChanged("Labels");
                }
            }
        }

        public AssociateViewModel CurrentAssociate
        {
            get { return _CurrentAssociate; }
            set
            {
                if (_CurrentAssociate != value)
                {
                    _CurrentAssociate = value;
                    OnPropertyChanged("CurrentAssociate");
                }
            }
        }

        public bool? IsEditMode
        {
            get { return _IsEditMode; }
            set
            {
                // For a bool? the comparison is lifted, so going from null to false counts as a
                // change: the first assignment of false after null raises IsEditMode even though
                // the value is still "not true".
                if (_IsEditMode != value)
                {
                    _IsEditMode = value;
                    OnPropertyChanged("IsEditMode");
                }
            }
        }

        public bool? CanChangePrimary
        {
            get { return _CanChangePrimary; }
            set
            {
                if (_CanChangePrimary != value)
                {
                    _CanChangePrimary = value;
                    OnPropertyChanged("CanChangePrimary");
                }
            }
        }

        public AssociateSettingsViewModel AssociateSettings
        {
            get { return _AssociateSettings; }
            set
            {
                if (_AssociateSettings != value)
                {
                    _AssociateSettings = value;
                    OnPropertyChanged("AssociateSettings");
                }
            }
        }

        public bool? CanAddAssociate
        {
            get { return _CanAddAssociate; }
            set
            {
                if (_CanAddAssociate != value)
                {
                    _CanAddAssociate = value;
                    OnPropertyChanged("CanAddAssociate");
                }
            }
        }

        /// <summary>
        /// Only replacing the whole collection raises PropertyChanged here. Items added to or
        /// removed from the existing collection are reported through the collection's own
        /// CollectionChanged event.
        /// </summary>
        public ObservableCollection<LocationViewModel> Locations
        {
            get { return _Locations; }
            set
            {
                if (_Locations != value)
                {
                    _Locations = value;
                    OnPropertyChanged("Locations");
                }
            }
        }

        public ObservableCollection<AuthorViewModel> Authors
        {
            get { return _Authors; }
            set
            {
                if (_Authors != value)
                {
                    _Authors = value;
                    OnPropertyChanged("Authors");
                }
            }
        }

        //This List contains all the collection of types for the associates.
        public ObservableCollection<AssociateTypeViewModel> AssociateTypes
        {
            get { return _AssociateTypes; }
            set
            {
                if (_AssociateTypes != value)
                {
                    _AssociateTypes = value;
                    OnPropertyChanged("AssociateTypes");
                }
            }
        }

        //This object contains the required rules for the Address sub form.
        public ClientAddressConfigurationViewModel ClientAddressConfiguration
        {
            get { return _ClientAddressConfiguration; }
            set
            {
                if (_ClientAddressConfiguration != value)
                {
                    _ClientAddressConfiguration = value;
                    OnPropertyChanged("ClientAddressConfiguration");
                }
            }
        }

        /// <summary>
        /// This is the brush that is used when a control 
        /// receives focus (Is Focused)
        /// </summary>
        public SolidColorBrush FocusedControlLabelBrush
        {
            get { return _FocusedControlLabelBrush; }
            set
            {
                if (_FocusedControlLabelBrush != value)
                {
                    _FocusedControlLabelBrush = value;
                    OnPropertyChanged("FocusedControlLabelBrush");
                }
            }
        }

        public string StatusMessage
        {
            get { return _StatusMessage; }
            set
            {
                // String inequality compares the text itself, so assigning an equal message held
                // in a different string instance raises nothing.
                if (_StatusMessage != value)
                {
                    _StatusMessage = value;
                    OnPropertyChanged("StatusMessage");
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
                    OnPropertyChanged("IsDone");
                }
            }
        }

        /// <summary>
        /// The commands are supplied from outside, and raising the event on assignment lets a
        /// button that bound while the value was null pick up a command set later.
        /// </summary>
        public ICommand SearchByNameCommand
        {
            get { return _SearchByNameCommand; }
            set
            {
                if (_SearchByNameCommand != value)
                {
                    _SearchByNameCommand = value;
                    OnPropertyChanged("SearchByNameCommand");
                }
            }
        }

        public ICommand SearchByIdCommand
        {
            get { return _SearchByIdCommand; }
            set
            {
                if (_SearchByIdCommand != value)
                {
                    _SearchByIdCommand = value;
                    OnPropertyChanged("SearchByIdCommand");
                }
            }
        }

        public ICommand GenerateTWIMCCommand
        {
            get { return _GenerateTWIMCCommand; }
            set
            {
                if (_GenerateTWIMCCommand != value)
                {
                    _GenerateTWIMCCommand = value;
                    OnPropertyChanged("GenerateTWIMCCommand");
                }
            }
        }

        #endregion

        #region Property Changed Interface Logic

        /// <summary>
        /// Raised by every property setter with the changed property's name; views use it to
        /// refresh only that one binding.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local first means a handler removed between the null check
            // and the call cannot cause a NullReferenceException.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
