using System;

namespace Solridex.InScribe.Subsystems.Job
{
    /// <summary>
    /// A person who signs the transcription, identified by the service's user Uri.
    /// </summary>
    public class Authenticator
    {
        public Uri Uri { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public string FullName { get; set; }
        public string Prefix { get; set; }
        public string Suffix { get; set; }
        public bool? UseCommaBeforeSuffix { get; set; }
    }
}
