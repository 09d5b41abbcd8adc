using System;
using System.Windows;

using Solridex.WpfPatterns.CommandMediators;


namespace Solridex.WpfPatterns.CommandMediators
{
    // Command sources that needs additional tools to support the command, specifically buidling
    // 'required' command arguments in order to execute the command.
    // @param T The actual result produced.
    public interface IProductionCommandMediator<T> : ICommandMediator where T : class
    {
        /// <summary>
        /// Builds the single argument the command needs.
        /// </summary>
        T Produce();
    }

    // See IProductionCommandMediator<T>
    // @param T1 The first of the 2 results that are produced.
    // @param T2 The second of the 2 results that are produced.
    public interface IProductionCommandMediator<T1, T2> : ICommandMediator
        where T1 : class
        where T2 : class
    {
        /// <summary>
        /// Builds the two arguments as a pair.
        /// </summary>
        Tuple<T1, T2> Produce();
    }

    // See IProductionCommandMediator<T>
    // @param T1 The first of the 3 results that are produced.
    // @param T2 The second of the 3 results that are produced.
    // @param T3 The third of the 3 results that are produced.
    public interface IProductionCommandMediator<T1, T2, T3> : ICommandMediator
        where T1 : class
        where T2 : class
        where T3 : class
    {
        /// <summary>
        /// Builds the three arguments as a tuple.
        /// </summary>
        Tuple<T1, T2, T3> Produce();
    }

    // See IProductionCommandMediator<T>
    // @param T1 The first of the 4 results that are produced.
    // @param T2 The second of the 4 results that are produced.
    // @param T3 The third of the 4 results that are produced.
    // @param T4 The fourth of the 4 results that are produced.
    public interface IProductionCommandMediator<T1, T2, T3, T4> : ICommandMediator
        where T1 : class
        where T2 : class
        where T3 : class
        where T4 : class
    {
        /// <summary>
        /// Builds the four arguments as a tuple.
        /// </summary>
        Tuple<T1, T2, T3, T4> Produce();
    }

    // See IProductionCommandMediator<T>
    // @param T1 The first of the 5 results that are produced.
    // @param T2 The second of the 5 results that are produced.
    // @param T3 The third of the 5 results that are produced.
    // @param T4 The fourth of the 5 results that are produced.
    // @param T5 The fifth of the 5 results that are produced.
    public interface IProductionCommandMediator<T1, T2, T3, T4, T5> : ICommandMediator
        where T1 : class
        where T2 : class
        where T3 : class
        where T4 : class
        where T5 : class
    {
        /// <summary>
        /// Builds the five arguments as a tuple.
        /// </summary>
        Tuple<T1, T2, T3, T4, T5> Produce();
    }
}
