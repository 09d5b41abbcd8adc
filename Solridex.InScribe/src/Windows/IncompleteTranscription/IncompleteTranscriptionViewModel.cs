/*
 * Holds the state behind the incomplete-transcription prompt: a done flag, the chosen action,
 * whether keeping the transcription is allowed, and a title. Each setter stores the value and
 * raises PropertyChanged only when it differs, so bound views refresh without redundant
 * notifications.
 */
using System.ComponentModel;

namespace Solridex.InScribe.Windows.IncompleteTranscription
{
	public class IncompleteTranscriptionViewModel : INotifyPropertyChanged, ICanBeDone
	{
		private bool _IsDone;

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
		/// Null until an action is assigned, so a reader can tell that no choice has been made yet.
		/// </summary>
		private IncompleteTranscriptionAction? _Result;

		public IncompleteTranscriptionAction? Result
		{
			get { return _Result; }
			set
			{
				if (_Result != value)
				{
					_Result = value;
					OnPropertyChanged("Result");
				}
			}
		}

		private bool ? _CanKeepTranscription;

		public bool? CanKeepTranscription
		{
			get { return _CanKeepTranscription; }
			set
			{
				if (_CanKeepTranscription != value)
				{
					_CanKeepTranscription = value;
					OnPropertyChanged("CanKeepTranscription");
				}
			}
		}

		private string _Title;

		public string Title
		{
			get { return _Title; }
			set
			{
				if (_Title != value)
				{
					_Title = value;
					OnPropertyChanged("Title");
				}
			}
		}
		public event PropertyChangedEventHandler PropertyChanged;
		private void OnPropertyChanged(string propertyName)
		{
			// Copying the delegate keeps the null check and the call on the same handler list even
			// if a subscriber detaches in between.
			var temp = PropertyChanged;

			if (temp != null)
			{
				temp(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
