using System;

namespace Solridex.WpfPatterns.CommandMediators
{
    /// <summary>
    /// A factory for creating a family of ICommandMediator objects with
    /// the goal of making the creation of CommandMediators simple and concise.
    /// </summary>
    /// <remarks>
    ///     This static class and namespace will be deprecated and removed in the future.
    /// </remarks>
    [Obsolete("Use Solridex.DataFlows library")]
    public static class CommandMediatorFactory
    {
        /// <summary>
        /// A CommandMediator which always reports it can be executed.
        /// </summary>
        /// <returns>An object that implements the ICommandMediator interface.</returns>
        public static ICommandMediator True()
        {
            // Returns a new instance on every call; it holds no state, so any instance behaves the
            // same.
            return new TrueCommandMediator();
        }

        /// <summary>
        /// An implementation of ICommandMediator that uses a function delegate to
        /// make the decision about whether any command action can be executed.
        /// </summary>
        /// <typeparam name="T">The type of object being queried to see if it can be used.</typeparam>
        /// <param name="func">A function delegate that returns an object that should be used for an
        /// a command action (Execute or CanExecute); null could be returned if the command should not
        /// be executed.</param>
        /// <returns>An object that implements the ICommandMediator interface.</returns>
        public static IProductionCommandMediator<T> Create<T>(Func<T> func) where T : class
        {
            // Null is the "cannot run" signal for the whole chain, which is why every type
            // parameter is constrained to class: a struct production could never report failure.
            return new FuncProductionCommandMediator<T>(func);
        }

        /// <summary>
        /// An implementation of ICommandMediator that compounds multiple command targets
        /// when making a production or a decision about whether any commands can be executed.
        /// </summary>
        /// <typeparam name="T1">The type of the first object being queried to see if it can be used/</typeparam>
        /// <typeparam name="T2">The type of the second object being queried to see if it can be used.</typeparam>
        /// <param name="parent1">The ICommandMediator object that produces the first object to be used for a command action.</param>
        /// <param name="parent2">The ICommandMediator object that produces the second object to be used for a command action.</param>
        /// <returns>An object that implements the ICommandMediator interface. This can be cascaded
        /// to create mediators that resolve into quite complex sets of command target objects.</returns>
        public static IProductionCommandMediator<T1, T2> Combine<T1, T2>(
            this IProductionCommandMediator<T1> parent1,
            IProductionCommandMediator<T2> parent2)
            where T1 : class where T2 : class
        {
            // Both parents are asked to produce on every query, so a chain of Combine calls
            // repeats all upstream work each time CanExecute is raised.
            return new CompoundCommandMediator<T1, T2>(parent1, parent2);
        }

        /// <summary>
        /// An implementation of ICommandMediator that compounds multiple command targets
        /// when making a production or a decision about whether any commands can be executed.
        /// </summary>
        /// <typeparam name="T1">The type of the first object being queried to see if it can be used/</typeparam>
        /// <typeparam name="T2">The type of the second object being queried to see if it can be used.</typeparam>
        /// <typeparam name="T3">The type of the third object being queried to see if it can be used.</typeparam>
        /// <param name="parent1">The ICommandMediator object that produces the first object to be used for a command action.</param>
        /// <param name="parent2">The ICommandMediator object that produces the second object to be used for a command action.</param>
        /// <param name="parent3">The ICommandMediator object that produces the third object to be used for a command action.</param>
        /// <returns>An object that implements the ICommandMediator interface. This can be cascaded
        /// to create mediators that resolve into quite complex sets of command target objects.</returns>
        public static IProductionCommandMediator<T1, T2, T3> Combine<T1, T2, T3>(
            this IProductionCommandMediator<T1> parent1,
            IProductionCommandMediator<T2> parent2,
            IProductionCommandMediator<T3> parent3)
            where T1 : class where T2 : class where T3 : class
        {
            // All three parents are produced before any null check, so a failing first parent does
            // not spare the cost of the other two.
            return new CompoundCommandMediator<T1, T2, T3>(parent1, parent2, parent3);
        }

        /// <summary>
        /// An implementation of ICommandMediator that creates a second object from an existing
        /// object as a way to provide unique insight for the decision about whether any commands
        /// can be or should be executed.
        /// </summary>
        /// <typeparam name="T1">The type of the first object being queried to see if it can be used/</typeparam>
        /// <typeparam name="T2">The type of the second object being queried to see if it can be used.</typeparam>
        /// <param name="parent">The ICommandMediator object that produces the parent object.</param>
        /// <param name="func">The function that converts the parent object into a second object.</param>
        /// <returns>An object that implements the ICommandMediator interface. This can be cascaded
        /// to create mediators that resolve into quite complex sets of command target objects.</returns>
        public static IProductionCommandMediator<T1, T2> Extend<T1, T2>(
            this IProductionCommandMediator<T1> parent,
            Func<T1, T2> func)
            where T1 : class where T2 : class
        {
            // The func is only called when the parent produced a non-null value, so it may assume
            // its argument is never null.
            return new CompositeCommandMediator<T1, T2>(parent, func);
        }

        /// <summary>
        /// An implementation of ICommandMediator that creates a third object from an existing
        /// pair of objects as a way to provide unique insight for the decision about whether any commands
        /// can be or should be executed.
        /// </summary>
        /// <typeparam name="T1">The type of the first object being queried to see if it can be used.</typeparam>
        /// <typeparam name="T2">The type of the second object being queried to see if it can be used.</typeparam>
        /// <typeparam name="T3">The type of the third object being queried to see if it can be used.</typeparam>
        /// <param name="parent">The ICommandMediator object that produces the parent pair of objects.</param>
        /// <param name="func">The function that converts the parent pair of objects into a third object.</param>
        /// <returns>An object that implements the ICommandMediator interface. This can be cascaded
        /// to create mediators that resolve into quite complex sets of command target objects.</returns>
        public static IProductionCommandMediator<T1, T2, T3> Extend<T1, T2, T3>(
            this IProductionCommandMediator<T1, T2> parent,
            Func<T1, T2, T3> func)
            where T1 : class where T2 : class where T3 : class
        {
            // The func receives both items of the parent pair and is never called when the parent
            // produced null.
            return new CompositeCommandMediator<T1, T2, T3>(parent, func);
        }

        /// <summary>
        /// An implementation of ICommandMediator that creates a fourth object from an existing
        /// triple of objects as a way to provide unique insight for the decision about whether any commands
        /// can be or should be executed.
        /// </summary>
        /// <typeparam name="T1">The type of the first object being queried to see if it can be used.</typeparam>
        /// <typeparam name="T2">The type of the second object being queried to see if it can be used.</typeparam>
        /// <typeparam name="T3">The type of the third object being queried to see if it can be used.</typeparam>
        /// <typeparam name="T4">The type of the fourth object being queried to see if it can be used.</typeparam>
        /// <param name="parent">The ICommandMediator object that produces the parent triple of objects.</param>
        /// <param name="func">The function that converts the parent triple of objects into a fourth object.</param>
        /// <returns>An object that implements the ICommandMediator interface. This can be cascaded
        /// to create mediators that resolve into quite complex sets of command target objects.</returns>
        public static IProductionCommandMediator<T1, T2, T3, T4> Extend<T1, T2, T3, T4>(
            this IProductionCommandMediator<T1, T2, T3> parent,
            Func<T1, T2, T3, T4> func)
            where T1 : class where T2 : class where T3 : class where T4 : class
        {
            // The result tuple keeps the parent items in order and appends the new production
            // last, so Item4 is always the func's result.
            return new CompositeCommandMediator<T1, T2, T3, T4>(parent, func);
        }

        /// <summary>
        /// An implementation of ICommandMediator that creates a fifth object from an existing
        /// quartet of objects as a way to provide unique insight for the decision about whether any commands
        /// can be or should be executed.
        /// </summary>
        /// <typeparam name="T1">The type of the first object being queried to see if it can be used.</typeparam>
        /// <typeparam name="T2">The type of the second object being queried to see if it can be used.</typeparam>
        /// <typeparam name="T3">The type of the third object being queried to see if it can be used.</typeparam>
        /// <typeparam name="T4">The type of the fourth object being queried to see if it can be used.</typeparam>
        /// <typeparam name="T5">The type of the fifth object being queried to see if it can be used.</typeparam>
        /// <param name="parent">The ICommandMediator object that produces the parent quartet of objects.</param>
        /// <param name="func">The function that converts the parent quartet of objects into a fifth object.</param>
        /// <returns>An object that implements the ICommandMediator interface. This can be cascaded
        /// to create mediators that resolve into quite complex sets of command target objects.</returns>
        public static IProductionCommandMediator<T1, T2, T3, T4, T5> Extend<T1, T2, T3, T4, T5>(
            this IProductionCommandMediator<T1, T2, T3, T4> parent,
            Func<T1, T2, T3, T4, T5> func)
            where T1 : class where T2 : class where T3 : class where T4 : class where T5 : class
        {
            // This is the deepest Extend; a chain needing a sixth production has no overload to
            // continue with.
            return new CompositeCommandMediator<T1, T2, T3, T4, T5>(parent, func);
        }

        /// <summary>
        /// An implementation of ICommandMediator that tests to determine whether an existing
        /// production met extra conditions that allow a command to be or should be executed.
        /// </summary>
        /// <typeparam name="T">The type of the production being tested or filtered.</typeparam>
        /// <param name="parent">The ICommandMediator object that produces the parent object to be tested or filtered.</param>
        /// <param name="func">The function that determines whether the parent object passes a second layer
        /// of tests or if the test failes resulting in a null production.</param>
        /// <returns>An object that implements the ICommandMediator interface. This can be cascaded
        /// to create mediators that resolve into quite complex sets of command target objects.</returns>
        public static IProductionCommandMediator<T> Filter<T>(
            this IProductionCommandMediator<T> parent,
            Func<T, bool> func) where T : class
        {
            // A false result from func turns the production into null, which makes the command
            // report that it cannot run.
            return new TestCommandMediator<T>(parent, func);
        }

        /// <summary>
        /// An implementation of ICommandMediator that tests to determine whether an existing
        /// pair of productions meet extra conditions that allow a command to be or should be executed.
        /// </summary>
        /// <typeparam name="T1">The type of the first production being tested or filtered.</typeparam>
        /// <typeparam name="T2">The type of the second production being tested or filtered.</typeparam>
        /// <param name="parent">The ICommandMediator object that produces the parent pair of objects to be tested or filtered.</param>
        /// <param name="func">The function that determines whether the pair of parent objects pass a second layer
        /// of tests or if the test failes resulting in a null production.</param>
        /// <returns>An object that implements the ICommandMediator interface. This can be cascaded
        /// to create mediators that resolve into quite complex sets of command target objects.</returns>
        public static IProductionCommandMediator<T1, T2> Filter<T1, T2>(
            this IProductionCommandMediator<T1, T2> parent,
            Func<T1, T2, bool> func)
            where T1 : class where T2 : class
        {
            // The predicate sees the items separately, not the tuple, and runs only after the
            // parent produced a non-null pair.
            return new TestCommandMediator<T1, T2>(parent, func);
        }

        /// <summary>
        /// An implementation of ICommandMediator that tests to determine whether an existing
        /// triple of productions meet extra conditions that allow a command to be or should be executed.
        /// </summary>
        /// <typeparam name="T1">The type of the first production being tested or filtered.</typeparam>
        /// <typeparam name="T2">The type of the second production being tested or filtered.</typeparam>
        /// <typeparam name="T3">The type of the third production being tested or filtered.</typeparam>
        /// <param name="parent">The ICommandMediator object that produces the parent triple of objects to be tested or filtered.</param>
        /// <param name="func">The function that determines whether the triple of parent objects pass a second layer
        /// of tests or if the test failes resulting in a null production.</param>
        /// <returns>An object that implements the ICommandMediator interface. This can be cascaded
        /// to create mediators that resolve into quite complex sets of command target objects.</returns>
        public static IProductionCommandMediator<T1, T2, T3> Filter<T1, T2, T3>(
            this IProductionCommandMediator<T1, T2, T3> parent,
            Func<T1, T2, T3, bool> func)
            where T1 : class where T2 : class where T3 : class
        {
            // A passing test returns the parent's own tuple instance unchanged rather than a new
            // one.
            return new TestCommandMediator<T1, T2, T3>(parent, func);
        }

        /// <summary>
        /// An implementation of ICommandMediator that tests to determine whether an existing
        /// quartet of productions meet extra conditions that allow a command to be or should be executed.
        /// </summary>
        /// <typeparam name="T1">The type of the first production being tested or filtered.</typeparam>
        /// <typeparam name="T2">The type of the second production being tested or filtered.</typeparam>
        /// <typeparam name="T3">The type of the third production being tested or filtered.</typeparam>
        /// <typeparam name="T4">The type of the fourth production being tested or filtered.</typeparam>
        /// <param name="parent">The ICommandMediator object that produces the parent quartet of objects to be tested or filtered.</param>
        /// <param name="func">The function that determines whether the quartet of parent objects pass a second layer
        /// of tests or if the test failes resulting in a null production.</param>
        /// <returns>An object that implements the ICommandMediator interface. This can be cascaded
        /// to create mediators that resolve into quite complex sets of command target objects.</returns>
        public static IProductionCommandMediator<T1, T2, T3, T4> Filter<T1, T2, T3, T4>(
            this IProductionCommandMediator<T1, T2, T3, T4> parent,
            Func<T1, T2, T3, T4, bool> func)
            where T1 : class where T2 : class where T3 : class where T4 : class
        {
            // Filter never changes the shape of the production, so Filter and Extend calls can be
            // mixed in any order on a chain.
            return new TestCommandMediator<T1, T2, T3, T4>(parent, func);
        }
    }
}
