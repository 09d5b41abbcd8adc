using System;
using System.Windows.Input;

namespace Solridex.WpfPatterns.CommandMediators
{
    /// <summary>
    /// Passes the parent production through only when the predicate accepts it; otherwise yields
    /// null.
    /// </summary>
    internal class TestCommandMediator<T> : IProductionCommandMediator<T>
        where T : class
    {
        private IProductionCommandMediator<T> parent;
        private Func<T, bool> func;

        public TestCommandMediator(
            IProductionCommandMediator<T> parent,
            Func<T, bool> func)
        {
            this.parent = parent;
            this.func = func;
        }

        /// <summary>
        /// Asks the data or service layer to elaborate on an existing object in
        /// the form of a production that will be tested for potential alternatives.
        /// </summary>
        /// <returns>The filtered or tested production object or null</returns>
        public T Produce()
        {
            // The predicate is not called for a null production, so it may assume a value.
            T production = parent.Produce();
            if (production == null)
                return null;
            if (!func(production))
                return null;
            return production;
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
    /// Same filter for pairs; the || short-circuits, so func is not called when the parent produced
    /// null.
    /// </summary>
    internal class TestCommandMediator<T1, T2> : IProductionCommandMediator<T1, T2>
        where T1 : class where T2 : class
    {
        private IProductionCommandMediator<T1, T2> parent;
        private Func<T1, T2, bool> func;

        public TestCommandMediator(
            IProductionCommandMediator<T1, T2> parent,
            Func<T1, T2, bool> func)
        {
            this.parent = parent;
            this.func = func;
        }

        /// <summary>
        /// Asks the data or service layer to elaborate on an existing object in
        /// the form of a production that will be tested for potential alternatives.
        /// </summary>
        /// <returns>The filtered or tested production object or null</returns>
        public Tuple<T1, T2> Produce()
        {
            Tuple<T1, T2> production = parent.Produce();
            if (production == null || !func(production.Item1, production.Item2))
                return null;
            return production;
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

    internal class TestCommandMediator<T1, T2, T3> : IProductionCommandMediator<T1, T2, T3>
        where T1 : class where T2 : class where T3 : class
    {
        private IProductionCommandMediator<T1, T2, T3> parent;
        private Func<T1, T2, T3, bool> func;

        public TestCommandMediator(
            IProductionCommandMediator<T1, T2, T3> parent,
            Func<T1, T2, T3, bool> func)
        {
            this.parent = parent;
            this.func = func;
        }

        /// <summary>
        /// Asks the data or service layer to elaborate on an existing object in
        /// the form of a production that will be tested for potential alternatives.
        /// </summary>
        /// <returns>The filtered or tested production object or null</returns>
        public Tuple<T1, T2, T3> Produce()
        {
            Tuple<T1, T2, T3> production = parent.Produce();
            if (production == null || !func(production.Item1, production.Item2, production.Item3))
                return null;
            return production;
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

    internal class TestCommandMediator<T1, T2, T3, T4> : IProductionCommandMediator<T1, T2, T3, T4>
        where T1 : class where T2 : class where T3 : class where T4 : class
    {
        private IProductionCommandMediator<T1, T2, T3, T4> parent;
        private Func<T1, T2, T3, T4, bool> func;

        public TestCommandMediator(
            IProductionCommandMediator<T1, T2, T3, T4> parent,
            Func<T1, T2, T3, T4, bool> func)
        {
            this.parent = parent;
            this.func = func;
        }

        /// <summary>
        /// Asks the data or service layer to elaborate on an existing object in
        /// the form of a production that will be tested for potential alternatives.
        /// </summary>
        /// <returns>The filtered or tested production object or null</returns>
        public Tuple<T1, T2, T3, T4> Produce()
        {
            Tuple<T1, T2, T3, T4> production = parent.Produce();
            if (production == null || !func(production.Item1, production.Item2, production.Item3, production.Item4))
                return null;
            return production;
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
