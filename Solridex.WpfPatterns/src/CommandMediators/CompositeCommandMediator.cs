using System;
using System.Windows.Input;

namespace Solridex.WpfPatterns.CommandMediators
{
    /// <summary>
    /// Produces the parent value, then derives a second value from it; the pair exists only when
    /// both are non-null.
    /// </summary>
    internal class CompositeCommandMediator<T1, T2> : IProductionCommandMediator<T1, T2>
        where T1 : class where T2 : class
    {
        private Func<T1, T2> func;
        private IProductionCommandMediator<T1> parent;

        public CompositeCommandMediator(IProductionCommandMediator<T1> parent, Func<T1, T2> func)
        {
            this.parent = parent;
            this.func = func;
        }

        /// <summary>
        /// Creates a compound of a production and the result of a function that can transform
        /// it into something else, presumably another production that is related to the first.
        /// </summary>
        /// <returns>A tuple of related productions or null if things couldn't be produced, too.</returns>
        public Tuple<T1, T2> Produce()
        {
            // The parent is evaluated first so that func never sees a null input.
            T1 production1 = parent.Produce();
            if (production1 == null)
                return null;
            // A null from func is treated the same as a failing parent: the whole production
            // becomes null.
            T2 production2 = func(production1);
            if (production2 == null)
                return null;
            return Tuple.Create(production1, production2);
        }

        /// <summary>
        /// Instructs the parameter CanExecuteRoutedEventArgs whether it can be executed at all.
        /// </summary>
        /// <param name="e">The WPF keyboard and mouse event args that are hung off of the control's wiring.</param>
        public void OnCanExecute(CanExecuteRoutedEventArgs e)
        {
            // CanExecute runs the full chain, including every func, each time WPF requeries the
            // command, so funcs should be cheap and without side effects.
            e.CanExecute = (Produce() != null);
        }
    }

    /// <summary>
    /// Same rule as the two-item version: extends a pair with a third value derived from both,
    /// failing on any null.
    /// </summary>
    internal class CompositeCommandMediator<T1, T2, T3> : IProductionCommandMediator<T1, T2, T3>
        where T1 : class where T2 : class where T3 : class
    {
        private Func<T1, T2, T3> func;
        private IProductionCommandMediator<T1, T2> parent;

        public CompositeCommandMediator(IProductionCommandMediator<T1, T2> parent, Func<T1, T2, T3> func)
        {
            this.parent = parent;
            this.func = func;
        }

        /// <summary>
        /// Creates a compound of a pair of productions and the result of a function that can
        /// transform them into something else, presumably another production that is related to the first pair.
        /// </summary>
        /// <returns>A tuple of related productions or null if things couldn't be produced, too.</returns>
        public Tuple<T1, T2, T3> Produce()
        {
            // A null pair short-circuits before func, so func can read both items without null
            // checks.
            Tuple<T1, T2> productions12 = parent.Produce();
            if (productions12 == null)
                return null;
            // Example: a parent pair (order, customer) with func returning the customer's account
            // gives (order, customer, account), or null when there is no account.
            T3 production3 = func(productions12.Item1, productions12.Item2);
            if (production3 == null)
                return null;
            return Tuple.Create(productions12.Item1, productions12.Item2, production3);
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
    /// Extends a triple with a fourth derived value; any null along the chain makes the whole
    /// result null.
    /// </summary>
    internal class CompositeCommandMediator<T1, T2, T3, T4> : IProductionCommandMediator<T1, T2, T3, T4>
        where T1 : class where T2 : class where T3 : class where T4 : class
    {
        private Func<T1, T2, T3, T4> func;
        private IProductionCommandMediator<T1, T2, T3> parent;

        public CompositeCommandMediator(IProductionCommandMediator<T1, T2, T3> parent, Func<T1, T2, T3, T4> func)
        {
            this.parent = parent;
            this.func = func;
        }

        /// <summary>
        /// Creates a compound of a triple of productions and the result of a function that can
        /// transform them into something else, presumably another production that is related to the existing three.
        /// </summary>
        /// <returns>A tuple of related productions or null if things couldn't be produced, too.</returns>
        public Tuple<T1, T2, T3, T4> Produce()
        {
            // The parent triple is only non-null when all its items are, so func gets three
            // non-null arguments.
            Tuple<T1, T2, T3> productions123 = parent.Produce();
            if (productions123 == null)
                return null;
            T4 production4 = func(productions123.Item1, productions123.Item2, productions123.Item3);
            if (production4 == null)
                return null;
            return Tuple.Create(productions123.Item1, productions123.Item2, productions123.Item3, production4);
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
    /// Extends a quartet with a fifth derived value; this is the widest tuple the mediators build.
    /// </summary>
    internal class CompositeCommandMediator<T1, T2, T3, T4, T5> : IProductionCommandMediator<T1, T2, T3, T4, T5>
        where T1 : class where T2 : class where T3 : class where T4 : class where T5 : class
    {
        private Func<T1, T2, T3, T4, T5> func;
        private IProductionCommandMediator<T1, T2, T3, T4> parent;

        public CompositeCommandMediator(IProductionCommandMediator<T1, T2, T3, T4> parent, Func<T1, T2, T3, T4, T5> func)
        {
            this.parent = parent;
            this.func = func;
        }

        /// <summary>
        /// Creates a compound of a quartet of productions and the result of a function that can
        /// transform them into something else, presumably another production that is related to the existing four.
        /// </summary>
        /// <returns>A tuple of related productions or null if things couldn't be produced, too.</returns>
        public Tuple<T1, T2, T3, T4, T5> Produce()
        {
            // The parent is evaluated once per call, and its items are reused for both func and
            // the result tuple.
            Tuple<T1, T2, T3, T4> productions1234 = parent.Produce();
            if (productions1234 == null)
                return null;
            T5 production5 = func(productions1234.Item1, productions1234.Item2, productions1234.Item3, productions1234.Item4);
            if (production5 == null)
                return null;
            return Tuple.Create(productions1234.Item1, productions1234.Item2, productions1234.Item3, productions1234.Item4, production5);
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
