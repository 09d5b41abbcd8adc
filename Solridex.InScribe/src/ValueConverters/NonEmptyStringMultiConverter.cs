namespace Solridex.InScribe.ValueConverters
{
	using System;
	using System.Windows.Data;

	/// <summary>Picks the first bound string that is not empty, so a blank configured label falls
	/// back to the next source (the localized default).</summary>
	public class NonEmptyStringMultiConverter : IMultiValueConverter
	{
		/// <summary>Converts source values to a value for the binding target.</summary>
		/// <returns>The first value that is a non-empty string, in binding order; null when there
		/// is none.</returns>
		public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (values == null)
				return null;

			foreach (var value in values)
			{
				// Unresolved bindings arrive as DependencyProperty.UnsetValue, which is no string
				// and is passed over.
				var text = value as string;
				if (!string.IsNullOrEmpty(text))
					return text;
			}

			return null;
		}

		/// <summary>Labels are read-only.</summary>
		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
