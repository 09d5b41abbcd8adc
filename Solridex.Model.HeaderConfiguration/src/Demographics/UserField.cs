/*
 * Represents one of five numbered user-defined demographic fields under the obsolete
 * IDemographicField contract. The constructor maps an index onto one of five fixed static URIs, so
 * every UserField with the same index shares that Id. It then copies in the label, the required
 * flag and the choices.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Solridex.Model.HeaderConfiguration.Demographics
{
	[Obsolete("This functionality has been replaced by DemographicControl.")]
	public class UserField : IDemographicField
	{
		/// <summary>
		/// These are the fixed identifiers for indexes 1 to 5, and the constructor's switch picks
		/// one by index.
		/// </summary>
		public static readonly Uri UserField1Id = new Uri("http://solridex.com/Model/HeaderConfiguration/Demographics/UserField/1");
		public static readonly Uri UserField2Id = new Uri("http://solridex.com/Model/HeaderConfiguration/Demographics/UserField/2");
		public static readonly Uri UserField3Id = new Uri("http://solridex.com/Model/HeaderConfiguration/Demographics/UserField/3");
		public static readonly Uri UserField4Id = new Uri("http://solridex.com/Model/HeaderConfiguration/Demographics/UserField/4");
		public static readonly Uri UserField5Id = new Uri("http://solridex.com/Model/HeaderConfiguration/Demographics/UserField/5");

		public UserField() { }
		/// <summary>
		/// An index outside 1..5, such as 0 or 6, throws InvalidOperationException before any
		/// property is set. The choices are copied into a new List, so later changes to the
		/// caller's sequence are not seen. A null choices argument makes ToList throw.
		/// </summary>
		public UserField(int index, string label, bool isRequired, System.Collections.Generic.IEnumerable<string> choices)
		{
			switch(index)
			{
			case 1:
				Id = UserField1Id;
				break;
			case 2:
				Id = UserField2Id;
				break;
			case 3:
				Id = UserField3Id;
				break;
			case 4:
				Id = UserField4Id;
				break;
			case 5:
				Id = UserField5Id;
				break;
			default:
				throw new InvalidOperationException("Invalid User Field Index: " + index.ToString());
			}
			Index = index;
			Label = label;
			IsRequired = isRequired;
			Choices = choices.ToList();
		}

		public Uri Id { get; set; }
		public int? Index { get; set; }
		public string Label { get; set; }
		public bool? IsRequired { get; set; }
		public List<string> Choices { get; set; }
	}
}
