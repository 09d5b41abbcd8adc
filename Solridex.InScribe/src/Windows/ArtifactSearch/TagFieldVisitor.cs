/*
 * Builds a string tag of the form Source.Attribute for any field kind. Each Visit overload
 * converts its typed field with ToField and passes the result to GetTag, so all five kinds share
 * one format.
 */
using Solridex.Model.HeaderConfiguration;
using Solridex.Model.HeaderConfiguration.Fields;

namespace Solridex.InScribe.Windows.ArtifactSearch
{
	/// <summary>
	/// Controller class for visiting the fields for creating a "tag" for a field.
	/// </summary>
	public class TagFieldVisitor : IFieldVisitor<string>
	{
		#region "Public methods"

		public string GetTag(Field field)
		{
			// For example, a Source that formats as "A" and an Attribute that formats as "b" give
			// the tag "A.b".
			return string.Format("{0}.{1}", field.Source, field.Attribute);
		}

		public string Visit(OrderField field)
		{
			return GetTag(field.ToField());
		}

		public string Visit(HeaderField field)
		{
			return GetTag(field.ToField());
		}

		public string Visit(UnknownField field)
		{
			return GetTag(field.ToField());
		}

		public string Visit(PatientVisitField field)
		{
			return GetTag(field.ToField());
		}

		public string Visit(PatientField field)
		{
			return GetTag(field.ToField());
		}

		#endregion
	}
}
