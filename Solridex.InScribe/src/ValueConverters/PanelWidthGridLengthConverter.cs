namespace Solridex.InScribe.ValueConverters
{
	using System;
	using System.Windows;
	using System.Windows.Data;

	/// <summary>
	/// Converts a stored panel width (WindowConfigurationViewModel) to a column width and back:
	/// null is the panel's default share, -1 the panel that takes the room left over (as the main
	/// window's panel maximizing sets it), any other value a width in pixels.
	/// </summary>
	public class PanelWidthGridLengthConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			double? width = value as double?;
			if (width == null)
			{
				return new GridLength(1, GridUnitType.Star);
			}

			if (width.Value < 0)
			{
				// The maximized panel: a large share next to the others' default share of 1.
				return new GridLength(100, GridUnitType.Star);
			}

			return new GridLength(width.Value);
		}

		/// <summary>
		/// A width the user dragged is kept in pixels; a share of the room stays what it was.
		/// </summary>
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			GridLength gridLength = (GridLength)value;
			if (gridLength.IsAbsolute)
			{
				return gridLength.Value;
			}

			return Binding.DoNothing;
		}
	}
}
