namespace Solridex.ShadowSync.Model
{
	/// <summary>
	/// How a dictation device records over existing audio, after the Emulation's KeyInsert and
	/// KeyOverwrite keys. Written and read by name.
	/// </summary>
	public enum RecordingMethod
	{
		Insert,
		Overwrite
	}
}
