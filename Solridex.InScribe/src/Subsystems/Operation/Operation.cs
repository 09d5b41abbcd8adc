/*
 * Carries an operation's text description and a wait-when-busy flag, both freely settable.
 */
namespace Solridex.InScribe.Subsystems.Operation
{
    public class Operation
    {
        public Operation()
        {
        }

        public string Description { get; set; }
        public bool ShouldWaitWhenBusy { get; set; }
    }
}
