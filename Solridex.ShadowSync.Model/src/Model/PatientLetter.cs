/*
 * A named letter with a Uri Id and a document type Uri.
 */
using System;

namespace Solridex.ShadowSync.Model
{
	public class PatientLetter
	{
		public Uri DocumentType { get; set; }
		public Uri Id { get; set; }
		public string Name { get; set; }
	}
}
