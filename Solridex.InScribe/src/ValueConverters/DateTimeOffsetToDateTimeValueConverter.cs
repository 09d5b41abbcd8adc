namespace Solridex.InScribe.ValueConverters
{
	using System;
	using System.Windows.Data;

	/// <summary>Converts a DateTimeOffset value to a DateTime value. Used for serialization purposes.</summary>
	public class DateTimeOffsetToDateTimeValueConverter : IValueConverter
	{
		/// <summary>Converts a value. </summary>
		/// <param name="value">The value produced by the binding source.</param>
		/// <param name="targetType">The type of the binding target property.</param>
		/// <param name="parameter">The converter parameter to use.</param>
		/// <param name="culture">The culture to use in the converter.</param>
		/// <returns>A converted value. If the method returns null, the valid null value is used.</returns>
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			DateTimeOffset input;

			// Any other type, including null, yields null.
			if (value is DateTimeOffset)
				input = (DateTimeOffset)value;
			else if (value is DateTimeOffset?)
			{
				DateTimeOffset? valueNullable = (DateTimeOffset?)value;
				if (valueNullable.HasValue)
					input = valueNullable.Value;
				else
					return null;
			}
			else
				return null;

			// DateTime keeps the clock reading, drops the offset and has Kind Unspecified. For
			// example, 10:00 at +02:00 becomes 10:00.
			return input.DateTime;
		}

		/// <summary>Converts a value.</summary>
		/// <param name="value">The value that is produced by the binding target.</param>
		/// <param name="targetType">The type to convert to.</param>
		/// <param name="parameter">The converter parameter to use.</param>
		/// <param name="culture">The culture to use in the converter.</param>
		/// <returns>A converted value. If the method returns null, the valid null value is used.</returns>
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			DateTime input;

			if (value is DateTime)
				input = (DateTime)value;
			else if (value is DateTime?)
			{
				DateTime? valueNullable = (DateTime?)value;
				if (valueNullable.HasValue)
					input = valueNullable.Value;
				else
					return null;
			}
			else
				return null;

			// The reading is paired with the machine's current offset, not the one it came from,
			// so 10:00 from +02:00 returns as 10:00 at the local offset. Forcing Unspecified
			// avoids the constructor's exception when a Utc or Local kind disagrees with that
			// offset.
			return new DateTimeOffset(DateTime.SpecifyKind(input, DateTimeKind.Unspecified), DateTimeOffset.Now.Offset);
		}
	}
}
