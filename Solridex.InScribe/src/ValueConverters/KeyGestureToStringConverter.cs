namespace Solridex.InScribe.ValueConverters
{
	using System;
	using System.Windows.Data;
	using System.Windows.Input;

	/// <summary>Converts a KeyGesture to the text shown for it, e.g. "Ctrl+Shift+A". Used by the
	/// shortcut key list and its printed report.</summary>
	public class KeyGestureToStringConverter : IValueConverter
	{
		/// <summary>Converts a value.</summary>
		/// <returns>The gesture's display text; null for anything that is not a gesture, so a
		/// shortcut without a key shows nothing.</returns>
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			KeyGesture keyGesture = value as KeyGesture;
			if (keyGesture == null)
				return null;

			return keyGesture.GetDisplayStringForCulture(culture);
		}

		/// <summary>The list only shows gestures; it never reads one back.</summary>
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
