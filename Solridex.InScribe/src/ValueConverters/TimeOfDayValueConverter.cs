namespace Solridex.InScribe.ValueConverters
{
	using System;
	using System.Windows.Data;

	/// <summary>
	/// Shows the time of day of a DateTime (a job's appointment time, whose date part is not read)
	/// in a time control, and turns the time entered back into a DateTime on the first day.
	/// </summary>
	public class TimeOfDayValueConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			DateTime? dateTime = value as DateTime?;
			return dateTime?.TimeOfDay;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			TimeSpan? timeOfDay = value as TimeSpan?;
			return timeOfDay.HasValue ? DateTime.MinValue.Add(timeOfDay.Value) : (DateTime?)null;
		}
	}
}
