/*
 * Gives read-only access to one artifact's descriptive fields. Every date is a nullable
 * DateTimeOffset, so an absent date reads as null, and Location is a Uri rather than text.
 */
using System;

namespace Solridex.InScribe.Logic {

    public interface IArtifactFieldAdapter {

        string Description { get; }
        string AccountNumber { get; }
        DateTimeOffset? AdmitDate { get; }
        DateTimeOffset? DischargeDate { get; }
        string Bed { get; }
        string Floor { get; }
        string PatientLocation { get; }
        Uri Location { get; }
        DateTimeOffset? AppointmentDate { get; }
        string OrderNumber { get; }
        string UserField1 { get; }
        string UserField2 { get; }
        string UserField3 { get; }
        string UserField4 { get; }
        string UserField5 { get; }
    }
}
