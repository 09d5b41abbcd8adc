using System;
using System.Collections.Generic;
using Solridex.InScribe.TrainingProxy.Entities;
using Solridex.Model.HeaderConfiguration;

namespace Solridex.InScribe.TrainingProxy.ArtifactSearch
{
    /// <summary>
    /// One search hit: a patient, or a visit or order with the patient it belongs to.
    /// </summary>
    public class Artifact
    {
        public Uri Id { get; set; }
        public ClientPatient Patient { get; set; }
        public ClientPatientVisit Visit { get; set; }
        public ClientPatientOrder Order { get; set; }
    }

    /// <summary>
    /// What an artifact search asks for: the client searched and each field's wanted value.
    /// </summary>
    public class ArtifactSearchParameters
    {
        public Uri Client { get; set; }
        public List<FieldData> Criteria { get; } = new List<FieldData>();
    }
}
