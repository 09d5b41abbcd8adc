using System;
using Solridex.Model.HeaderConfiguration.Fields;

namespace Solridex.Model.HeaderConfiguration
{
	/// <summary>
	/// The plain Source/Attribute pair that configuration and queries carry. ApplyVisitor turns it
	/// back into the typed field that ToField wrote it from; a source or attribute that no typed
	/// field knows becomes an UnknownField, so nothing is lost.
	/// </summary>
	public class Field
	{
		public string Source { get; set; }
		public string Attribute { get; set; }

		public TResult ApplyVisitor<TResult>(IFieldVisitor<TResult> visitor)
		{
			return ToTypedField().ApplyVisitor(visitor);
		}
		public TResult ApplyVisitor<TResult, TState>(IFieldVisitor<TResult, TState> visitor, TState state)
		{
			return ToTypedField().ApplyVisitor(visitor, state);
		}

		private IField ToTypedField()
		{
			switch (Source)
			{
			case Sources.Patient:
				PatientFieldProperty patientProperty;
				if (TryParse(out patientProperty)) return new PatientField() { Property = patientProperty };
				break;
			case Sources.PatientVisit:
				PatientVisitFieldProperty patientVisitProperty;
				if (TryParse(out patientVisitProperty)) return new PatientVisitField() { Property = patientVisitProperty };
				break;
			case Sources.Order:
				OrderFieldProperty orderProperty;
				if (TryParse(out orderProperty)) return new OrderField() { Property = orderProperty };
				break;
			case Sources.Header:
				HeaderFieldProperty headerProperty;
				if (TryParse(out headerProperty)) return new HeaderField() { Property = headerProperty };
				break;
			}
			return new UnknownField(Source, Attribute);
		}

		/// <summary>
		/// Only a member name matches: a number would parse too, but ToField never writes one.
		/// </summary>
		private bool TryParse<TEnum>(out TEnum property) where TEnum : struct
		{
			return Enum.TryParse(Attribute, false, out property) && (property.ToString() == Attribute);
		}
	}

	/// <summary>
	/// A field together with its value: a result row's cell or a query filter.
	/// </summary>
	public class FieldData
	{
		public Field Field { get; set; }
		public IData Data { get; set; }
	}

	/// <summary>
	/// A query parameter: the field's value compared by Operator (Match unless set).
	/// </summary>
	public class QueryParameterFieldData : FieldData
	{
		public QueryParameterFieldDataOperator Operator { get; set; }
	}

	/// <summary>
	/// A client's header configuration: the demographic inputs, the two search screens, and the
	/// transcription tags that mark a removed patient or removed artifacts.
	/// </summary>
	public class HeaderConfigurationModel
	{
		public Demographics.DemographicConfiguration Demographics { get; set; }
		public Searching.SearchingConfiguration PatientSearching { get; set; }
		public Searching.SearchingConfiguration ArtifactSearching { get; set; }
		public Uri RemovedPatientTranscriptionTag { get; set; }
		public Uri RemovedArtifactsTranscriptionTag { get; set; }
	}
}
