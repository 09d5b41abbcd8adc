/*
 * Holds the bindable state of a support window: the support notes address, the session token sent
 * with it, a status message and a done flag. Every setter raises PropertyChanged only when the new
 * value differs.
 */
using System;
using System.ComponentModel;

namespace Solridex.InScribe.Windows.Support
{
	public class SupportViewModel : INotifyPropertyChanged, ICanBeDone
	{
		#region Private Members
		private bool _IsDone;
		private string _StatusMessage;
		private Uri _InScribeSupportNotesURL;
		private string _SessionToken;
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

		public string StatusMessage
		{
			get { return _StatusMessage; }
			set
			{
				if (_StatusMessage != value)
				{
					_StatusMessage = value;
					OnPropertyChanged("StatusMessage");
				}
			}
		}

		public Uri InScribeSupportNotesURL
		{
			get { return _InScribeSupportNotesURL; }
			set
			{
				// Uri equality ignores the fragment and user info, so an address differing only in
				// those parts raises no change.
				if (_InScribeSupportNotesURL != value)
				{
					_InScribeSupportNotesURL = value;
					OnPropertyChanged("InScribeSupportNotesURL");
				}
			}
		}

		public string SessionToken
		{
			get { return _SessionToken; }
			set
			{
				if (_SessionToken != value)
				{
					_SessionToken = value;
					OnPropertyChanged("SessionToken");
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
		}
		#endregion
	}
}
