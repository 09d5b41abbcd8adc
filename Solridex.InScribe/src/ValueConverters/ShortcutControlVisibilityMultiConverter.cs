namespace Solridex.InScribe.ValueConverters
{
	using System;
	using System.Linq;
	using System.Windows;
	using System.Windows.Data;

	/// <summary>Handles the visibility of menu item shortcuts.</summary>
	public class ShortcutControlVisibilityMultiConverter : IMultiValueConverter
	{
		/// <summary>Converts source values to a value for the binding target.</summary>
		/// <param name="values">The array of values that the source binding has produced.</param>
		/// <param name="targetType">The type of the binding target property.</param>
		/// <param name="parameter">The converter parameter to use.</param>
		/// <param name="culture">The culture to use in the converter.</param>
		/// <returns>
		///     A converted value.
		///     <para>If the method returns null, the valid null value is used.</para>
		///     <para>A return value of <see cref="DependencyProperty.UnsetValue"/> indicates that the converter did not produce a value, and that the binding will use the <see cref="BindingBase.FallbackValue"/> if it is available, or else will use the default value.</para>
		///     <para>A return value of <see cref="Binding.DoNothing"/> indicates that the binding does not transfer the value or use the <see cref="BindingBase.FallbackValue"/> or the default value.</para>
		/// </returns>
		public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Unless exactly five values arrive, the item stays visible, so a binding with a
			// missing or extra source never hides a shortcut.
			if (values == null || values.Length != 5)
				return Visibility.Visible;

			// Null or non-string values become an empty header, which matches only when no search
			// is active.
			string headerText = (values[0] as string) ?? string.Empty;
			// Without a KeyGesture the gesture text is empty, so the item can then match only
			// through its header.
			string gestureText = (values[1] as System.Windows.Input.KeyGesture) != null ? ((values[1] as System.Windows.Input.KeyGesture).DisplayString ?? string.Empty) : string.Empty;
			bool isChecked = (values[2] as bool?) ?? false;
			string searchString = values[3] as string;
			bool hideUnchecked = (values[4] as bool?) ?? false;

			// Nothing is checked or we show all menu items then we are good to show the control
			bool checkedConditionPassed = isChecked || !hideUnchecked;

			// Continue to evaluate the hide checked conditions if they passed...
			// ...we check if the search string is empty, if so then the quick filtering should pass, if not the quick filter search string becomes the deciding factor
			bool quickFilterConditionPassed;
			// A search made only of whitespace counts as no search and lets every item through.
			if (!string.IsNullOrWhiteSpace(searchString))
			{
				// The test is a case-insensitive substring match in the current culture, on the
				// header first and then the gesture text. For example, "sav" matches "Save As".
				if (headerText.IndexOf(searchString, StringComparison.CurrentCultureIgnoreCase) >= 0)
					quickFilterConditionPassed = true;
				else if (gestureText.IndexOf(searchString, StringComparison.CurrentCultureIgnoreCase) >= 0)
					quickFilterConditionPassed = true;
				else
					quickFilterConditionPassed = false;
			}
			else
				quickFilterConditionPassed = true;

			// Both rules must hold. Hiding unchecked items wins even when the search text matches.
			if (checkedConditionPassed && quickFilterConditionPassed)
				return Visibility.Visible;

			return Visibility.Collapsed;
		}

		/// <summary>Converts a binding target value to the source binding values.</summary>
		/// <param name="value">The value that the binding target produces.</param>
		/// <param name="targetTypes">The array of types to convert to.</param>
		/// <param name="parameter">The converter parameter to use.</param>
		/// <param name="culture">The culture to use in the converter.</param>
		/// <returns>An array of values that have been converted from the target value back to the source values.</returns>
		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
