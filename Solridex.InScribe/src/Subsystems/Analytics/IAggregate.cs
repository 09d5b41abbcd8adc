/*
 * Internal generic contract for anything keyed by a settable value of type T.
 */
namespace Solridex.InScribe.Subsystems.Analytics {

    internal interface IAggregate<T> {
        T Key { get; set; }
    }
}
