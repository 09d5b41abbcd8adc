namespace Solridex.InScribe.ValueConverters
{
	using System;
	using System.Windows.Data;

	/// <summary>Shows a date value of a search result column as the culture's short date, e.g.
	/// "3/7/2024" under en-US.</summary>
	public class DateTimeStringValueConverter : IValueConverter
	{
		/// <summary>Converts a value.</summary>
		/// <returns>The short date text of a DateTime or DateTimeOffset (its own calendar date,
		/// the offset ignored); any other value, null included, as it came.</returns>
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (value is DateTime)
				return ((DateTime)value).ToString("d", culture);
			if (value is DateTimeOffset)
				return ((DateTimeOffset)value).DateTime.ToString("d", culture);
			return value;
		}

		/// <summary>The result columns are read-only.</summary>
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
