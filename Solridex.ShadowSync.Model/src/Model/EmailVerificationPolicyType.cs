namespace Solridex.ShadowSync.Model
{
	/// <summary>
	/// The names CompanyUserSettings.EmailVerificationPolicy takes, by value: a company whose
	/// policy is the first (None) does not ask its users to verify their e-mail address.
	/// </summary>
	public static class EmailVerificationPolicyType
	{
		public static readonly string[] ValueToName = { "None", "Optional", "Required" };
	}
}
