/*
 * Stateless marker stored on a control to show its handlers are attached.
 */
namespace Solridex.WpfPatterns.AttachedProperties.BehaviorData
{
    internal class EmptyBehaviorData
    {
        public EmptyBehaviorData()
        {
        }
    }
}
