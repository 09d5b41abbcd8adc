/*
 * Holds the shortcut key list's state as bindable properties. Each setter stores a new value and
 * raises PropertyChanged with that property's name only when the value differs from the one
 * stored; setting the same value raises nothing. The class computes nothing itself: the view
 * models, filter, commands and IsDone are assigned from outside. Bindings learn of each change
 * through the single OnPropertyChanged helper.
 */
using System.ComponentModel;
using System.Windows.Input;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.Shortcuts
{
    /// <summary>
    /// The shortcut key list: the keys of each action, the list's settings (text size,
    /// favourites, expanded sections), the text the list is filtered by, and the commands the
    /// main window builds over them. IsDone closes the list.
    /// </summary>
    public class ShortcutKeyListViewModel : INotifyPropertyChanged, ICanBeDone
    {
        /// <summary>
        /// Replacing this object raises ShortcutKeys so bindings move to the new instance; the
        /// class does not subscribe to it, so changes inside the object are not raised here.
        /// </summary>
        private ShortcutKeysViewModel _ShortcutKeys;
        private ShortcutSettingsViewModel _ShortcutSettings;
        /// <summary>
        /// Compared by string value, so an equal string from another instance raises nothing, while
        /// null and an empty string differ: going from null to empty raises Filter.
        /// </summary>
        private string _Filter;
        /// <summary>
        /// Each command stays null until it is assigned; nothing in this class creates one or runs
        /// one.
        /// </summary>
        private ICommand _CollapseAll;
        private ICommand _ExpandAll;
        private ICommand _Print;
        private ICommand _ResetFavorites;
        private ICommand _DecreaseTextSize;
        private ICommand _IncreaseTextSize;
        private ICommand _ResetTextSize;
        private ICommand _ClearFilter;
        /// <summary>
        /// Starts false; a switch to true raises IsDone once, and a later set to true raises
        /// nothing more.
        /// </summary>
        private bool _IsDone;

        public ShortcutKeysViewModel ShortcutKeys
        {
            get { return _ShortcutKeys; }
            set
            {
                // Setting the same instance twice raises ShortcutKeys on the first call only,
                // since the second finds the field already equal.
                if (_ShortcutKeys != value)
                {
                    _ShortcutKeys = value;
                    OnPropertyChanged(nameof(ShortcutKeys));
                }
            }
        }

        public ShortcutSettingsViewModel ShortcutSettings
        {
            get { return _ShortcutSettings; }
            set
            {
                if (_ShortcutSettings != value)
                {
                    _ShortcutSettings = value;
                    OnPropertyChanged(nameof(ShortcutSettings));
                }
            }
        }

        public string Filter
        {
            get { return _Filter; }
            set
            {
                // String inequality here is by content, unlike the reference comparison the
                // ICommand setters make.
                if (_Filter != value)
                {
                    _Filter = value;
                    OnPropertyChanged(nameof(Filter));
                }
            }
        }

        public ICommand CollapseAll
        {
            get { return _CollapseAll; }
            set
            {
                // An equal but separate command object still counts as a change, because ICommand
                // values are compared by reference.
                if (_CollapseAll != value)
                {
                    _CollapseAll = value;
                    OnPropertyChanged(nameof(CollapseAll));
                }
            }
        }

        public ICommand ExpandAll
        {
            get { return _ExpandAll; }
            set
            {
                if (_ExpandAll != value)
                {
                    _ExpandAll = value;
                    OnPropertyChanged(nameof(ExpandAll));
                }
            }
        }

        public ICommand Print
        {
            get { return _Print; }
            set
            {
                if (_Print != value)
                {
                    _Print = value;
                    OnPropertyChanged(nameof(Print));
                }
            }
        }

        public ICommand ResetFavorites
        {
            get { return _ResetFavorites; }
            set
            {
                if (_ResetFavorites != value)
                {
                    _ResetFavorites = value;
                    OnPropertyChanged(nameof(ResetFavorites));
                }
            }
        }

        public ICommand DecreaseTextSize
        {
            get { return _DecreaseTextSize; }
            set
            {
                if (_DecreaseTextSize != value)
                {
                    _DecreaseTextSize = value;
                    OnPropertyChanged(nameof(DecreaseTextSize));
                }
            }
        }

        public ICommand IncreaseTextSize
        {
            get { return _IncreaseTextSize; }
            set
            {
                if (_IncreaseTextSize != value)
                {
                    _IncreaseTextSize = value;
                    OnPropertyChanged(nameof(IncreaseTextSize));
                }
            }
        }

        public ICommand ResetTextSize
        {
            get { return _ResetTextSize; }
            set
            {
                if (_ResetTextSize != value)
                {
                    _ResetTextSize = value;
                    OnPropertyChanged(nameof(ResetTextSize));
                }
            }
        }

        public ICommand ClearFilter
        {
            get { return _ClearFilter; }
            set
            {
                if (_ClearFilter != value)
                {
                    _ClearFilter = value;
                    OnPropertyChanged(nameof(ClearFilter));
                }
            }
        }

        public bool IsDone
        {
            get { return _IsDone; }
            set
            {
                // A watcher of IsDone sees one notification for each switch between false and
                // true, never one for a repeated value.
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
            // Copying the delegate to a local before the null check means a handler removed on
            // another thread between the check and the call cannot leave a null to invoke.
            var handler = PropertyChanged;
            if (handler != null)
            {
                // The name passed comes from nameof at each setter, so renaming a property keeps
                // the raised name matching what bindings use.
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
