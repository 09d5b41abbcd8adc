/*
 * Maps header, patient-visit and patient fields to bindings on the ShortcutKeys object of the main
 * window view model. Each handled enum value selects one property name, which is formatted into
 * the path ShortcutKeys.<name>, with the view model as explicit Source. Order and unknown fields,
 * and any unlisted property, yield null. The view model is captured once in the constructor and is
 * the source of every binding created, and the bindings are returned unattached, so the caller
 * decides which target property they feed.
 */
using System.Windows.Data;

using Solridex.Model.HeaderConfiguration;
using Solridex.Model.HeaderConfiguration.Fields;

namespace Solridex.InScribe.Windows.Main.FieldVisitors
{
    /// <summary>
    /// This visitor takes no state argument, unlike the control visitors; everything it needs comes
    /// from the view model given at construction.
    /// </summary>
    public class ShortcutKeyFieldVisitor : IFieldVisitor<BindingBase>
    {
        /// <summary>
        /// Source of every binding this visitor returns.
        /// </summary>
        private readonly MainWindowViewModel vm;

        public ShortcutKeyFieldVisitor(MainWindowViewModel vm)
        {
            this.vm = vm;
        }

        public BindingBase Visit(OrderField field)
        {
            return null;
        }

        public BindingBase Visit(UnknownField field)
        {
            return null;
        }

        public BindingBase Visit(HeaderField field)
        {
            var unused = this.vm.ShortcutKeys;
            string property;
            // Example: Location gives the property JumpToLocation, and the returned binding path
            // is ShortcutKeys.JumpToLocation.
            switch (field.Property)
            {
                case HeaderFieldProperty.Author:
                    property = "JumpToAuthor";
                    break;
                case HeaderFieldProperty.DocumentType:
                    property = "JumpToDocumentType";
                    break;
                case HeaderFieldProperty.Location:
                    property = "JumpToLocation";
                    break;
                case HeaderFieldProperty.PatientLetter:
                    property = "JumpToPatientLetter";
                    break;
                default:
                    return null;
            }

            // Setting Source makes the binding independent of the target element's DataContext.
            // The path is resolved when the binding is attached to a target, so ShortcutKeys is
            // read from the view model at that point.
            return new Binding(string.Format("ShortcutKeys.{0}", property)) {Source = this.vm};
        }

        public BindingBase Visit(PatientVisitField field)
        {
            var unused = this.vm.ShortcutKeys;
            string property;
            // AppointmentDate maps to the same property name as PatientField.AppointmentDate
            // below, so both fields bind to one shortcut entry.
            switch (field.Property)
            {
                case PatientVisitFieldProperty.AppointmentDate:
                    property = "JumpToAppointmentDate";
                    break;
                case PatientVisitFieldProperty.OrderNumber:
                    property = "JumpToOrderNumber";
                    break;
                case PatientVisitFieldProperty.UserField1:
                    property = "JumpToUserField1";
                    break;
                case PatientVisitFieldProperty.UserField2:
                    property = "JumpToUserField2";
                    break;
                case PatientVisitFieldProperty.UserField3:
                    property = "JumpToUserField3";
                    break;
                case PatientVisitFieldProperty.UserField4:
                    property = "JumpToUserField4";
                    break;
                case PatientVisitFieldProperty.UserField5:
                    property = "JumpToUserField5";
                    break;
                // PatientAge returns null, the same as any unlisted property, so the computed age
                // field has no shortcut binding.
                case PatientVisitFieldProperty.PatientAge:
                    return null;
                default:
                    return null;
            }

            return new Binding(string.Format("ShortcutKeys.{0}", property)) {Source = this.vm};
        }

        public BindingBase Visit(PatientField field)
        {
            var unused = this.vm.ShortcutKeys;
            string property;
            // Property names here do not always match the enum names: Birthdate becomes
            // JumpToBirthDate, FullName becomes JumpToPatientName and Id becomes JumpToPatientID.
            // A renamed view-model property must therefore be matched by hand in these strings,
            // because a path that does not match only fails when the binding is resolved.
            switch (field.Property)
            {
                case PatientFieldProperty.AppointmentDate:
                    property = "JumpToAppointmentDate";
                    break;
                case PatientFieldProperty.Birthdate:
                    property = "JumpToBirthDate";
                    break;
                case PatientFieldProperty.FullName:
                    property = "JumpToPatientName";
                    break;
                case PatientFieldProperty.Gender:
                    property = "JumpToGender";
                    break;
                case PatientFieldProperty.Id:
                    property = "JumpToPatientID";
                    break;
                default:
                    return null;
            }

            return new Binding(string.Format("ShortcutKeys.{0}", property)) {Source = this.vm};
        }
    }
}
