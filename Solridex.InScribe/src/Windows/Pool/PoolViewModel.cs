namespace Solridex.InScribe.Windows.Pool {

	using System;
	using System.Collections.ObjectModel;
	using System.ComponentModel;
	using System.Linq;
	using System.Windows.Input;
	using ViewModels;

	/// <summary>
	/// Provides all of the data for the Pool view
	/// </summary>
	public class PoolViewModel: INotifyPropertyChanged, ICanBeDone {

		#region Fields

		#region PoolItems
		private ObservableCollection<PoolItemViewModel> _PoolItems;
		#endregion PoolItems

		#region IsDone
		private bool _IsDone;
		#endregion IsDone

		#region IsUpdating
		private Boolean? _IsUpdating;
		#endregion IsUpdating

		#region StatusMessage
		private String _StatusMessage;
		#endregion StatusMessage

		#region ItemsInPool
		private int? _ItemsInPool;
		#endregion ItemsInPool

		#region LastUpdate
		private DateTimeOffset? _LastUpdate;
		#endregion LastUpdate

		#region RefreshPoolCommand
		private ICommand _RefreshPoolCommand;
		#endregion RefreshPoolCommand

		#region PrintPoolCommand
		private ICommand _PrintPoolCommand;
		#endregion PrintPoolCommand

		#endregion Fields

		#region Events

		/// <summary>Occurs when a property value changes.</summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>Called when a property value changes.</summary>
		/// <param name="propertyName">The name of the property that changed.</param>
		void OnPropertyChanged(string propertyName) {
			// The handler is copied to a local, so one removed between the check and the call
			// cannot leave a null delegate.
			var propertyChanged = PropertyChanged;
			if (propertyChanged != null) {
				propertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
			}

			// Replacing the collection refreshes LastUpdate and ItemsInPool. Adds and removes
			// inside the same collection raise no PoolItems change and refresh neither. Those
			// setters raise their own notifications and re-enter this method without reaching this
			// branch.
			if (propertyName == "PoolItems") {
				// bind the count of items in the pool
				this.LastUpdate = DateTimeOffset.Now;
				if (this.PoolItems == null) {
					// A null collection counts as an empty pool.
					this.ItemsInPool = 0;
				}
				else {
					this.ItemsInPool = this.PoolItems.Count();
				} // end else
				// The window's total follows the new collection.
				this.OnPropertyChanged("TotalLength");
			}

		}

		#endregion

		#region Public Properties

		#region PoolItems
		public ObservableCollection<PoolItemViewModel> PoolItems {
			get {
				return _PoolItems;
			}
			set {
				// This is a reference comparison. Assigning the same collection again raises
				// nothing and leaves LastUpdate and ItemsInPool as they were.
				if (_PoolItems != value) {
					_PoolItems = value;
					OnPropertyChanged("PoolItems");
				}
			}
		}
		#endregion PoolItems

		#region IsDone
		public bool IsDone {
			get {
				return _IsDone;
			}
			set {
				if (_IsDone != value) {
					_IsDone = value;
					OnPropertyChanged("IsDone");
				}
			}
		}
		#endregion IsDone

		#region IsUpdating
		public Boolean? IsUpdating {
			get {
				return _IsUpdating;
			}
			set {
				if (_IsUpdating != value) {
					_IsUpdating = value;
					OnPropertyChanged("IsUpdating");
				}
			}
		}
		#endregion IsUpdating

		#region StatusMessage
		public String StatusMessage {
			get {
				return _StatusMessage;
			}
			set {
				if (_StatusMessage != value) {
					_StatusMessage = value;
					OnPropertyChanged("StatusMessage");
				}
			}
		}
		#endregion StatusMessage

		#region ItemsInPool
		public int? ItemsInPool {
			get {
				return _ItemsInPool;
			}
			set {
				if (_ItemsInPool != value) {
					_ItemsInPool = value;
					OnPropertyChanged("ItemsInPool");
				}
			}
		}
		#endregion ItemsInPool

		#region TotalLength
		/// <summary>
		/// Computed on every read; it is announced only when PoolItems is replaced. Items with no
		/// Length are skipped, and a null or empty pool gives zero. For example, 1:30, null and
		/// 2:00 add up to 3:30.
		/// </summary>
		public TimeSpan TotalLength {
			get {
				var total = new TimeSpan();
				if (this._PoolItems == null) {
					return total;
				}
				foreach (PoolItemViewModel poolItem in this._PoolItems) {
					if (poolItem.Length != null) {
						total += poolItem.Length.Value;
					}
				}

				return total;
			}
		}
		#endregion

		#region LastUpdate
		public DateTimeOffset? LastUpdate {
			get {
				return _LastUpdate;
			}
			set {
				if (_LastUpdate != value) {
					_LastUpdate = value;
					OnPropertyChanged("LastUpdate");
				}
			}
		}
		#endregion LastUpdate

		#region RefreshPoolCommand
		public ICommand RefreshPoolCommand {
			get {
				return _RefreshPoolCommand;
			}
			set {
				if (_RefreshPoolCommand != value) {
					_RefreshPoolCommand = value;
					OnPropertyChanged("RefreshPoolCommand");
				}
			}
		}
		#endregion RefreshPoolCommand

		#region PrintPoolCommand
		public ICommand PrintPoolCommand {
			get {
				return _PrintPoolCommand;
			}
			set {
				if (_PrintPoolCommand != value) {
					_PrintPoolCommand = value;
					OnPropertyChanged("PrintPoolCommand");
				}
			}
		}
		#endregion PrintPoolCommand

		#endregion Public Properties

	}
}
