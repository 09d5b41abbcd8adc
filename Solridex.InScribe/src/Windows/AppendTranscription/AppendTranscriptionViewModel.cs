/*
 * Carries the transcription number entered in the append dialog and a done flag. The dialog sets
 * IsDone when it finishes; a null TranscriptionID at that point means no transcription was chosen.
 */
using System;
using System.ComponentModel;

namespace Solridex.InScribe.Windows.AppendTranscription
{
	public class AppendTranscriptionViewModel : INotifyPropertyChanged, ICanBeDone
	{
		private Nullable<int> _TranscriptionID;
		public Nullable<int> TranscriptionID
		{
			get { return _TranscriptionID; }
			set
			{
				// Nullable comparison treats null and null as equal and null and any number as
				// unequal, so clearing an already empty ID raises no event.
				if (_TranscriptionID != value)
				{
					_TranscriptionID = value;
					OnPropertyChanged("TranscriptionID");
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
					OnPropertyChanged("IsDone");
				}
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		private void OnPropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null)
				handler(this, new PropertyChangedEventArgs(propertyName));
		}

	}
}
