using System.ComponentModel;
using System.Windows;
using Solridex.Model.HeaderConfiguration;

namespace Solridex.InScribe.Windows.ArtifactSearch
{
	/// <summary>
	/// An abstract view model encapsulating a criterion to be used while filtering a search.
	/// </summary>
	public abstract class ArtifactSearchCriterionViewModel : INotifyPropertyChanged
	{
		#region "Constructors"
		/// <summary>
		/// The field is fixed at construction. Subclasses only add the typed value.
		/// </summary>
		public ArtifactSearchCriterionViewModel(Field field)
		{
			this.field = field;
		}
		#endregion

		#region "Member variables"
		readonly Field field;
		bool _IsValid;
		#endregion

		#region "Public methods"
		public Field GetField()
		{
			return field;
		}

		/// <summary>
		/// Each subclass wraps its current Value in a new data object on every call.
		/// </summary>
		public abstract IData GetData();
		#endregion

		#region "Public properties"
		/// <summary>
		/// Gets/sets whether this criterion is valid.
		/// </summary>
		public bool IsValid
		{
			// Starts false and nothing in this class sets it. The owner or a subclass decides
			// validity.
			get { return _IsValid; }
			set
			{
				if (_IsValid != value)
				{
					_IsValid = value;
					OnPropertyChanged("IsValid");
				}
			}
		}
		#endregion

		#region "INotifyPropertyChanged Members"
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Protected so subclasses can announce changes to their own Value.
		/// </summary>
		protected void OnPropertyChanged(string propertyName)
		{
			var handler = this.PropertyChanged;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion
	}
}
