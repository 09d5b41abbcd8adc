using System.Collections.Generic;
using System.Diagnostics;
using Solridex.InScribe.Subsystems.Localization.Entities;

namespace Solridex.InScribe.Subsystems.Localization
{
    /// <summary>
    /// Hands out the texts the program shows. English is the only language it has texts for, so
    /// it is current whatever language the connection settings hold (LocalizedLanguage, which the
    /// options window offers from GetSupportedLanguages).
    /// </summary>
    public class LocalizationSubsystem
    {
        private readonly TraceSource traceSource;
        private readonly LocalizedStrings english;

        public LocalizationSubsystem()
        {
            this.traceSource = new TraceSource(GetType().FullName);
            this.english = new LocalizedStrings();
        }

        public LocalizedStrings Current
        {
            get { return this.english; }
        }

        public IEnumerable<LanguageViewModel> GetSupportedLanguages()
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "GetSupportedLanguages");
            try
            {
                return new List<LanguageViewModel>
                {
                    new LanguageViewModel { Code = "en-US", Name = "English" }
                };
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }
    }
}
