using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;

namespace Solridex.InScribe.Windows.ArtifactSearch
{
	/// <summary>
	/// A view model encapsulating the state of artifact searching.
	/// </summary>
	public class ArtifactSearchViewModel : INotifyPropertyChanged, ICanBeDone
	{
		#region "Constructors"
		public ArtifactSearchViewModel()
		{
			// Both collections exist from construction, so bindings and adds never see null.
			// Replacing either through its setter raises no PropertyChanged, so bound views keep
			// the old instance. Clear and refill instead.
			Criteria = new ObservableCollection<ArtifactSearchCriterionViewModel>();
			Results = new ObservableCollection<ArtifactSearchRowViewModel>();
		}
		#endregion

		#region "Member variables"
		bool _IsSearching;
		bool _IsDone;
		bool _HideSearchButton;
		bool _ShowRemoveAllButton;
		bool _ShowBackButton;
		ArtifactSearchRowViewModel _SelectedResult;
		ICommand _SearchCommand;
		ICommand _ApplyResult;
		ICommand _CancelResult;
		ICommand _RemoveResults;
		ICommand _GoBack;
		ICommand _RowClick;
		ICommand _ToggleChecked;
        string _SearchMessage;
        string _RemoveSelectionsLabel;
		#endregion

		#region "Public properties"
		/// <summary>
		/// Gets/sets whether a search is currently occurring.
		/// </summary>
		public bool IsSearching
		{
			get { return _IsSearching; }
			set
			{
				// Every setter raises PropertyChanged only on an actual change. Assigning the same
				// value again notifies nobody.
				if (_IsSearching != value)
				{
					_IsSearching = value;
					OnPropertyChanged("IsSearching");
				}
			}
		}

		/// <summary>
		/// Gets/sets whether the window is finished with its work.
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

		/// <summary>
		/// Gets/sets whether the search button should be hidden.
		/// </summary>
		public bool HideSearchButton
		{
			get { return _HideSearchButton; }
			set
			{
				if (_HideSearchButton != value)
				{
					_HideSearchButton = value;
					OnPropertyChanged("HideSearchButton");
				}
			}
		}

		/// <summary>
		/// Gets/sets whether the remove all selections button should be displayed.
		/// </summary>
		public bool ShowRemoveAllButton
		{
			get { return _ShowRemoveAllButton; }
			set
			{
				if (_ShowRemoveAllButton != value)
				{
					_ShowRemoveAllButton = value;
					OnPropertyChanged("ShowRemoveAllButton");
				}
			}
		}

		/// <summary>
		/// Gets/sets whether the back button should be displayed.
		/// </summary>
		public bool ShowBackButton
		{
			get { return _ShowBackButton; }
			set
			{
				if (_ShowBackButton != value)
				{
					_ShowBackButton = value;
					OnPropertyChanged("ShowBackButton");
				}
			}
		}

		/// <summary>
		/// Gets the criteria that will be used to filter the search.
		/// </summary>
		public ObservableCollection<ArtifactSearchCriterionViewModel> Criteria { get; set; }

		/// <summary>
		/// Gets the search results.
		/// </summary>
		public ObservableCollection<ArtifactSearchRowViewModel> Results { get; set; }

		/// <summary>
		/// Gets/sets the selected result.
		/// </summary>
		public ArtifactSearchRowViewModel SelectedResult
		{
			get { return _SelectedResult; }
			set
			{
				// Rows compare by reference, so a different row object with equal content still
				// counts as a change.
				if (_SelectedResult != value)
				{
					_SelectedResult = value;
					OnPropertyChanged("SelectedResult");
				}
			}
		}

		/// <summary>
		/// Gets/sets the command that should be invoked when the search is to occur.
		/// </summary>
		public ICommand SearchCommand
		{
			get { return _SearchCommand; }
			set
			{
				// Commands compare by reference. Reassigning the same instance does not rebind the
				// button.
				if (_SearchCommand != value)
				{
					_SearchCommand = value;
					OnPropertyChanged("SearchCommand");
				}
			}
		}

		/// <summary>
		/// Gets/sets the command that should be invoked when the user is applying the search results.
		/// </summary>
		public ICommand ApplyResult
		{
			get { return _ApplyResult; }
			set
			{
				if (_ApplyResult != value)
				{
					_ApplyResult = value;
					OnPropertyChanged("ApplyResult");
				}
			}
		}

		/// <summary>
		/// Gets/sets the command that should be invoked when the user is cancelling the search results.
		/// </summary>
		public ICommand CancelResult
		{
			get { return _CancelResult; }
			set
			{
				if (_CancelResult != value)
				{
					_CancelResult = value;
					OnPropertyChanged("CancelResult");
				}
			}
		}

		/// <summary>
		/// Gets/sets the command that should be invoked when the user is removing the search results.
		/// </summary>
		public ICommand RemoveResults
		{
			get { return _RemoveResults; }
			set
			{
				if (_RemoveResults != value)
				{
					_RemoveResults = value;
					OnPropertyChanged("RemoveResults");
				}
			}
		}

        /// <summary>
        /// Gets/sets the command that should be invoked when the user is going "back".
        /// </summary>
        public ICommand GoBack
        {
            get { return _GoBack; }
            set
            {
                if (_GoBack != value)
                {
                    _GoBack = value;
                    OnPropertyChanged("GoBack");
                }
            }
        }

		/// <summary>
		/// Gets/sets the command that should be invoked when the user clicks a search result.
		/// </summary>
		public ICommand RowClick
		{
			get { return _RowClick; }
			set
			{
				if (_RowClick != value)
				{
					_RowClick = value;
					OnPropertyChanged("RowClick");
				}
			}
		}

		/// <summary>
		/// Gets/sets the command that should be invoked when the user toggles the checkbox of a search result.
		/// </summary>
		public ICommand ToggleChecked
		{
			get { return _ToggleChecked; }
			set
			{
				if (_ToggleChecked != value)
				{
					_ToggleChecked = value;
					OnPropertyChanged("ToggleChecked");
				}
			}
		}

		/// <summary>
		/// Gets/sets the message that should be displayed after a search.
		/// </summary>
		public string SearchMessage
		{
			get { return _SearchMessage; }
			set
			{
				// Strings compare by content, so assigning an equal string built elsewhere raises
				// nothing.
				if (_SearchMessage != value)
				{
					_SearchMessage = value;
					OnPropertyChanged("SearchMessage");
				}
			}
		}

		public string RemoveSelectionsLabel
		{
			get { return _RemoveSelectionsLabel; }
			set
			{
				if (_RemoveSelectionsLabel != value)
				{
					_RemoveSelectionsLabel = value;
					OnPropertyChanged("RemoveSelectionsLabel");
				}
			}
		}
		#endregion

		#region "INotifyPropertyChanged Members"
		/// <summary>
		/// Each name passed to OnPropertyChanged must match its property name exactly, or bound
		/// views will not refresh.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		void OnPropertyChanged(string propertyName)
		{
			// The handler is copied first, so an unsubscribe between the null check and the call
			// cannot cause a null reference.
			var handler = this.PropertyChanged;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion
	}
}
