using System.Windows;
using System.Windows.Controls;
using Solridex.Model.HeaderConfiguration;
using Solridex.Model.HeaderConfiguration.Fields;

namespace Solridex.InScribe.Windows.ArtifactSearch
{
	/// <summary>
	/// An text view model encapsulating a criterion to be used while filtering a search.
	/// </summary>
	public class ArtifactSearchTextCriterionViewModel : ArtifactSearchCriterionViewModel
	{
		#region "Constructors"
		public ArtifactSearchTextCriterionViewModel(Field field) : base(field)
		{
		}
		#endregion

		#region "Member variables"
		string _Value;
		#endregion

		#region "Public methods"
		public override IData GetData()
		{
			// A new TextData is made per call with Value as is. No trimming or null check happens
			// here, so an untouched criterion passes null.
			return new TextData
			{
				Data = this.Value
			};
		}
		#endregion

		#region "Public properties"
		/// <summary>
		/// Gets/sets the value the criterion is filtering.
		/// </summary>
		public string Value
		{
			get { return _Value; }
			set
			{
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
