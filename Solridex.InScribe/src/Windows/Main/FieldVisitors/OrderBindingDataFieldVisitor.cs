using System.Windows.Data;
using Solridex.Model.HeaderConfiguration;
using Solridex.Model.HeaderConfiguration.Fields;

namespace Solridex.InScribe.Windows.Main.FieldVisitors
{
    /// <summary>
    /// The binding that shows an order field's value in the orders panel and the orders grid,
    /// whose items are the current job's PatientOrders. Fields of other sources, and order fields
    /// with nothing to show, give null and are left out of the panel and the grid.
    /// </summary>
    public class OrderBindingDataFieldVisitor : IFieldVisitor<BindingBase>
    {
        #region "Public methods"

        public BindingBase Visit(OrderField field)
        {
            switch (field.Property)
            {
                case OrderFieldProperty.OrderNumber:
                    return new Binding(nameof(Subsystems.Job.PatientOrder.OrderNumber));
                case OrderFieldProperty.Description:
                    return new Binding(nameof(Subsystems.Job.PatientOrder.Description));
                case OrderFieldProperty.OrderStatus:
                    return new Binding(nameof(Subsystems.Job.PatientOrder.OrderStatusCode));
                case OrderFieldProperty.OrderingPhysician:
                    return new Binding(nameof(Subsystems.Job.PatientOrder.OrderingPhysician));
                case OrderFieldProperty.AccessionNumber:
                    return new Binding(nameof(Subsystems.Job.PatientOrder.AccessionNumber));
                case OrderFieldProperty.DateObserved:
                    return new Binding(nameof(Subsystems.Job.PatientOrder.DateObserved))
                    {
                        Converter = new ValueConverters.DateTimeOffsetStringValueConverter()
                    };
                default:
                    return null;
            }
        }

        public BindingBase Visit(HeaderField field)
        {
            return null;
        }

        public BindingBase Visit(UnknownField field)
        {
            return null;
        }

        public BindingBase Visit(PatientVisitField field)
        {
            return null;
        }

        public BindingBase Visit(PatientField field)
        {
            return null;
        }

        #endregion
    }
}
