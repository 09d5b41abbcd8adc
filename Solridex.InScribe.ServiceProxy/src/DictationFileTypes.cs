/*
 * Translates among ten dictation audio formats in four forms: integer code 1 to 10, short name,
 * URI and media type. The Get methods are direct switches from one form to another and throw
 * ArgumentOutOfRangeException on anything unlisted. The Try methods call the matching Get inside a
 * catch-all and report false with 0 or null instead. The only state is the constants and the Uri
 * fields built once at type initialization, so each format must appear in every switch with the
 * same pairing, or a conversion through one form will disagree with another.
 */
using System;
using System.Xml.Serialization;

namespace Solridex.InScribe.ServiceProxy
{
    public static class DictationFileTypes
    {
        /// <summary>
        /// Kept as const text because switch cases need compile-time constants. GetValue, GetName
        /// and GetMimeType taking a Uri switch on these exact strings, so any edit here changes
        /// which Uri inputs are accepted.
        /// </summary>
        public const string MP3UriString = "http://atom.solridex.com/DictationFileType/MP3";
        public const string WAVUriString = "http://atom.solridex.com/DictationFileType/WAV";
        public const string VOXUriString = "http://atom.solridex.com/DictationFileType/VOX";
        public const string DSSUriString = "http://atom.solridex.com/DictationFileType/DSS";
        public const string DS2UriString = "http://atom.solridex.com/DictationFileType/DS2";
        public const string WMAUriString = "http://atom.solridex.com/DictationFileType/WMA";
        public const string AMRUriString = "http://atom.solridex.com/DictationFileType/AMR";
        public const string SRIUriString = "http://atom.solridex.com/DictationFileType/SRI";
        public const string MSVUriString = "http://atom.solridex.com/DictationFileType/MSV";
        public const string M4AUriString = "http://atom.solridex.com/DictationFileType/M4A";
        /// <summary>
        /// Built once from the const text above and returned by the GetUri methods, so repeated
        /// lookups hand back the same Uri instance.
        /// </summary>
        public static readonly Uri MP3Uri = new Uri(MP3UriString);
        public static readonly Uri WAVUri = new Uri(WAVUriString);
        public static readonly Uri VOXUri = new Uri(VOXUriString);
        public static readonly Uri DSSUri = new Uri(DSSUriString);
        public static readonly Uri DS2Uri = new Uri(DS2UriString);
        public static readonly Uri WMAUri = new Uri(WMAUriString);
        public static readonly Uri AMRUri = new Uri(AMRUriString);
        public static readonly Uri SRIUri = new Uri(SRIUriString);
        public static readonly Uri MSVUri = new Uri(MSVUriString);
        public static readonly Uri M4AUri = new Uri(M4AUriString);
        /// <summary>
        /// Codes run 1 to 10 with no gaps, and 0 is left unused, so the 0 written by a failing Try
        /// method cannot be mistaken for a format.
        /// </summary>
        public const int MP3 = 1;
        public const int WAV = 2;
        public const int VOX = 3;
        public const int DSS = 4;
        public const int DS2 = 5;
        public const int WMA = 6;
        public const int AMR = 7;
        public const int SRI = 8;
        public const int MSV = 9;
        public const int M4A = 10;
        /// <summary>
        /// These are kept upper case because GetValueByMimeType and GetUriByMimeType upper-case
        /// their input and then compare it with these constants, so a lower-case constant here
        /// could never match. The same strings are what GetMimeType returns, so callers get
        /// AUDIO/X-WAV, for example, rather than a lower-case form.
        /// </summary>
        public const string MP3MediaType = "AUDIO/MPEG";
        public const string WAVMediaType = "AUDIO/X-WAV";
        public const string VOXMediaType = "AUDIO/X-VOX";
        public const string DSSMediaType = "AUDIO/X-DSS";
        public const string DS2MediaType = "AUDIO/X-DS2";
        public const string WMAMediaType = "AUDIO/X-MS-WMA";
        public const string AMRMediaType = "AUDIO/AMR";
        public const string SRIMediaType = "AUDIO/X-SRI";
        public const string MSVMediaType = "AUDIO/X-MSV";
        public const string M4AMediaType = "AUDIO/MP4A-LATM";
        /// <summary>
        /// Upper-cases the name with the invariant culture before matching, so wav and Wav both
        /// return 2 whatever the current culture is. A null name throws a NullReferenceException
        /// from that call before the switch.
        /// </summary>
        public static int GetValue(string name)
        {
            switch (name.ToUpperInvariant())
            {
                case "MP3":
                    return MP3;
                case "WAV":
                    return WAV;
                case "VOX":
                    return VOX;
                case "DSS":
                    return DSS;
                case "DS2":
                    return DS2;
                case "WMA":
                    return WMA;
                case "AMR":
                    return AMR;
                case "SRI":
                    return SRI;
                case "MSV":
                    return MSV;
                case "M4A":
                    return M4A;
                default:
                    throw new ArgumentOutOfRangeException("name");
            }
        }
        /// <summary>
        /// Matches the Uri by its ToString text with an exact, case-sensitive comparison. A Uri
        /// made from the WAV URI string returns 2, while the same text with a trailing slash or a
        /// different path case throws.
        /// </summary>
        public static int GetValue(Uri uriValue)
        {
            switch (uriValue.ToString())
            {
                case MP3UriString:
                    return MP3;
                case WAVUriString:
                    return WAV;
                case VOXUriString:
                    return VOX;
                case DSSUriString:
                    return DSS;
                case DS2UriString:
                    return DS2;
                case WMAUriString:
                    return WMA;
                case AMRUriString:
                    return AMR;
                case SRIUriString:
                    return SRI;
                case MSVUriString:
                    return MSV;
                case M4AUriString:
                    return M4A;
                default:
                    throw new ArgumentOutOfRangeException("value");
            }
        }
        /// <summary>
        /// Returns the short name in the same upper case that GetValue(string) expects, so
        /// GetValue(GetName(n)) returns n for each n from 1 to 10.
        /// </summary>
        public static string GetName(int value)
        {
            switch (value)
            {
                case MP3:
                    return "MP3";
                case WAV:
                    return "WAV";
                case VOX:
                    return "VOX";
                case DSS:
                    return "DSS";
                case DS2:
                    return "DS2";
                case WMA:
                    return "WMA";
                case AMR:
                    return "AMR";
                case SRI:
                    return "SRI";
                case MSV:
                    return "MSV";
                case M4A:
                    return "M4A";
                default:
                    throw new ArgumentOutOfRangeException("value");
            }
        }
        /// <summary>
        /// Same lookup as GetValue(Uri) but yields the short name; an unmatched or null Uri throws
        /// in the same way.
        /// </summary>
        public static string GetName(Uri uriValue)
        {
            switch (uriValue.ToString())
            {
                case MP3UriString:
                    return "MP3";
                case WAVUriString:
                    return "WAV";
                case VOXUriString:
                    return "VOX";
                case DSSUriString:
                    return "DSS";
                case DS2UriString:
                    return "DS2";
                case WMAUriString:
                    return "WMA";
                case AMRUriString:
                    return "AMR";
                case SRIUriString:
                    return "SRI";
                case MSVUriString:
                    return "MSV";
                case M4AUriString:
                    return "M4A";
                default:
                    throw new ArgumentOutOfRangeException("value");
            }
        }
        /// <summary>
        /// The inverse of GetValue(Uri): returns the cached Uri field for a code, so
        /// GetValue(GetUri(7)) is 7.
        /// </summary>
        public static Uri GetUri(int value)
        {
            switch (value)
            {
                case MP3:
                    return MP3Uri;
                case WAV:
                    return WAVUri;
                case VOX:
                    return VOXUri;
                case DSS:
                    return DSSUri;
                case DS2:
                    return DS2Uri;
                case WMA:
                    return WMAUri;
                case AMR:
                    return AMRUri;
                case SRI:
                    return SRIUri;
                case MSV:
                    return MSVUri;
                case M4A:
                    return M4AUri;
                default:
                    throw new ArgumentOutOfRangeException("value");
            }
        }
        public static Uri GetUri(string name)
        {
            switch (name.ToUpperInvariant())
            {
                case "MP3":
                    return MP3Uri;
                case "WAV":
                    return WAVUri;
                case "VOX":
                    return VOXUri;
                case "DSS":
                    return DSSUri;
                case "DS2":
                    return DS2Uri;
                case "WMA":
                    return WMAUri;
                case "AMR":
                    return AMRUri;
                case "SRI":
                    return SRIUri;
                case "MSV":
                    return MSVUri;
                case "M4A":
                    return M4AUri;
                default:
                    throw new ArgumentOutOfRangeException("name");
            }
        }
        /// <summary>
        /// Returns the media type for a code in the upper-case form stored in the constants; for
        /// instance, 10 gives AUDIO/MP4A-LATM.
        /// </summary>
        public static string GetMimeType(int value)
        {
            switch (value)
            {
                case MP3:
                    return MP3MediaType;
                case WAV:
                    return WAVMediaType;
                case VOX:
                    return VOXMediaType;
                case DSS:
                    return DSSMediaType;
                case DS2:
                    return DS2MediaType;
                case WMA:
                    return WMAMediaType;
                case AMR:
                    return AMRMediaType;
                case SRI:
                    return SRIMediaType;
                case MSV:
                    return MSVMediaType;
                case M4A:
                    return M4AMediaType;
                default:
                    throw new ArgumentOutOfRangeException("value");
            }
        }
        /// <summary>
        /// Uses the same exact Uri text match as GetValue(Uri) and returns the upper-case media
        /// type, so the WAV URI yields AUDIO/X-WAV.
        /// </summary>
        public static string GetMimeType(Uri uriValue)
        {
            switch (uriValue.ToString())
            {
                case MP3UriString:
                    return MP3MediaType;
                case WAVUriString:
                    return WAVMediaType;
                case VOXUriString:
                    return VOXMediaType;
                case DSSUriString:
                    return DSSMediaType;
                case DS2UriString:
                    return DS2MediaType;
                case WMAUriString:
                    return WMAMediaType;
                case AMRUriString:
                    return AMRMediaType;
                case SRIUriString:
                    return SRIMediaType;
                case MSVUriString:
                    return MSVMediaType;
                case M4AUriString:
                    return M4AMediaType;
                default:
                    throw new ArgumentOutOfRangeException("uriValue");
            }
        }
        /// <summary>
        /// Trace: audio/x-ms-wma is upper-cased to AUDIO/X-MS-WMA, matches WMAMediaType and returns
        /// 6. Parameters after a semicolon and surrounding spaces are not trimmed, so such input
        /// falls to the default and throws.
        /// </summary>
        public static int GetValueByMimeType(string mimeType)
        {
            switch (mimeType.ToUpperInvariant())
            {
                case MP3MediaType:
                    return MP3;
                case WAVMediaType:
                    return WAV;
                case VOXMediaType:
                    return VOX;
                case DSSMediaType:
                    return DSS;
                case DS2MediaType:
                    return DS2;
                case WMAMediaType:
                    return WMA;
                case AMRMediaType:
                    return AMR;
                case SRIMediaType:
                    return SRI;
                case MSVMediaType:
                    return MSV;
                case M4AMediaType:
                    return M4A;
                default:
                    throw new ArgumentOutOfRangeException("name");
            }
        }
        /// <summary>
        /// Same matching as GetValueByMimeType but returns the cached Uri, so audio/amr yields
        /// AMRUri.
        /// </summary>
        public static Uri GetUriByMimeType(string mimeType)
        {
            switch (mimeType.ToUpperInvariant())
            {
                case MP3MediaType:
                    return MP3Uri;
                case WAVMediaType:
                    return WAVUri;
                case VOXMediaType:
                    return VOXUri;
                case DSSMediaType:
                    return DSSUri;
                case DS2MediaType:
                    return DS2Uri;
                case WMAMediaType:
                    return WMAUri;
                case AMRMediaType:
                    return AMRUri;
                case SRIMediaType:
                    return SRIUri;
                case MSVMediaType:
                    return MSVUri;
                case M4AMediaType:
                    return M4AUri;
                default:
                    throw new ArgumentOutOfRangeException("name");
            }
        }
        /// <summary>
        /// Catches every exception from GetName, so any code outside 1 to 10, such as 0 or 11,
        /// returns false with name set to null.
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
        /// A null or unknown name returns false and value 0, because the catch also swallows the
        /// exception ToUpperInvariant raises on null.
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
        /// <summary>
        /// Same pattern for Uri input: a null Uri fails inside GetValue and is reported as false
        /// rather than thrown.
        /// </summary>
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
        /// <summary>
        /// A code outside 1 to 10 returns false and a null Uri.
        /// </summary>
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
        /// <summary>
        /// On success mimeType is one of the upper-case constants; on failure it is null.
        /// </summary>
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
        /// <summary>
        /// Wraps GetValueByMimeType; on any failure value is 0, which no format uses.
        /// </summary>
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
        /// <summary>
        /// Wraps GetUriByMimeType; an unknown or null media type gives false and a null Uri.
        /// </summary>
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
