/*
 * View model shared by the count windows. IsDone marks the window as finished, AlwaysShow is a
 * bindable flag, and TranscriptionCounts holds the counts shown. Each setter notifies listeners
 * only on a real change.
 */
using Solridex.InScribe.ViewModels;
using System.ComponentModel;

namespace Solridex.InScribe.Windows.MTCounts
{
	public class MTCountsViewModel : INotifyPropertyChanged, ICanBeDone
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

		private bool _AlwaysShow;

		public bool AlwaysShow
		{
			get { return _AlwaysShow; }
			set
			{
				if (_AlwaysShow != value)
				{
					_AlwaysShow = value;
					OnPropertyChanged("AlwaysShow");
				}
			}
		}

		private TranscriptionCountsViewModel _TranscriptionCounts;

		public TranscriptionCountsViewModel TranscriptionCounts
		{
			get { return _TranscriptionCounts; }
			set
			{
				if (_TranscriptionCounts != value)
				{
					_TranscriptionCounts = value;
					OnPropertyChanged("TranscriptionCounts");
				}
			}
		}		
		public event PropertyChangedEventHandler PropertyChanged;
		private void OnPropertyChanged(string propertyName)
		{
			// The handler list is read once into a local so that an unsubscribe between the test
			// and the call cannot leave a null delegate.
			var temp = PropertyChanged;

			if (temp != null)
			{
				temp(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
