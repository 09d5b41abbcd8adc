/*
 * Builds a date picker for header fields in a demographic panel, bound two-way to the dictation
 * date of the current job. Every other field type and header property yields null. The
 * DemographicControl passed as state only supplies the read-only flag, which decides whether the
 * picker is enabled.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

using Solridex.InScribe.Controls;
using Solridex.Model.HeaderConfiguration;
using Solridex.Model.HeaderConfiguration.Demographics;
using Solridex.Model.HeaderConfiguration.Fields;
using Solridex.WpfPatterns.AttachedProperties;

namespace Solridex.InScribe.Windows.Main.FieldVisitors
{
    public class MomentDataFieldVisitor : IFieldVisitor<Control, DemographicControl>
    {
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
            CustomDatePicker datePicker = new CustomDatePicker();

            // Only DateDictated is handled. For any other property the picker created above is
            // dropped and null is returned before any setup runs.
            switch (field.Property)
            {
                case HeaderFieldProperty.DateDictated:
                    // No Source is set, so the path resolves against the DataContext the picker
                    // inherits once placed in the panel. The PropertyChanged trigger writes each
                    // new selection straight back to the job.
                    Binding binding = new Binding("CurrentJob.DateDictated")
                    {
                        UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                        Mode = BindingMode.TwoWay
                    };

                    datePicker.SetBinding(DatePicker.SelectedDateProperty, binding);

                    break;
                default:
                    return null;
            }

            // A read-only panel disables the picker, since it is not made read-only the way the
            // text boxes are.
            datePicker.IsEnabled = !state.IsReadOnly;
            MoveFocusOnEnter.SetIsEnabled(datePicker, true);
            datePicker.Margin = new Thickness(1);
            return datePicker;
        }

        public Control Visit(PatientVisitField field, DemographicControl state)
        {
            return null;
        }

        public Control Visit(PatientField field, DemographicControl state)
        {
            return null;
        }
    }
}
