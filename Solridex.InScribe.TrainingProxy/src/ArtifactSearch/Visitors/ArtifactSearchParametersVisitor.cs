/*
 * Builds the ArtifactSearchParameters for one client: the caller applies this visitor to each
 * field with its value as the state. Patient, visit and order fields are added to
 * SearchParameters.Criteria unless their value is empty, and the bool tells whether the pair was
 * kept. HasCriteria lets the caller tell a search that ended up with no criteria at all.
 */
using System;
using System.Diagnostics;
using Solridex.Model.HeaderConfiguration;
using Solridex.Model.HeaderConfiguration.Fields;

namespace Solridex.InScribe.TrainingProxy.ArtifactSearch.Visitors
{
    /// <summary>
    /// Collects the parameters of an artifact query: each patient, visit or order field given a
    /// value becomes a criterion. Header and unknown fields say nothing about an artifact and are
    /// passed over, as are fields left empty.
    /// </summary>
    public class ArtifactSearchParametersVisitor : IFieldVisitor<bool, IData>
    {
        /// <summary>
        /// Unknown fields are logged here as warnings instead of failing the search.
        /// </summary>
        private readonly TraceSource traceSource;

        public ArtifactSearchParametersVisitor(Uri clientId, TraceSource traceSource)
        {
            this.traceSource = traceSource;
            this.SearchParameters = new ArtifactSearchParameters { Client = clientId };
        }

        /// <summary>
        /// Set once any criterion is added and never reset, so one instance serves one search.
        /// </summary>
        public bool HasCriteria { get; private set; }

        public ArtifactSearchParameters SearchParameters { get; private set; }

        public bool Visit(PatientField field, IData state)
        {
            return this.Add(field, state);
        }

        public bool Visit(PatientVisitField field, IData state)
        {
            return this.Add(field, state);
        }

        public bool Visit(OrderField field, IData state)
        {
            return this.Add(field, state);
        }

        public bool Visit(HeaderField field, IData state)
        {
            return false;
        }

        public bool Visit(UnknownField field, IData state)
        {
            this.traceSource.TraceEvent(TraceEventType.Warning, 0, "Unknown search field {0}.{1} ignored.", field.ToField().Source, field.ToField().Attribute);
            return false;
        }

        private bool Add(IField field, IData data)
        {
            if (IsEmpty(data))
            {
                return false;
            }
            // The field is stored as converted by ToField, and the data object as given, not
            // copied.
            this.SearchParameters.Criteria.Add(new FieldData { Field = field.ToField(), Data = data });
            this.HasCriteria = true;
            return true;
        }

        private static bool IsEmpty(IData data)
        {
            switch (data)
            {
                case TextData text: return string.IsNullOrWhiteSpace(text.Data);
                case IntegerData integer: return integer.Data == null;
                case DateData date: return date.Data == null;
                case TimeData time: return time.Data == null;
                case MomentData moment: return moment.Data == null;
                case UriData uri: return uri.Data == null;
                case NameData name: return string.IsNullOrWhiteSpace(name.First) && string.IsNullOrWhiteSpace(name.Last);
                // Any IData kind not listed counts as empty and never becomes a criterion. A
                // NameData needs only its first or its last name filled to count.
                default: return true;
            }
        }
    }
}
