namespace Solridex.InScribe.ValueConverters
{
	using System;
	using System.Windows.Data;

	/// <summary>Shows a moment of a search result column as the culture's short date and time in
	/// local time, e.g. "3/7/2024 2:30 PM" under en-US.</summary>
	public class DateTimeOffsetStringValueConverter : IValueConverter
	{
		/// <summary>Converts a value.</summary>
		/// <returns>The short date and time of a DateTimeOffset, turned to local time, or of a
		/// DateTime as it stands; any other value, null included, as it came.</returns>
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (value is DateTimeOffset)
				return ((DateTimeOffset)value).ToLocalTime().DateTime.ToString("g", culture);
			if (value is DateTime)
				return ((DateTime)value).ToString("g", culture);
			return value;
		}

		/// <summary>The result columns are read-only.</summary>
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
