/*
 * Builds the input control for time-of-day fields in the demographic panel. Only the patient visit
 * appointment time gets a control: a TimeControl bound two-way to CurrentJob.AppointmentTime
 * through TimeOfDayValueConverter. Every other field kind, and every other patient visit property,
 * yields null.
 */
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;
using Solridex.InScribe.Controls;
using Solridex.InScribe.ValueConverters;
using Solridex.Model.HeaderConfiguration;
using Solridex.Model.HeaderConfiguration.Fields;
using Solridex.Model.HeaderConfiguration.Demographics;
using Solridex.WpfPatterns.AttachedProperties;

namespace Solridex.InScribe.Windows.Main.FieldVisitors
{
    /// <summary>
    /// Controller class for Time based controls.
    /// </summary>
    public class TimeDataFieldVisitor : IFieldVisitor<Control, DemographicControl>
    {
        #region "Public methods"
        public Control Visit(OrderField field, DemographicControl state)
        {
            return null;
        }

        public Control Visit(UnknownField field, DemographicControl state)
        {
            return null;
        }

        public Control Visit(HeaderField field, DemographicControl state)
        {
            return null;
        }

        /// <summary>
        /// Handle the patient visit time fields.
        /// </summary>
        /// <param name="field"></param>
        /// <param name="state"></param>
        /// <returns></returns>
        public Control Visit(PatientVisitField field, DemographicControl state)
        {
            // The control is a TimeControl despite the variable name. It is built before the switch
            // and dropped when the property is unsupported.
            var textBox = new TimeControl();

            var dataField = field.Property;
            switch (dataField)
            {
                case PatientVisitFieldProperty.AppointmentTime:
                {
                    // The binding path is relative, so it resolves against whatever DataContext
                    // the control inherits. UpdateSourceTrigger PropertyChanged pushes each edit
                    // to the source at once, instead of waiting for the binding's default trigger.
                    var binding = new Binding("CurrentJob.AppointmentTime")
                    {
                        UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                        Mode = BindingMode.TwoWay,
                        Converter = new TimeOfDayValueConverter()
                    };
                    textBox.SetBinding(TimeControl.ValueProperty, binding);
                    break;
                }
                default: return null;
            }
            // The read-only flag is copied once here, so a later change to state.IsReadOnly does
            // not update this control.
            textBox.IsEnabled = !state.IsReadOnly;
            // Turns on the MoveFocusOnEnter attached behavior for this control.
            MoveFocusOnEnter.SetIsEnabled(textBox, true);
            textBox.Margin = new System.Windows.Thickness(1);
            return textBox;
        }

        public Control Visit(PatientField field, DemographicControl state)
        {
            return null;
        }
        #endregion
    }
}
