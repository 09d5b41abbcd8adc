/*
 * Older contract for a demographic field that a URI identifies, with a nullable required flag.
 */
using System;

namespace Solridex.Model.HeaderConfiguration.Demographics
{
	[Obsolete("This functionality has been replaced by DemographicControl.")]
	public interface IDemographicField
	{
		System.Uri Id { get; set; }
		string Label { get; set; }
		bool? IsRequired { get; set; }
	}
}
