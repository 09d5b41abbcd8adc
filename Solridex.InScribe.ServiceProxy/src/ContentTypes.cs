/*
 * Maps the two content kinds between four interchangeable forms: an integer code, a short name, a
 * URI and a media type string. Each Get method is a switch from one form to another and throws
 * ArgumentOutOfRangeException for anything outside the table. Each Try method wraps the matching
 * Get in a catch-all and reports failure as false with a 0 or null result. Nothing changes after
 * type initialization, so a new kind has to be added to every switch with the same pairing, or
 * conversions through different forms will disagree.
 */
using System;
using System.Xml.Serialization;

namespace Solridex.InScribe.ServiceProxy
{
    public static class ContentTypes
    {
        /// <summary>
        /// The URI text is kept as a const beside the Uri field because switch case labels must be
        /// compile-time constants and a Uri cannot be one; the Uri overloads match against these
        /// strings.
        /// </summary>
        public const string HTMLUriString = "http://atom.solridex.com/ContentType/HTML";
        public const string CDAUriString = "http://atom.solridex.com/ContentType/CDA";
        /// <summary>
        /// These shared instances are what GetUri and GetUriByMimeType return, so callers get the
        /// same Uri object on every call rather than a new one.
        /// </summary>
        public static readonly Uri HTMLUri = new Uri(HTMLUriString);
        public static readonly Uri CDAUri = new Uri(CDAUriString);
        /// <summary>
        /// Codes start at 1, so the 0 that the Try methods return on failure is never a valid code.
        /// </summary>
        public const int HTML = 1;
        public const int CDA = 2;
        /// <summary>
        /// These are stored in lower case, while the ByMimeType lookups upper-case their input and
        /// compare it with upper-case literals. A round trip still works: GetMimeType(HTML) gives
        /// text/html, GetValueByMimeType turns that into TEXT/HTML, and the result is back at 1.
        /// </summary>
        public const string HTMLMediaType = "text/html";
        public const string CDAMediaType = "application/xml";
        /// <summary>
        /// Name matching ignores case through ToUpperInvariant, so html, Html and HTML all return
        /// 1, and the invariant culture keeps that result the same whatever the thread culture is.
        /// A null name throws from the ToUpperInvariant call before the switch is reached.
        /// </summary>
        public static int GetValue(string name)
        {
            switch (name.ToUpperInvariant())
            {
                case "HTML":
                    return HTML;
                case "CDA":
                    return CDA;
                default:
                    throw new ArgumentOutOfRangeException("name");
            }
        }
        /// <summary>
        /// Compares the Uri's ToString text ordinally against the stored strings. A Uri built from
        /// the same string returns its code, but one that differs in path case or has an added
        /// trailing slash falls to the default and throws. A null Uri throws when ToString is
        /// called.
        /// </summary>
        public static int GetValue(Uri uriValue)
        {
            switch (uriValue.ToString())
            {
                case HTMLUriString:
                    return HTML;
                case CDAUriString:
                    return CDA;
                default:
                    throw new ArgumentOutOfRangeException("value");
            }
        }
        /// <summary>
        /// Returns the upper-case short name, which GetValue(string) accepts back, so
        /// GetValue(GetName(2)) is 2.
        /// </summary>
        public static string GetName(int value)
        {
            switch (value)
            {
                case HTML:
                    return "HTML";
                case CDA:
                    return "CDA";
                default:
                    throw new ArgumentOutOfRangeException("value");
            }
        }
        public static string GetName(Uri uriValue)
        {
            switch (uriValue.ToString())
            {
                case HTMLUriString:
                    return "HTML";
                case CDAUriString:
                    return "CDA";
                default:
                    throw new ArgumentOutOfRangeException("value");
            }
        }
        public static Uri GetUri(int value)
        {
            switch (value)
            {
                case HTML:
                    return HTMLUri;
                case CDA:
                    return CDAUri;
                default:
                    throw new ArgumentOutOfRangeException("value");
            }
        }
        public static Uri GetUri(string name)
        {
            switch (name.ToUpperInvariant())
            {
                case "HTML":
                    return HTMLUri;
                case "CDA":
                    return CDAUri;
                default:
                    throw new ArgumentOutOfRangeException("name");
            }
        }
        public static string GetMimeType(int value)
        {
            switch (value)
            {
                case HTML:
                    return HTMLMediaType;
                case CDA:
                    return CDAMediaType;
                default:
                    throw new ArgumentOutOfRangeException("value");
            }
        }
        public static string GetMimeType(Uri uriValue)
        {
            switch (uriValue.ToString())
            {
                case HTMLUriString:
                    return HTMLMediaType;
                case CDAUriString:
                    return CDAMediaType;
                default:
                    throw new ArgumentOutOfRangeException("uriValue");
            }
        }
        /// <summary>
        /// Looks up by media type text without regard to case, so application/xml and
        /// APPLICATION/XML both give CDA, 2. Parameters such as a charset suffix are not stripped,
        /// so text/html with a charset appended falls to the default and throws.
        /// </summary>
        public static int GetValueByMimeType(string mimeType)
        {
            switch (mimeType.ToUpperInvariant())
            {
                case "TEXT/HTML":
                    return HTML;
                case "APPLICATION/XML":
                    return CDA;
                default:
                    throw new ArgumentOutOfRangeException("name");
            }
        }
        public static Uri GetUriByMimeType(string mimeType)
        {
            switch (mimeType.ToUpperInvariant())
            {
                case "TEXT/HTML":
                    return HTMLUri;
                case "APPLICATION/XML":
                    return CDAUri;
                default:
                    throw new ArgumentOutOfRangeException("name");
            }
        }
        /// <summary>
        /// The bare catch turns every exception from GetName into a false result, the out-of-range
        /// default included. name is set to null there because an out parameter must be assigned on
        /// every path.
        /// </summary>
        public static bool TryGetName(int value, out string name)
        {
            try
            {
                name = GetName(value);
                return true;
            }
            catch
            {
                name = null;
                return false;
            }
        }
        /// <summary>
        /// Because the catch takes any exception, a null name also yields false with value 0
        /// instead of propagating; that null makes GetValue throw on ToUpperInvariant.
        /// </summary>
        public static bool TryGetValue(string name, out int value)
        {
            try
            {
                value = GetValue(name);
                return true;
            }
            catch
            {
                value = 0;
                return false;
            }
        }
        public static bool TryGetValue(Uri uri, out int value)
        {
            try
            {
                value = GetValue(uri);
                return true;
            }
            catch
            {
                value = 0;
                return false;
            }
        }
        public static bool TryGetName(Uri uri, out string name)
        {
            try
            {
                name = GetName(uri);
                return true;
            }
            catch
            {
                name = null;
                return false;
            }
        }
        public static bool TryGetUri(int value, out Uri uri)
        {
            try
            {
                uri = GetUri(value);
                return true;
            }
            catch
            {
                uri = null;
                return false;
            }
        }
        public static bool TryGetUri(string name, out Uri uri)
        {
            try
            {
                uri = GetUri(name);
                return true;
            }
            catch
            {
                uri = null;
                return false;
            }
        }
        public static bool TryGetMimeType(int value, out string mimeType)
        {
            try
            {
                mimeType = GetMimeType(value);
                return true;
            }
            catch
            {
                mimeType = null;
                return false;
            }
        }
        public static bool TryGetMimeType(Uri uriValue, out string mimeType)
        {
            try
            {
                mimeType = GetMimeType(uriValue);
                return true;
            }
            catch
            {
                mimeType = null;
                return false;
            }
        }
        public static bool TryGetValueByMimeType(string mimeType, out int value)
        {
            try
            {
                value = GetValueByMimeType(mimeType);
                return true;
            }
            catch
            {
                value = 0;
                return false;
            }
        }
        public static bool TryGetUriByMimeType(string mimeType, out Uri uriValue)
        {
            try
            {
                uriValue = GetUriByMimeType(mimeType);
                return true;
            }
            catch
            {
                uriValue = null;
                return false;
            }
        }
    }
}
