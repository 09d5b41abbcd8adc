/*
 * Exposes a read-only done flag on objects that also raise property-change notifications.
 */
using System.ComponentModel;

namespace Solridex.InScribe {

    public interface ICanBeDone : INotifyPropertyChanged {
        bool IsDone { get; }
    }
}
