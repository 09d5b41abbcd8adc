/*
 * Supplies a date-valued search criterion. The nullable Value is edited through the inherited
 * change notification, and GetData wraps the current Value in a DateData, which stays null when no
 * date is set.
 */
using System;
using System.Windows;
using Solridex.Model.HeaderConfiguration;
using Solridex.Model.HeaderConfiguration.Fields;

namespace Solridex.InScribe.Windows.ArtifactSearch
{
	public class ArtifactSearchDateCriterionViewModel : ArtifactSearchCriterionViewModel
	{
		#region "Constructors"
		public ArtifactSearchDateCriterionViewModel(Field field) : base(field)
		{
		}
		#endregion

		#region "Member variables"
		DateTime? _Value;
		#endregion

		#region "Public methods"
		public override IData GetData()
		{
			return new DateData
			{
				Data = this.Value
			};
		}
		#endregion

		#region "Public properties"
		/// <summary>
		/// Gets/sets the value the criterion is filtering.
		/// </summary>
		public DateTime? Value
		{
			get { return _Value; }
			set
			{
				// Nullable comparison treats null as equal to null, so clearing an already empty
				// value raises no Value notification.
				if (_Value != value)
				{
					_Value = value;
					OnPropertyChanged("Value");
				}
			}
		}
		#endregion
	}
}
