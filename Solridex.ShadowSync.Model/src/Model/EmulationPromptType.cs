namespace Solridex.ShadowSync.Model
{
	/// <summary>
	/// Which prompt of a dictation device's emulation is meant. The members follow the prompts an
	/// Emulation switches on (UsePatientID, UseLocation, UseWorkType, ExtraPrompt) and are written
	/// and read by name.
	/// </summary>
	public enum EmulationPromptType
	{
		None,
		PatientId,
		Location,
		WorkType,
		Extra
	}
}
