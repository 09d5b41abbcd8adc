using System;
using System.Windows;


namespace Solridex.WpfPatterns.Commands
{
    // Provides a strongly typed product of a finalized command state.
    public interface IProducer<out T>
    {
        /// <summary>
        /// Read this only when HasProduct is true.
        /// </summary>
        T Product { get; }

        /// <summary>
        /// Listen for ProductChanged to learn when this changes.
        /// </summary>
        bool HasProduct { get; }

        event EventHandler ProductChanged;
    }
}
