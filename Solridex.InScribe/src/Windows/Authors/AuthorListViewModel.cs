/*
 * View model that keeps a full author list, a text filter, the filtered subset and the current
 * selection, plus a status message and a done flag. Setting AllAuthors or AuthorFilter raises its
 * change notification and then recomputes FilteredAuthors, which also moves the selection to the
 * first match. Every setter acts only when the new value differs, so assigning the current value
 * raises nothing and does not refilter.
 */
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.ViewModels;
using System;
using System.ComponentModel;
using System.Linq;

namespace Solridex.InScribe.Windows.Authors
{
    public class AuthorListViewModel: INotifyPropertyChanged, ICanBeDone
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The event is raised before refiltering, so listeners see the new AllAuthors or
        /// AuthorFilter value before FilteredAuthors and SelectedAuthor change.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local so that an unsubscribe between the null check and
            // the call cannot leave a null delegate being invoked.
            var propertyChanged = PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }

            

            if (propertyName == "AuthorFilter")
            {
                UpdateFilteredAuthors();
            }
            else if (propertyName == "AllAuthors")
            {
                UpdateFilteredAuthors();
            }
        }

        private void UpdateFilteredAuthors()
        {
            if (AllAuthors != null)
            {
                // A blank or whitespace filter reuses the AllAuthors instance itself rather than a
                // copy, so FilteredAuthors and AllAuthors are then the same collection.
                if (string.IsNullOrWhiteSpace(AuthorFilter))
                {
                    FilteredAuthors = AllAuthors;
                }
                else
                {
                    // Any position counts as a match, ignoring case: filter "an" keeps "Jane Doe".
                    // A non-blank filter produces a new collection on every edit.
                    FilteredAuthors = new System.Collections.ObjectModel.ObservableCollection<AuthorViewModel>(AllAuthors.Where(i => i.FullName.IndexOf(AuthorFilter, StringComparison.InvariantCultureIgnoreCase) > -1));
                }

                // Selection is reset on every refilter, so any earlier choice is dropped; with no
                // matches it becomes null.
                SelectedAuthor = FilteredAuthors.FirstOrDefault();
            }
            else
            {
                // A null source list clears both derived values.
                FilteredAuthors = null;
                SelectedAuthor = null;
            }
        }

        private System.Collections.ObjectModel.ObservableCollection<AuthorViewModel> _AllAuthors;
        public System.Collections.ObjectModel.ObservableCollection<AuthorViewModel> AllAuthors
        {
            get { return _AllAuthors; }
            set
            {
                if (_AllAuthors != value)
                {
                    _AllAuthors = value;
                    this.OnPropertyChanged("AllAuthors");
                }
            }
        }


        private System.Collections.ObjectModel.ObservableCollection<AuthorViewModel> _FilteredAuthors;
        public System.Collections.ObjectModel.ObservableCollection<AuthorViewModel> FilteredAuthors
        {
            get { return _FilteredAuthors; }
            set
            {
                if (_FilteredAuthors != value)
                {
                    _FilteredAuthors = value;
                    this.OnPropertyChanged("FilteredAuthors");
                }
            }
        }

        private string _AuthorFilter;
        public string AuthorFilter
        {
            get { return _AuthorFilter; }
            set
            {
                // String inequality compares contents, so setting the same text again does not
                // refilter.
                if (_AuthorFilter != value)
                {
                    _AuthorFilter = value;
                    this.OnPropertyChanged("AuthorFilter");
                }
            }

        }

        private AuthorViewModel _SelectedAuthor;

        public AuthorViewModel SelectedAuthor
        {
            get { return _SelectedAuthor; }
            set
            {
                if (_SelectedAuthor != value)
                {
                    _SelectedAuthor = value;
                    this.OnPropertyChanged("SelectedAuthor");
                }
            }
        }

        private string _StatusMessage;

        public string StatusMessage
        {
            get { return _StatusMessage; }
            set
            {
                if (_StatusMessage != value)
                {
                    _StatusMessage = value;
                    this.OnPropertyChanged("StatusMessage");
                }
            }
        }

        private bool _IsDone;

        public bool IsDone
        {
            get { return _IsDone; }
            set
            {
                if (_IsDone != value)
                {
                    _IsDone = value;
                    this.OnPropertyChanged("IsDone");
                }
            }
        }
    }
}
