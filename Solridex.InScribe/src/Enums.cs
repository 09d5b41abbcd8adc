/*
 * Holds the application-wide enumerations. Most give explicit numeric values, so those members
 * keep their numbers even if they are reordered.
 */
namespace Solridex.InScribe {

    public enum AssociateCreationType {
        Normal = 0,
        New = 1,
        Patient = 2,
        PatientAttached = 3,
        AppointmentAttached = 4,
        ClinicianAttached = 5
    }

    public enum AudioPlayerTypes {
        InScribe = 0,
        Other = 1
    }

    /// <summary>
    /// No explicit values, so members are numbered from 0 in order: Completed is 0 and Failed is 3.
    /// Inserting a member shifts the later numbers.
    /// </summary>
    public enum DownloadResultStatus {
        Completed,
        Stopped,
        MaxReached,
        Failed
    }

    public enum FieldReplacementBehavior {
        Prompt = 0,
        Disabled = 1,
        AutoFill = 2
    }

    public enum QAPromptBehavior {
        Always = 0,
        InQuestion = 1,
        InQuestionAndUnmarked = 2,
        Never = 3
    }

    /// <summary>
    /// Job priorities run from 1 (highest) to 10 (lowest); 4, the standard priority, and the
    /// priorities below it are not urgent.
    /// </summary>
    public enum PriorityLevel {
        LowPriority = 4
    }

    public enum ShortcutTypes {
        Modified = 0,
        Classic = 1,
        ASREnhanced = 2
    }

    /// <summary>
    /// Implicit values, so Completed is 0 and Failed is 1.
    /// </summary>
    public enum UploadResultStatus {
        Completed,
        Failed
    }

    public enum VersionCheckResult {
        None = 0,
        Upgrade = 1,
        Continue = 2,
        Exit = 3
    }

    public enum WavePlayerTypes {
        Automatic = 0,
        WaveOut = 1,
        WASAPI = 2
    }
}
