/*
 * Holds bindable state for a keep-or-remove choice: the heading and the label and note text for
 * each option, two commands for the options, and the chosen ArtifactTypeChangeAction in Result.
 * Each property is a plain field-backed value that raises PropertyChanged only when the new value
 * differs from the stored one, so bound views refresh without repeat notifications. The class
 * itself sets Result only in its constructor; the commands and texts are all assigned from
 * outside.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Solridex.Core;

namespace Solridex.InScribe.Windows.ArtifactTypeChange
{
    public class ArtifactTypeChangeViewModel : INotifyPropertyChanged
    {
        
        ArtifactTypeChangeAction _Result;
        ICommand _Remove;
        ICommand _Keep;

        string _HeadingLabel;
        string _KeepArtifactsLabel;
        string _KeepArtifactsNote;
        string _RemoveArtifactsLabel;
        string _RemoveArtifactsNote;

        public ArtifactTypeChangeViewModel()
        {
            // Set explicitly so a new instance starts at None whatever enum member has the value
            // zero; if None is that zero value, the setter sees no change and raises no event.
            Result = ArtifactTypeChangeAction.None;
        }
        
        public ArtifactTypeChangeAction Result
        {
            get
            {
                return _Result;
            }
            set
            {
                if (_Result != value)
                {
                    _Result = value;
                    OnPropertyChanged("Result");
                }
            }
        }


        public ICommand Remove
        {
            get
            {
                return _Remove;
            }
            set
            {
                // ICommand compares by reference here, so assigning a different command object
                // raises a change even if it behaves the same.
                if (_Remove != value)
                {
                    _Remove = value;
                    OnPropertyChanged("Remove");
                }
            }
        }

        public ICommand Keep
        {
            get
            {
                return _Keep;
            }
            set
            {
                if (_Keep != value)
                {
                    _Keep = value;
                    OnPropertyChanged("Keep");
                }
            }
        }

        public string HeadingLabel
        {
            get
            {
                return _HeadingLabel;
            }
            set
            {
                // Strings compare by value, so reassigning equal text, or null over null, raises
                // nothing.
                if (_HeadingLabel != value)
                {
                    _HeadingLabel = value;
                    OnPropertyChanged("HeadingLabel");
                }
            }
        }

        public string KeepArtifactsLabel
        {
            get
            {
                return _KeepArtifactsLabel;
            }
            set
            {
                if (_KeepArtifactsLabel != value)
                {
                    _KeepArtifactsLabel = value;
                    OnPropertyChanged("KeepArtifactsLabel");
                }
            }
        }

        public string KeepArtifactsNote
        {
            get
            {
                return _KeepArtifactsNote;
            }
            set
            {
                if (_KeepArtifactsNote != value)
                {
                    _KeepArtifactsNote = value;
                    OnPropertyChanged("KeepArtifactsNote");
                }
            }
        }

        public string RemoveArtifactsLabel
        {
            get
            {
                return _RemoveArtifactsLabel;
            }
            set
            {
                if (_RemoveArtifactsLabel != value)
                {
                    _RemoveArtifactsLabel = value;
                    OnPropertyChanged("RemoveArtifactsLabel");
                }
            }
        }

        public string RemoveArtifactsNote
        {
            get
            {
                return _RemoveArtifactsNote;
            }
            set
            {
                if (_RemoveArtifactsNote != value)
                {
                    _RemoveArtifactsNote = value;
                    OnPropertyChanged("RemoveArtifactsNote");
                }
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Property names are passed as literal strings, so renaming a property means updating its
        /// string or bound views stop refreshing it.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local first means a handler removed on another thread
            // between the null check and the call cannot cause a null dereference.
            PropertyChangedEventHandler handler = PropertyChanged;

            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));

            }
        }



        #endregion
    }
}
