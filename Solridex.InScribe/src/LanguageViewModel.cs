/*
 * Holds a language's code, name and package URI as settable properties, with no logic.
 */
using System;

namespace Solridex.InScribe
{
    public class LanguageViewModel
    {
        public string Code
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }

        public Uri Package
        {
            get;
            set;
        }
    }
}
