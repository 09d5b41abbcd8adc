using System;

namespace Solridex.InScribe.ServiceProxy.Data
{
    /// <summary>
    /// What a login hands back: the key that authorizes every later request, the links to the
    /// signed-in user's resources and the state of the user's password. A login with an expired
    /// password gets a session with IsPasswordExpired set and no key; the caller then logs in
    /// again with a new password.
    /// </summary>
    public class Session
    {
        public string Key { get; set; }
        public Uri UserURL { get; set; }
        public Uri CompanyURL { get; set; }
        public Uri CompanyUserSettingsURL { get; set; }
        public Uri PasswordComplexitySettingsURL { get; set; }
        public Uri SupportInformationURL { get; set; }
        public DateTime? LastLogin { get; set; }
        public bool IsPasswordExpired { get; set; }
        public int PasswordDaysLeft { get; set; }
        public string ServerId { get; set; }
    }
}
