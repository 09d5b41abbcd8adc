/*
 * Holds notes text with a nullable dismiss flag and last-update time, identified by a Uri.
 */
using System;

namespace Solridex.InScribe.Subsystems.Database.Entities {

    public interface IMTNotesTemplate {
        Uri Id { get; set; }
        bool? CanDismiss { get; set; }
        string MTNotes { get; set; }
        DateTimeOffset? LastMTNotesUpdate { get; set; }
    }
}
