/*
 * Contract for objects that raise property-change notifications and expose a read-only IsDone
 * flag.
 */
using System.ComponentModel;


namespace Solridex.WpfPatterns
{
    public interface ICanBeDone : INotifyPropertyChanged
    {
        bool IsDone { get; }
    }
}
