namespace Solridex.InScribe.ViewModels
{
    /// <summary>
    /// A clinician who signs the transcription: an author of the client, listed among the job's
    /// authenticators.
    /// </summary>
    public class AuthenticatorViewModel : AuthorViewModel
    {
    }
}
