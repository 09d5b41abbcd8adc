/*
 * Holds the data for one bindable action. Each setter stores a value only when it differs from the
 * current one and then raises PropertyChanged through OnPropertyChanged. A change to Label or
 * Group also rebuilds FullLabel from Label, Group and Id. FullLabel is rebuilt only on those two
 * changes, so any Id it contains is the Id held at that moment.
 */
using System.ComponentModel;
using System.Windows.Input;

namespace Solridex.InScribe.ViewModels
{
    public class ActionViewModel : INotifyPropertyChanged
    {
        #region Properties

        private string _Id;
        public string Id
        {
            get { return _Id; }
            set
            {
                // Strings are compared by value with !=, so assigning the same text raises no
                // event and does not rebuild FullLabel.
                if (_Id != value)
                {
                    _Id = value;
                    OnPropertyChanged("Id");
                }
            }
        }

        private string _Label;
        public string Label
        {
            get { return _Label; }
            set
            {
                if (_Label != value)
                {
                    _Label = value;
                    OnPropertyChanged("Label");
                }
            }
        }

        private string _Group;
        public string Group
        {
            get { return _Group; }
            set
            {
                if (_Group != value)
                {
                    _Group = value;
                    OnPropertyChanged("Group");
                }
            }
        }

        private string _FullLabel;
        public string FullLabel
        {
            get { return _FullLabel; }
            set
            {
                if (_FullLabel != value)
                {
                    _FullLabel = value;
                    OnPropertyChanged("FullLabel");
                }
            }
        }

        private bool _IsValidHotKey;
        public bool IsValidHotKey
        {
            get { return _IsValidHotKey; }
            set
            {
                if (_IsValidHotKey != value)
                {
                    _IsValidHotKey = value;
                    OnPropertyChanged("IsValidHotKey");
                }
            }
        }

        private ICommand _Command;
        public ICommand Command
        {
            get { return _Command; }
            set
            {
                if (_Command != value)
                {
                    _Command = value;
                    OnPropertyChanged("Command");
                }
            }
        }

        #endregion Properties

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged for the named property, then rebuilds FullLabel if Label or Group
        /// changed. Assigning FullLabel calls back into this method with "FullLabel", which matches
        /// neither name, so the rebuild never repeats itself.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            // The delegate is copied to a local so the null check and the call use the same
            // handler list, even if a subscriber detaches in between.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }

            // Examples: Group "File" and Label "Save" give "File - Save". Group "File", a blank
            // Label and Id "save" give "File - save". A blank Group gives just the Label. Both
            // blank give the Id. Whitespace-only text counts as blank.
            if (propertyName == "Label" || propertyName == "Group")
            {
                if (string.IsNullOrWhiteSpace(Label) && string.IsNullOrWhiteSpace(Group))
                {
                    FullLabel = Id;
                }
                else if (string.IsNullOrWhiteSpace(Group))
                {
                    FullLabel = Label;
                }
                else if (string.IsNullOrWhiteSpace(Label))
                {
                    FullLabel = string.Format("{0} - {1}", Group, Id);
                }
                else
                {
                    FullLabel = string.Format("{0} - {1}", Group, Label);
                }
            }
        }

        #endregion
    }
}
