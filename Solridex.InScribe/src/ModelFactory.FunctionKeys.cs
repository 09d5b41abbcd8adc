using Solridex.InScribe.Subsystems.Settings.Entities;

namespace Solridex.InScribe
{
    /// <summary>
    /// The part of ModelFactory the user settings need for their defaults, apart so that it builds
    /// without the rest, which waits on the view models.
    /// </summary>
    public static partial class ModelFactory
    {
        /// <summary>
        /// These are the default command names for F1 to F12, used when the user has no saved
        /// assignments.
        /// </summary>
        public static FunctionKeyAssignments CreateDefaultFunctionKeyAssignments()
        {
            return new FunctionKeyAssignments()
            {
                F1 = "NextField",
                F2 = "Play",
                F3 = "Rewind",
                F4 = "FastForward",
                F5 = "AddAssociate",
                F6 = "CopyDictation",
                F7 = "CompleteTranscription",
                F8 = "MarkForClientReview",
                F9 = "Save",
                F10 = "ShowAutoText",
                F11 = "ShowPool",
                F12 = "Next"
            };
        }
    }
}
