using System;
using System.Windows;
using System.Windows.Data;

namespace Solridex.WpfPatterns
{
    /// <summary>
    /// Provides methods to extract a <see cref="Binding"/>'s value within the current <see cref="DataContext"/>.
    /// </summary>
    public static class BindingExtensions
    {
        /// <summary>
        /// Gets the <see cref="Binding"/>'s value within the current <see cref="DataContext"/>.
        /// </summary>
        /// <param name="binding">A binding to use to evaluate a value.</param>
        /// <returns>The value that the binding evaluates to.</returns>
        /// <throws>InvalidOperationException</throws>
        public static T GetValue<T>(this BindingBase binding) where T : class
        {
            // bind to a temporary object
            Placeholder<T> placeholder = new Placeholder<T>();
            // apply binding to temporary object
            var _ = BindingOperations.SetBinding(placeholder, Placeholder<T>.ValueProperty, binding);

            // The binding is evaluated synchronously when set, so the value is already on the
            // placeholder here; a binding that cannot resolve yields the property default, null.
            try
            {
                //retrieve the bound value
                return placeholder.GetValue(Placeholder<T>.ValueProperty) as T;
            }
            finally
            {
                // detach the temporary target
                BindingOperations.ClearBinding(placeholder, Placeholder<T>.ValueProperty);
            }
        }

        /// <summary>
        /// Exists only as a throwaway binding target, since a binding needs a DependencyObject and
        /// a dependency property to write into.
        /// </summary>
        private class Placeholder<T> : DependencyObject
        {
            /// <summary>
            /// Registered per closed generic type, so each T gets its own "Value" property with a
            /// null default.
            /// </summary>
            public static readonly DependencyProperty ValueProperty =
                DependencyProperty.RegisterAttached("Value", typeof(T), typeof(Placeholder<T>),
                    new UIPropertyMetadata(null));
        }
    }
}
