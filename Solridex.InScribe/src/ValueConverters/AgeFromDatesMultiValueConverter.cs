namespace Solridex.InScribe.ValueConverters
{
	using System;
	using System.Windows.Data;

	/// <summary>Gives a patient's age in whole years from the birth date (first value) at the
	/// appointment date (second value), or at today when there is no appointment date.</summary>
	public class AgeFromDatesMultiValueConverter : IMultiValueConverter
	{
		/// <summary>Converts source values to a value for the binding target.</summary>
		/// <returns>The age as text, e.g. "42"; null without a birth date or when the birth date
		/// is after the date the age is taken at.</returns>
		public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (values == null || values.Length < 2)
				return null;

			// Unresolved bindings arrive as DependencyProperty.UnsetValue and count as missing.
			var birthDate = values[0] as DateTime?;
			if (birthDate == null)
				return null;

			var atDate = (values[1] as DateTime?) ?? DateTime.Today;
			var age = atDate.Year - birthDate.Value.Year;
			// The birthday not yet reached in the year of the date takes one year off.
			if (atDate.Date < birthDate.Value.Date.AddYears(age))
				age--;

			return age < 0 ? null : age.ToString(culture);
		}

		/// <summary>The age is derived only; it is never edited.</summary>
		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
