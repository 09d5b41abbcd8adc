/*
 * Holds the bindable state of a spellcheck dialog: the word being checked, its replacement, the
 * suggestion list and nullable flags for which actions are available. Each setter stores its value
 * and raises PropertyChanged only when the value actually differs, and OnPropertyChanged also
 * derives dependent state, keeping HasSuggestions in step with Suggestions and copying a chosen
 * suggestion into ReplacementText.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Solridex.InScribe.Windows.Spellcheck
{
	public class SpellcheckViewModel : INotifyPropertyChanged
	{
		#region Private Members
		private bool _IsDone;
		private bool _IsSuccess;
		private string _ErrorText;

		private string _CurrentText;
		private string _ReplacementText;

		private ObservableCollection<string> _Suggestions;
		/// <summary>
		/// Null until Suggestions is first assigned a different value; assigning null at the start
		/// is no change, so this stays null rather than becoming false.
		/// </summary>
		private bool? _HasSuggestions;

		private string _SelectedSuggestion;

		/// <summary>
		/// These flags, like IsProcessing, start as null and are only changed by callers; nothing
		/// in this class sets them.
		/// </summary>
		private bool? _CanIgnore;
		private bool? _CanIgnoreAll;
		private bool? _CanChange;
		private bool? _CanChangeAll;
		private bool? _CanDelete;
		private bool? _CanAdd;
		private bool? _CanSuggest;
		private bool? _CanUndo;
		private bool? _IsProcessing;
		#endregion

		#region Public Properties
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

		public bool IsSuccess
		{
			get { return _IsSuccess; }
			set
			{
				if (_IsSuccess != value)
				{
					_IsSuccess = value;
					OnPropertyChanged("IsSuccess");
				}
			}
		}

		public string ErrorText
		{
			get { return _ErrorText; }
			set
			{
				if (_ErrorText != value)
				{
					_ErrorText = value;
					OnPropertyChanged("ErrorText");
				}
			}
		}

		public string CurrentText
		{
			get { return _CurrentText; }
			set
			{
				if (_CurrentText != value)
				{
					_CurrentText = value;
					OnPropertyChanged("CurrentText");
				}
			}
		}

		public string ReplacementText
		{
			get { return _ReplacementText; }
			set
			{
				if (_ReplacementText != value)
				{
					_ReplacementText = value;
					OnPropertyChanged("ReplacementText");
				}
			}
		}

		/// <summary>
		/// Only replacing the collection raises Suggestions and so recomputes HasSuggestions;
		/// adding or removing items in the same collection does neither, and an empty collection
		/// still counts as having suggestions.
		/// </summary>
		public ObservableCollection<string> Suggestions
		{
			get { return _Suggestions; }
			set
			{
				if (_Suggestions != value)
				{
					_Suggestions = value;
					OnPropertyChanged("Suggestions");
				}
			}
		}

		public bool? HasSuggestions
		{
			get { return _HasSuggestions; }
			set
			{
				if (_HasSuggestions != value)
				{
					_HasSuggestions = value;
					OnPropertyChanged("HasSuggestions");
				}
			}
		}

		public string SelectedSuggestion
		{
			get { return _SelectedSuggestion; }
			set
			{
				if (_SelectedSuggestion != value)
				{
					_SelectedSuggestion = value;
					OnPropertyChanged("SelectedSuggestion");
				}
			}
		}

		public bool? CanIgnore
		{
			get { return _CanIgnore; }
			set
			{
				if (_CanIgnore != value)
				{
					_CanIgnore = value;
					OnPropertyChanged("CanIgnore");
				}
			}
		}

		public bool? CanIgnoreAll
		{
			get { return _CanIgnoreAll; }
			set
			{
				if (_CanIgnoreAll != value)
				{
					_CanIgnoreAll = value;
					OnPropertyChanged("CanIgnoreAll");
				}
			}
		}

		public bool? CanChange
		{
			get { return _CanChange; }
			set
			{
				if (_CanChange != value)
				{
					_CanChange = value;
					OnPropertyChanged("CanChange");
				}
			}
		}

		public bool? CanChangeAll
		{
			get { return _CanChangeAll; }
			set
			{
				if (_CanChangeAll != value)
				{
					_CanChangeAll = value;
					OnPropertyChanged("CanChangeAll");
				}
			}
		}

		public bool? CanDelete
		{
			get { return _CanDelete; }
			set
			{
				if (_CanDelete != value)
				{
					_CanDelete = value;
					OnPropertyChanged("CanDelete");
				}
			}
		}

		public bool? CanAdd
		{
			get { return _CanAdd; }
			set
			{
				if (_CanAdd != value)
				{
					_CanAdd = value;
					OnPropertyChanged("CanAdd");
				}
			}
		}

		public bool? CanSuggest
		{
			get { return _CanSuggest; }
			set
			{
				if (_CanSuggest != value)
				{
					_CanSuggest = value;
					OnPropertyChanged("CanSuggest");
				}
			}
		}

		public bool? CanUndo
		{
			get { return _CanUndo; }
			set
			{
				if (_CanUndo != value)
				{
					_CanUndo = value;
					OnPropertyChanged("CanUndo");
				}
			}
		}

		public bool? IsProcessing
		{
			get { return _IsProcessing; }
			set
			{
				if (_IsProcessing != value)
				{
					_IsProcessing = value;
					OnPropertyChanged("IsProcessing");
				}
			}
		}
		#endregion

		#region INotifyPropertyChanged Members
		public event PropertyChangedEventHandler PropertyChanged;

		private void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}

			// The event is raised before the dependent property is updated, so a handler of
			// Suggestions or SelectedSuggestion still sees the old HasSuggestions or
			// ReplacementText.
			switch (propertyName)
			{
				case "Suggestions":
					if(Suggestions == null)
					{
						// Setting HasSuggestions re-enters OnPropertyChanged, but its name matches
						// no case, so the recursion ends there.
						HasSuggestions = false;
					}
					else
					{
						HasSuggestions = true;
					}
					break;
				case "SelectedSuggestion":
					// Example: selecting "their" copies it into ReplacementText; the user may then
					// edit ReplacementText, and re-selecting "their" does nothing because
					// SelectedSuggestion is unchanged. Clearing the selection to null keeps the
					// current replacement.
					if (SelectedSuggestion != null)
					{
						// Default the replacement text to the selection
						ReplacementText = SelectedSuggestion;
					}
					break;
			}
		}
		#endregion

	}
}
