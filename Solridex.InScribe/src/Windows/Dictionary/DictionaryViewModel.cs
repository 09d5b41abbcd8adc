using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;

using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.Dictionary
{
	/// <summary>
	/// The view model for the DictionaryWindow object.
	/// </summary>
	public class DictionaryViewModel:INotifyPropertyChanged,ICanBeDone
	{
		//The DictionaryWindow view model is based upon the ICanBeDone interface to indicate when the dialog is done and           
		//whether the user successfully completed the user or cancelled out of it.

		
		#region Fields

		private bool _IsDone;
		private bool _Result;
		
		/// <summary>
		/// These four lists hold both the built-in and the personal dictionaries, in their
		/// available and in-use sets. Each can be replaced as a whole, and the window is told when
		/// that happens.
		/// </summary>
		private ObservableCollection<DictionaryFileViewModel> _AvailableCompiledDictionaries;
		private ObservableCollection<DictionaryFileViewModel> _CurrentCompiledDictionaries;
		private ObservableCollection<DictionaryFileViewModel> _AvailableUserDictionaries;
		private ObservableCollection<DictionaryFileViewModel> _CurrentUserDictionaries;

		/// <summary>
		/// A selection may be null when nothing in the matching list is picked.
		/// </summary>
		private DictionaryFileViewModel _SelectedAvailableCompiledDictionary;
		private DictionaryFileViewModel _SelectedAvailableUserDictionary;
		private DictionaryFileViewModel _SelectedCurrentCompiledDictionary;
		private DictionaryFileViewModel _SelectedCurrentUserDictionary;

		/// <summary>
		/// The commands are settable so they can be assigned after construction. Replacing one
		/// raises the event, so bound buttons pick up the new command.
		/// </summary>
		private ICommand _AddCompliedDictionaryCommand;
		private ICommand _RemoveCompliedDictionaryCommand;
		private ICommand _AddUserDictionaryCommand;
		private ICommand _RemoveUserDictionaryCommand;
		private ICommand _ViewUserDictionaryCommand;

		private string _StatusMessage;

		#endregion


		#region Properties

		/// <summary>
		/// A boolean value indicating if the task has been completed or not.
		/// </summary>
		public bool IsDone
		{
			get
			{
				return _IsDone;
			}
			set
			{
				// The event fires only on an actual change. Setting IsDone to true a second time
				// is silent, so a listener waiting for completion hears about it once.
				if (_IsDone != value)
				{
					_IsDone=value;
					OnPropertyChanged("IsDone");
				}
			}
		}

		/// <summary>
		/// A boolean value indicating weather the task has been successfully completed or not. This value only
		/// has meaning when the IsDone property is true.
		/// </summary>
		public bool Result
		{
			get
			{
				return _Result;
			}
			set
			{
				// Each setter raises the event immediately, so a listener that reacts to IsDone
				// reads whatever Result holds at that moment. Set Result before IsDone when
				// finishing the dialog.
				if (_Result != value)
				{
					_Result=value;
					OnPropertyChanged("Result");
				}
			}
		}

		/// <summary>
		/// The available compiled dictionaries.
		/// </summary>
		public ObservableCollection<DictionaryFileViewModel> AvailableCompiledDictionaries
		{
			get
			{
				return _AvailableCompiledDictionaries;
			}
			set
			{
				// ObservableCollection does not overload !=, so this compares references.
				// Assigning the same instance raises nothing. Adding or removing items is reported
				// by the collection's own CollectionChanged event, not by this property.
				if (_AvailableCompiledDictionaries != value)
				{
					_AvailableCompiledDictionaries=value;
					OnPropertyChanged("AvailableCompiledDictionaries");
				}
			}
		}

		/// <summary>
		/// The compiled dictionaries currently in use.
		/// </summary>
		public ObservableCollection<DictionaryFileViewModel> CurrentCompiledDictionaries
		{
			get
			{
				return _CurrentCompiledDictionaries;
			}
			set
			{
				if (_CurrentCompiledDictionaries != value)
				{
					_CurrentCompiledDictionaries=value;
					OnPropertyChanged("CurrentCompiledDictionaries");
				}
			}
		}

		/// <summary>
		/// The available user dictionaries.
		/// </summary>
		public ObservableCollection<DictionaryFileViewModel> AvailableUserDictionaries
		{
			get
			{
				return _AvailableUserDictionaries;
			}
			set
			{
				if (_AvailableUserDictionaries != value)
				{
					_AvailableUserDictionaries=value;
					OnPropertyChanged("AvailableUserDictionaries");
				}
			}
		}

		/// <summary>
		/// The user dictionaries currently in use.
		/// </summary>
		public ObservableCollection<DictionaryFileViewModel> CurrentUserDictionaries
		{
			get
			{
				return _CurrentUserDictionaries;
			}
			set
			{
				if (_CurrentUserDictionaries != value)
				{
					_CurrentUserDictionaries=value;
					OnPropertyChanged("CurrentUserDictionaries");
				}
			}
		}

		/// <summary>
		/// The selected available compiled dictionary.
		/// </summary>
		public DictionaryFileViewModel SelectedAvailableCompiledDictionary
		{
			get
			{
				return _SelectedAvailableCompiledDictionary;
			}
			set
			{
				// Whether two entries count as equal here depends on how DictionaryFileViewModel
				// defines !=. Setting the selection to the value it already holds raises no event.
				if (_SelectedAvailableCompiledDictionary != value)
				{
					_SelectedAvailableCompiledDictionary=value;
					OnPropertyChanged("SelectedAvailableCompiledDictionary");
				}
			}
		}

		/// <summary>
		/// The selected available user dictionary.
		/// </summary>
		public DictionaryFileViewModel SelectedAvailableUserDictionary
		{
			get
			{
				return _SelectedAvailableUserDictionary;
			}
			set
			{
				if (_SelectedAvailableUserDictionary != value)
				{
					_SelectedAvailableUserDictionary=value;
					OnPropertyChanged("SelectedAvailableUserDictionary");
				}
			}
		}

		/// <summary>
		/// The selected compiled dictionary currently in use.
		/// </summary>
		public DictionaryFileViewModel SelectedCurrentCompiledDictionary
		{
			get
			{
				return _SelectedCurrentCompiledDictionary;
			}
			set
			{
				if (_SelectedCurrentCompiledDictionary != value)
				{
					_SelectedCurrentCompiledDictionary=value;
					OnPropertyChanged("SelectedCurrentCompiledDictionary");
				}
			}
		}

		/// <summary>
		/// The selected user dictionary currently in use.
		/// </summary>
		public DictionaryFileViewModel SelectedCurrentUserDictionary
		{
			get
			{
				return _SelectedCurrentUserDictionary;
			}
			set
			{
				if (_SelectedCurrentUserDictionary != value)
				{
					_SelectedCurrentUserDictionary=value;
					OnPropertyChanged("SelectedCurrentUserDictionary");
				}
			}
		}

		/// <summary>
		/// The command object used to add a compiled dictionary.
		/// </summary>
		public ICommand AddCompliedDictionaryCommand
		{
			get
			{
				return _AddCompliedDictionaryCommand;
			}
			set
			{
				if (_AddCompliedDictionaryCommand != value)
				{
					_AddCompliedDictionaryCommand=value;
					OnPropertyChanged("AddCompliedDictionaryCommand");
				}
			}
		}

		/// <summary>
		/// The command object used to remove a compiled dictionary.
		/// </summary>
		public ICommand RemoveCompliedDictionaryCommand
		{
			get
			{
				return _RemoveCompliedDictionaryCommand;
			}
			set
			{
				if (_RemoveCompliedDictionaryCommand != value)
				{
					_RemoveCompliedDictionaryCommand=value;
					OnPropertyChanged("RemoveCompliedDictionaryCommand");
				}
			}
		}

		/// <summary>
		/// The command object used to add a user dictionary.
		/// </summary>
		public ICommand AddUserDictionaryCommand
		{
			get
			{
				return _AddUserDictionaryCommand;
			}
			set
			{
				if (_AddUserDictionaryCommand != value)
				{
					_AddUserDictionaryCommand=value;
					OnPropertyChanged("AddUserDictionaryCommand");
				}
			}
		}

		/// <summary>
		/// The command object used to remove a user dictionary.
		/// </summary>
		public ICommand RemoveUserDictionaryCommand
		{
			get
			{
				return _RemoveUserDictionaryCommand;
			}
			set
			{
				if (_RemoveUserDictionaryCommand != value)
				{
					_RemoveUserDictionaryCommand=value;
					OnPropertyChanged("RemoveUserDictionaryCommand");
				}
			}
		}

		/// <summary>
		/// The command object that allows the user to view the user dictionary.
		/// </summary>
		public ICommand ViewUserDictionaryCommand
		{
			get
			{
				return _ViewUserDictionaryCommand;
			}
			set
			{
				if (_ViewUserDictionaryCommand != value)
				{
					_ViewUserDictionaryCommand=value;
					OnPropertyChanged("ViewUserDictionaryCommand");
				}
			}
		}

		/// <summary>
		/// A status message.
		/// </summary>
		public string StatusMessage
		{
			get
			{
				return _StatusMessage;
			}
			set
			{
				// String != compares by value, so a new string with the same text is silent. Going
				// from null to an empty string still counts as a change.
				if (_StatusMessage != value)
				{
					_StatusMessage=value;
					OnPropertyChanged("StatusMessage");
				}
			}
		}
		#endregion

		#region INotifyPropertyChanged interface implementation.
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// The name passed in must match the property name exactly, because bindings find the
		/// property by this string. A misspelled name updates nothing and raises no error.
		/// </summary>
		void OnPropertyChanged(string propertyName)
		{
			// When nothing has subscribed, the change is simply not reported.
			if(PropertyChanged != null)
				PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
		}
		#endregion //INotifyPropertyChanged interface implementation.
	}//Class DictionaryViewModel
}//Namespace Solridex.InScribe.Windows.Dictionary
