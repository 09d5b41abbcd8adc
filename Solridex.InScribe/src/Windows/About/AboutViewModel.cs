/*
 * Holds the values an About view binds to: three version strings, a transcription text, the
 * IsReadOnly, Result and IsDone flags, and two commands that are supplied from outside rather than
 * created here. Every setter compares the new value with the stored one and raises PropertyChanged
 * only when they differ, so bindings refresh once per real change. The event is raised with the
 * property's name as a literal string, so renaming a property also means editing that string, or
 * bound controls stop updating.
 */
using System.ComponentModel;
using System.Windows.Input;

namespace Solridex.InScribe.Windows.About
{
	public class AboutViewModel : INotifyPropertyChanged, ICanBeDone
	{
		private string _ApplicationVersion;
		public string ApplicationVersion
		{
			get { return _ApplicationVersion; }
			set
			{
				// String inequality compares text, so assigning equal text held in a different
				// instance raises no event.
				if (_ApplicationVersion != value)
				{
					_ApplicationVersion = value;
					OnPropertyChanged("ApplicationVersion");
				}
			}
		}

		private string _IEVersion;
		public string IEVersion
		{
			get { return _IEVersion; }
			set
			{
				if (_IEVersion != value)
				{
					_IEVersion = value;
					OnPropertyChanged("IEVersion");
				}
			}
		}

		private string _EditorVersion;
		public string EditorVersion
		{
			get { return _EditorVersion; }
			set
			{
				if (_EditorVersion != value)
				{
					_EditorVersion = value;
					OnPropertyChanged("EditorVersion");
				}
			}
		}

		private string _TranscriptionContent;
		public string TranscriptionContent
		{
			get { return _TranscriptionContent; }
			set
			{
				if (_TranscriptionContent != value)
				{
					_TranscriptionContent = value;
					OnPropertyChanged("TranscriptionContent");
				}
			}
		}

		private bool _IsReadOnly;
		public bool IsReadOnly
		{
			get { return _IsReadOnly; }
			set
			{
				if (_IsReadOnly != value)
				{
					_IsReadOnly = value;
					OnPropertyChanged("IsReadOnly");
				}
			}
		}

		private bool _Result;
		public bool Result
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

		private ICommand _CopyToClipboardCommand;
		public ICommand CopyToClipboardCommand
		{
			get { return _CopyToClipboardCommand; }
			set
			{
				// Inequality between interface-typed values compares references, so assigning the
				// same command object again raises nothing.
				if (_CopyToClipboardCommand != value)
				{
					_CopyToClipboardCommand = value;
					OnPropertyChanged("CopyToClipboardCommand");
				}
			}
		}

		private ICommand _SubmitDiagnosticsCommand;
		public ICommand SubmitDiagnosticsCommand
		{
			get { return _SubmitDiagnosticsCommand; }
			set
			{
				if (_SubmitDiagnosticsCommand != value)
				{
					_SubmitDiagnosticsCommand = value;
					OnPropertyChanged("SubmitDiagnosticsCommand");
				}
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		private void OnPropertyChanged(string propertyName)
		{
			// Copying the delegate first means a subscriber detaching between the null check and
			// the call cannot leave a null to invoke.
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null)
				handler(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
