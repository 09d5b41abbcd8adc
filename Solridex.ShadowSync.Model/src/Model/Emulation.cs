/*
 * Configuration of a dictation device emulation: prompt switches with sort positions, timing
 * values in seconds, menu and review flags, and one string per key binding.
 */
namespace Solridex.ShadowSync.Model
{
	public class Emulation
	{
		/// <summary>
		/// Unlike the other value members, this is a non-nullable enum, so when it is not set it
		/// defaults to Insert, the first member.
		/// </summary>
		public RecordingMethod DefaultRecordingMethod { get; set; }
		public string Description { get; set; }
		public int? EmulationId { get; set; }
		/// <summary>
		/// ExtraPrompt, ExtraPromptSort and ExtraPromptTag sit beside the
		/// UsePatientID/PatientIDSort, UseLocation/LocationSort and UseWorkType/WorkTypeSort pairs.
		/// There is one group for each EmulationPromptType member other than None.
		/// </summary>
		public string ExtraPrompt { get; set; }
		public int? ExtraPromptSort { get; set; }
		public string ExtraPromptTag { get; set; }
		public int? FastForwardSeconds { get; set; }
		public bool? IsDictationReviewEnabled { get; set; }
		public bool? IsMenuBeepEnabled { get; set; }
		public bool? IsMenuEnabled { get; set; }
		public bool? IsStopPromptEnabled { get; set; }
		/// <summary>
		/// Each key binding is an independent string, and an unset key is null.
		/// </summary>
		public string KeyA { get; set; }
		public string KeyB { get; set; }
		public string KeyC { get; set; }
		public string KeyD { get; set; }
		public string KeyCancel { get; set; }
		public string KeyCommand { get; set; }
		public string KeyContinuousFastForward { get; set; }
		public string KeyContinuousRewind { get; set; }
		public string KeyDone { get; set; }
		public string KeyFastForward { get; set; }
		public string KeyHearInfo { get; set; }
		public string KeyHelp { get; set; }
		public string KeyInsert { get; set; }
		public string KeyInsertMode { get; set; }
		public string KeyNextPatient { get; set; }
		public string KeyOverwrite { get; set; }
		public string KeyPending { get; set; }
		public string KeyPlay { get; set; }
		public string KeyRecord { get; set; }
		public string KeyRewind { get; set; }
		public string KeyStop { get; set; }
		public string KeyToEnd { get; set; }
		public string KeyToStart { get; set; }
		public int? LocationSort { get; set; }
		public int? MenuDelaySeconds { get; set; }
		public int? PatientIDSort { get; set; }
		public bool? RequireWorkType { get; set; }
		public int? RewindSeconds { get; set; }
		public bool? UseLocation { get; set; }
		public bool? UsePatientID { get; set; }
		public bool? UseWorkType { get; set; }
		public int? WorkTypeSort { get; set; }
	}
}
