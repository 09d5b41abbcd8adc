/*
 * Character and line counts split into QT, standard and total, with CharactersPerUnit, a count
 * type Uri, and UseAAMT and UseQT flags. Nothing here sums them.
 */
using System;

namespace Solridex.ShadowSync.Model
{
	public class TranscriptionCounts
	{
		public Uri CharacterCountType { get; set; }
		public int? CharactersPerUnit { get; set; }
		public int? QTCharacterCount { get; set; }
		public int? QTLineCount { get; set; }
		public int? StandardCharacterCount { get; set; }
		public int? StandardLineCount { get; set; }
		public int? TotalCharacterCount { get; set; }
		public int? TotalLineCount { get; set; }
		public bool? UseAAMT { get; set; }
		public bool? UseQT { get; set; }
	}
}
