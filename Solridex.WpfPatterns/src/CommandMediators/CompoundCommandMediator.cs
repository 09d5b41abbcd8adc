using System;
using System.Windows.Input;

namespace Solridex.WpfPatterns.CommandMediators
{
    /// <summary>
    /// Joins two independent mediators; the result exists only when both produce at the same time.
    /// </summary>
    internal class CompoundCommandMediator<T1, T2> : IProductionCommandMediator<T1, T2>
        where T1 : class where T2 : class
    {
        private IProductionCommandMediator<T1> parent1;
        private IProductionCommandMediator<T2> parent2;

        public CompoundCommandMediator(IProductionCommandMediator<T1> parent1, IProductionCommandMediator<T2> parent2)
        {
            this.parent1 = parent1;
            this.parent2 = parent2;
        }

        /// <summary>
        /// Creates a compound from two existing productions.
        /// </summary>
        /// <returns>A tuple of related objects or null</returns>
        public Tuple<T1, T2> Produce()
        {
            // Both parents are always evaluated, even if the first already returned null, so their
            // side effects run on every query.
            T1 production1 = parent1.Produce();
            T2 production2 = parent2.Produce();
            if (production1 == null || production2 == null)
                return null;
            return Tuple.Create(production1, production2);
        }

        /// <summary>
        /// Instructs the parameter CanExecuteRoutedEventArgs whether it can be executed at all.
        /// </summary>
        /// <param name="e">The WPF keyboard and mouse event args that are hung off of the control's wiring.</param>
        public void OnCanExecute(CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = (Produce() != null);
        }
    }

    /// <summary>
    /// Joins three independent mediators; one null among them makes the whole production null.
    /// </summary>
    internal class CompoundCommandMediator<T1, T2, T3> : IProductionCommandMediator<T1, T2, T3>
        where T1 : class where T2 : class where T3 : class
    {
        private IProductionCommandMediator<T1> parent1;
        private IProductionCommandMediator<T2> parent2;
        private IProductionCommandMediator<T3> parent3;

        public CompoundCommandMediator(IProductionCommandMediator<T1> parent1, IProductionCommandMediator<T2> parent2, IProductionCommandMediator<T3> parent3)
        {
            this.parent1 = parent1;
            this.parent2 = parent2;
            this.parent3 = parent3;
        }

        /// <summary>
        /// Creates a compound from three existing productions.
        /// </summary>
        /// <returns>A tuple of related objects or null</returns>
        public Tuple<T1, T2, T3> Produce()
        {
            T1 production1 = parent1.Produce();
            T2 production2 = parent2.Produce();
            T3 production3 = parent3.Produce();
            if (production1 == null || production2 == null || production3 == null)
                return null;
            return Tuple.Create(production1, production2, production3);
        }

        /// <summary>
        /// Instructs the parameter CanExecuteRoutedEventArgs whether it can be executed at all.
        /// </summary>
        /// <param name="e">The WPF keyboard and mouse event args that are hung off of the control's wiring.</param>
        public void OnCanExecute(CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = (Produce() != null);
        }
    }
}
