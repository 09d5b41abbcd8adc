/*
 * Holds the state of an AutoText view: the item list, the selected and current items, quick-add
 * name and value, a filter, the field and function lists with their selections, shortcut keys,
 * zoom levels, a status message and a done flag. Every property follows one pattern: a private
 * backing field and a setter that stores the value and raises PropertyChanged with the property's
 * name only when the new value differs. The class has no logic beyond storing and announcing
 * values, and it implements ICanBeDone next to INotifyPropertyChanged. For the collections,
 * replacing the whole collection is announced here, while item additions and removals are reported
 * by ObservableCollection itself.
 */
using System.Collections.ObjectModel;

using System.ComponentModel;
using Solridex.InScribe.Subsystems.AutoText;
using Solridex.InScribe.Subsystems;
using Solridex.InScribe.ViewModels;
using System.Windows.Controls;

namespace Solridex.InScribe.Windows.AutoText
{
    public class AutoTextViewModel : INotifyPropertyChanged, ICanBeDone
    {
        #region Property Members

        /// <summary>
        /// Backing fields stay null or false until a caller assigns them, because the constructor
        /// sets nothing.
        /// </summary>
        private ObservableCollection<AutoTextFileViewModel> _AutoTextItems;
        private bool _IsDone;
        private bool _CanSelectItem;
        private AutoTextFileViewModel _SelectedItem;
        private AutoTextFileViewModel _CurrentItem;
        private string _QuickAddName;
        private string _QuickAddValue;
        private string _SelectedField;
        private string _SelectedFunction;
        private string _Filter;
        private ObservableCollection<AutoTextFieldViewModel> _AutoTextFields;
        private ObservableCollection<AutoTextFunctionViewModel> _AutoTextFunctions;
        private ShortcutKeysViewModel _ShortcutKeys;
        private ObservableCollection<NameDoubleValueViewModel> _ZoomLevels;
        private string _StatusMessage;
        #endregion
        #region Public Properties

        /// <summary>
        /// The != check compares references. Assigning the same collection instance again raises
        /// nothing, even if its contents have changed.
        /// </summary>
        public ObservableCollection<AutoTextFileViewModel> AutoTextItems
        {
            get { return _AutoTextItems; }
            set
            {
                if (_AutoTextItems != value)
                {
                    _AutoTextItems = value;
                    OnPropertyChanged("AutoTextItems");
                }
            }
        }

        /// <summary>
        /// Only real transitions are announced: setting true twice raises one notification.
        /// </summary>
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

        public bool CanSelectItem
        {
            get { return _CanSelectItem; }
            set
            {
                if (_CanSelectItem != value)
                {
                    _CanSelectItem = value;
                    OnPropertyChanged("CanSelectItem");
                }
            }
        }

        /// <summary>
        /// SelectedItem and CurrentItem share a type but are kept apart. Nothing in this class
        /// keeps them in step.
        /// </summary>
        public AutoTextFileViewModel SelectedItem
        {
            get { return _SelectedItem; }
            set
            {
                if (_SelectedItem != value)
                {
                    _SelectedItem = value;
                    OnPropertyChanged("SelectedItem");
                }
            }
        }

        public AutoTextFileViewModel CurrentItem
        {
            get { return _CurrentItem; }
            set
            {
                if (_CurrentItem != value)
                {
                    _CurrentItem = value;
                    OnPropertyChanged("CurrentItem");
                }
            }
        }

        /// <summary>
        /// Strings compare by value, so assigning an equal string from another instance raises
        /// nothing. Null and empty count as different and do raise a notification.
        /// </summary>
        public string QuickAddName
        {
            get { return _QuickAddName; }
            set
            {
                if (_QuickAddName != value)
                {
                    _QuickAddName = value;
                    OnPropertyChanged("QuickAddName");
                }
            }
        }

        public string QuickAddValue
        {
            get { return _QuickAddValue; }
            set
            {
                if (_QuickAddValue != value)
                {
                    _QuickAddValue = value;
                    OnPropertyChanged("QuickAddValue");
                }
            }
        }

        public string SelectedField
        {
            get { return _SelectedField; }
            set
            {
                if (_SelectedField != value)
                {
                    _SelectedField = value;
                    OnPropertyChanged("SelectedField");
                }
            }
        }

        public string SelectedFunction
        {
            get {return _SelectedFunction;}
            set
            {
                if ( _SelectedFunction != value) {
                    _SelectedFunction = value;
                    OnPropertyChanged("SelectedFunction");
                }
            }
        }

        /// <summary>
        /// The filter text is only stored and announced here. No filtering of AutoTextItems happens
        /// in this class.
        /// </summary>
        public string Filter
        {
            get { return _Filter; }
            set
            {
                if (_Filter != value)
                {
                    _Filter = value;
                    OnPropertyChanged("Filter");
                }
            }
        }

        public ObservableCollection<AutoTextFieldViewModel> AutoTextFields
        {
            get { return _AutoTextFields; }
            set
            {
                if (_AutoTextFields != value)
                {
                    _AutoTextFields = value;
                    OnPropertyChanged("AutoTextFields");
                }
            }
        }

        public ObservableCollection<AutoTextFunctionViewModel> AutoTextFunctions
        {
            get { return _AutoTextFunctions; }
            set
            {
                if (_AutoTextFunctions != value){
                    _AutoTextFunctions = value;
                    OnPropertyChanged("AutoTextFunctions");
                }
            }
        }

        /// <summary>
        /// Compared by reference, so only assigning a different ShortcutKeysViewModel instance is
        /// announced.
        /// </summary>
        public ShortcutKeysViewModel ShortcutKeys
        {
            get
            {
                return _ShortcutKeys;
                
            }
            set
            {
                if (_ShortcutKeys != value) {
                    _ShortcutKeys = value;
                    OnPropertyChanged("ShortcutKeys");
                }
            }
        }

        /// <summary>
        /// Replacing the zoom list is announced, while edits inside it rely on
        /// ObservableCollection's own events.
        /// </summary>
        public ObservableCollection<NameDoubleValueViewModel> ZoomLevels
        {
            get
            {
                    return _ZoomLevels;
            }
            set
            {
                if (_ZoomLevels != value)
                {
                    _ZoomLevels = value;
                    OnPropertyChanged("ZoomLevels");
                }
            }
        }

        /// <summary>
        /// Raises a notification on each distinct message. Setting the same text twice in a row
        /// raises only once.
        /// </summary>
        public string StatusMessage
        {
            get { return _StatusMessage; }
            set
            {
                if (_StatusMessage != value)
                {
                    _StatusMessage = value;
                    OnPropertyChanged("StatusMessage");
                }
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Leaves every field at its default value (null or false).
        /// </summary>
        public AutoTextViewModel()
        {
        }
        #endregion

        #region Events
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The event is raised only when a handler is attached. Each setter passes a literal name
        /// that must match its property exactly, or bound views will not refresh after a rename.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
