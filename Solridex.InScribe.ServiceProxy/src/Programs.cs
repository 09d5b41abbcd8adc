/*
 * Translates program identifiers between an integer code, a name matched without regard to case,
 * and a fixed URI. There is one switch per direction, and the TryGet wrappers turn any failure
 * into false. The codes are not contiguous: they run from 1 to 3 and then from 10 to 20, so 4 to 9
 * are rejected like any other unknown code. Name input is matched only against the upper-case
 * literals written in the two string switches. Adding a program means changing the const strings,
 * the Uri fields, the codes and all six switches together, or the conversions drift apart.
 */
using System;

namespace Solridex.InScribe.ServiceProxy
{
    public static class Programs
    {
        /// <summary>
        /// Each URI string is const so the Uri switches can use it as a case label. Two identical
        /// strings would make those switches fail to compile as duplicate labels.
        /// </summary>
        public const string InSyncUriString = "http://atom.solridex.com/Program/InSync";
        public const string InScribeUriString = "http://atom.solridex.com/Program/InScribe";
        public const string SolridexLiteUriString = "http://atom.solridex.com/Program/SolridexLite";
        public const string SolridexMobileforiOSUriString = "http://atom.solridex.com/Program/SolridexMobileforiOS";
        public const string InSyncNETUriString = "http://atom.solridex.com/Program/InSyncNET";
        public const string BranorelMobileforiOSUriString = "http://atom.solridex.com/Program/BranorelMobileforiOS";
        public const string IxteVanMobileforiOSUriString = "http://atom.solridex.com/Program/IxteVanMobileforiOS";
        public const string GMTMobileforiOSUriString = "http://atom.solridex.com/Program/GMTMobileforiOS";
        public const string SRSTxforiOSUriString = "http://atom.solridex.com/Program/SRSTxforiOS";
        public const string SolridexMobileforAndroidUriString = "http://atom.solridex.com/Program/SolridexMobileforAndroid";
        public const string QuavariaforiOSUriString = "http://atom.solridex.com/Program/QuavariaforiOS";
        public const string NuanceClinic360foriOSUriString = "http://atom.solridex.com/Program/NuanceClinic360foriOS";
        public const string InScribeNETUriString = "http://atom.solridex.com/Program/InScribeNET";
        public const string NuanceeScriptionRHforiOSUriString = "http://atom.solridex.com/Program/NuanceeScriptionRHforiOS";
        /// <summary>
        /// Built once from the strings above. GetUri hands out these shared instances, so callers
        /// see the same object each time for a given program.
        /// </summary>
        public static readonly Uri InSyncUri = new Uri(InSyncUriString);
        public static readonly Uri InScribeUri = new Uri(InScribeUriString);
        public static readonly Uri SolridexLiteUri = new Uri(SolridexLiteUriString);
        public static readonly Uri SolridexMobileforiOSUri = new Uri(SolridexMobileforiOSUriString);
        public static readonly Uri InSyncNETUri = new Uri(InSyncNETUriString);
        public static readonly Uri BranorelMobileforiOSUri = new Uri(BranorelMobileforiOSUriString);
        public static readonly Uri IxteVanMobileforiOSUri = new Uri(IxteVanMobileforiOSUriString);
        public static readonly Uri GMTMobileforiOSUri = new Uri(GMTMobileforiOSUriString);
        public static readonly Uri SRSTxforiOSUri = new Uri(SRSTxforiOSUriString);
        public static readonly Uri SolridexMobileforAndroidUri = new Uri(SolridexMobileforAndroidUriString);
        public static readonly Uri QuavariaforiOSUri = new Uri(QuavariaforiOSUriString);
        public static readonly Uri NuanceClinic360foriOSUri = new Uri(NuanceClinic360foriOSUriString);
        public static readonly Uri InScribeNETUri = new Uri(InScribeNETUriString);
        public static readonly Uri NuanceeScriptionRHforiOSUri = new Uri(NuanceeScriptionRHforiOSUriString);


        /// <summary>
        /// The codes jump from 3 to 10 with nothing assigned to 4 through 9. So GetName(5) throws
        /// and TryGetName(5, out n) returns false.
        /// </summary>
        public const int InSync = 1;
        public const int InScribe = 2;
        public const int SolridexLite = 3;
        public const int SolridexMobileforiOS = 10;
        public const int InSyncNET = 11;
        public const int BranorelMobileforiOS = 12;
        public const int IxteVanMobileforiOS = 13;
        public const int GMTMobileforiOS = 14;
        public const int SRSTxforiOS = 15;
        public const int SolridexMobileforAndroid = 16;
        public const int QuavariaforiOS = 17;
        public const int NuanceClinic360foriOS = 18;
        public const int InScribeNET = 19;
        public const int NuanceeScriptionRHforiOS = 20;
        #region To KeyValue (Guid Value, String Value) Pairs
        /// <summary>
        /// Upper-cases the name with the invariant culture and compares it with the literal labels
        /// below. For example, "insyncnet" becomes "INSYNCNET" and returns 11. Matching uses these
        /// labels only, so check them when deciding which strings a caller may send. A null name
        /// throws NullReferenceException, which TryGetValue turns into false.
        /// </summary>
        public static int GetValue(string name)
        {
            switch (name.ToUpperInvariant())
            {
                case "INSYNC":
                    return InSync;
                case "INSCRIBE":
                    return InScribe;
                case "EMDATLITE":
                    return SolridexLite;
                case "EMDATMOBILEFORIOS":
                    return SolridexMobileforiOS;
                case "INSYNCNET":
                    return InSyncNET;
                case "BRANORELMOBILEFORIOS":
                    return BranorelMobileforiOS;
                case "PMCIMOBILEFORIOS":
                    return IxteVanMobileforiOS;
                case "GMTMOBILEFORIOS":
                    return GMTMobileforiOS;
                case "SRSTXFORIOS":
                    return SRSTxforiOS;
                case "EMDATMOBILEFORANDROID":
                    return SolridexMobileforAndroid;
                case "QUAVARIAFORIOS":
                    return QuavariaforiOS;
                case "NUANCECLINIC360FORIOS":
                    return NuanceClinic360foriOS;
                case "INSCRIBENET":
                    return InScribeNET;
                case "NUANCEESCRIPTIONRHFORIOS":
                    return NuanceeScriptionRHforiOS;
                default:
                    // Any text that is not one of the fourteen labels ends here with
                    // ArgumentOutOfRangeException.
                    throw new ArgumentOutOfRangeException(nameof(name));
            }
        }

        /// <summary>
        /// Compares the Uri's ToString text ordinally with each constant, so only an exact match
        /// counts. The InScribeNET string returns 19, but the same address with a trailing slash, a
        /// query or different path casing falls through and throws. A null uri throws
        /// NullReferenceException before the switch is reached.
        /// </summary>
        public static int GetValue(Uri uriValue)
        {
            switch (uriValue.ToString())
            {
                case InSyncUriString:
                    return InSync;
                case InScribeUriString:
                    return InScribe;
                case SolridexLiteUriString:
                    return SolridexLite;
                case SolridexMobileforiOSUriString:
                    return SolridexMobileforiOS;
                case InSyncNETUriString:
                    return InSyncNET;
                case BranorelMobileforiOSUriString:
                    return BranorelMobileforiOS;
                case IxteVanMobileforiOSUriString:
                    return IxteVanMobileforiOS;
                case GMTMobileforiOSUriString:
                    return GMTMobileforiOS;
                case SRSTxforiOSUriString:
                    return SRSTxforiOS;
                case SolridexMobileforAndroidUriString:
                    return SolridexMobileforAndroid;
                case QuavariaforiOSUriString:
                    return QuavariaforiOS;
                case NuanceClinic360foriOSUriString:
                    return NuanceClinic360foriOS;
                case InScribeNETUriString:
                    return InScribeNET;
                case NuanceeScriptionRHforiOSUriString:
                    return NuanceeScriptionRHforiOS;
                default:
                    throw new ArgumentOutOfRangeException("value");
            }
        }

        /// <summary>
        /// Maps a code back to a name that is spelled exactly like its constant's identifier. Codes
        /// outside 1 to 3 and 10 to 20, negatives included, throw.
        /// </summary>
        public static string GetName(int value)
        {
            switch (value)
            {
                case InSync:
                    return "InSync";
                case InScribe:
                    return "InScribe";
                case SolridexLite:
                    return "SolridexLite";
                case SolridexMobileforiOS:
                    return "SolridexMobileforiOS";
                case InSyncNET:
                    return "InSyncNET";
                case BranorelMobileforiOS:
                    return "BranorelMobileforiOS";
                case IxteVanMobileforiOS:
                    return "IxteVanMobileforiOS";
                case GMTMobileforiOS:
                    return "GMTMobileforiOS";
                case SRSTxforiOS:
                    return "SRSTxforiOS";
                case SolridexMobileforAndroid:
                    return "SolridexMobileforAndroid";
                case QuavariaforiOS:
                    return "QuavariaforiOS";
                case NuanceClinic360foriOS:
                    return "NuanceClinic360foriOS";
                case InScribeNET:
                    return "InScribeNET";
                case NuanceeScriptionRHforiOS:
                    return "NuanceeScriptionRHforiOS";
                default:
                    throw new ArgumentOutOfRangeException(nameof(value));
            }
        }

        /// <summary>
        /// Gives the same names as GetName(int), reached through the URI text. Each case pairs a
        /// URI string with the identifier of the constant built from it.
        /// </summary>
        public static string GetName(Uri uriValue)
        {
            switch (uriValue.ToString())
            {
                case InSyncUriString:
                    return "InSync";
                case InScribeUriString:
                    return "InScribe";
                case SolridexLiteUriString:
                    return "SolridexLite";
                case SolridexMobileforiOSUriString:
                    return "SolridexMobileforiOS";
                case InSyncNETUriString:
                    return "InSyncNET";
                case BranorelMobileforiOSUriString:
                    return "BranorelMobileforiOS";
                case IxteVanMobileforiOSUriString:
                    return "IxteVanMobileforiOS";
                case GMTMobileforiOSUriString:
                    return "GMTMobileforiOS";
                case SRSTxforiOSUriString:
                    return "SRSTxforiOS";
                case SolridexMobileforAndroidUriString:
                    return "SolridexMobileforAndroid";
                case QuavariaforiOSUriString:
                    return "QuavariaforiOS";
                case NuanceClinic360foriOSUriString:
                    return "NuanceClinic360foriOS";
                case InScribeNETUriString:
                    return "InScribeNET";
                case NuanceeScriptionRHforiOSUriString:
                    return "NuanceeScriptionRHforiOS";
                default:
                    throw new ArgumentOutOfRangeException("value");
            }
        }
        #endregion

        #region To AVRef Values (Uri Value, String Value) Pairs
        /// <summary>
        /// Returns the shared Uri field for a code. A caller can compare the result by reference
        /// with the public fields, and passing it to GetValue(Uri) gives back the same code.
        /// </summary>
        public static Uri GetUri(int value)
        {
            switch (value)
            {
                case InSync:
                    return InSyncUri;
                case InScribe:
                    return InScribeUri;
                case SolridexLite:
                    return SolridexLiteUri;
                case SolridexMobileforiOS:
                    return SolridexMobileforiOSUri;
                case InSyncNET:
                    return InSyncNETUri;
                case BranorelMobileforiOS:
                    return BranorelMobileforiOSUri;
                case IxteVanMobileforiOS:
                    return IxteVanMobileforiOSUri;
                case GMTMobileforiOS:
                    return GMTMobileforiOSUri;
                case SRSTxforiOS:
                    return SRSTxforiOSUri;
                case SolridexMobileforAndroid:
                    return SolridexMobileforAndroidUri;
                case QuavariaforiOS:
                    return QuavariaforiOSUri;
                case NuanceClinic360foriOS:
                    return NuanceClinic360foriOSUri;
                case InScribeNET:
                    return InScribeNETUri;
                case NuanceeScriptionRHforiOS:
                    return NuanceeScriptionRHforiOSUri;
                default:
                    throw new ArgumentOutOfRangeException(nameof(value));
            }
        }

        /// <summary>
        /// Uses the same upper-case labels as GetValue(string). A name accepted there yields a URI
        /// here, and that URI maps through GetValue(Uri) to the same code.
        /// </summary>
        public static Uri GetUri(string name)
        {
            switch (name.ToUpperInvariant())
            {
                case "INSYNC":
                    return InSyncUri;
                case "INSCRIBE":
                    return InScribeUri;
                case "EMDATLITE":
                    return SolridexLiteUri;
                case "EMDATMOBILEFORIOS":
                    return SolridexMobileforiOSUri;
                case "INSYNCNET":
                    return InSyncNETUri;
                case "BRANORELMOBILEFORIOS":
                    return BranorelMobileforiOSUri;
                case "PMCIMOBILEFORIOS":
                    return IxteVanMobileforiOSUri;
                case "GMTMOBILEFORIOS":
                    return GMTMobileforiOSUri;
                case "SRSTXFORIOS":
                    return SRSTxforiOSUri;
                case "EMDATMOBILEFORANDROID":
                    return SolridexMobileforAndroidUri;
                case "QUAVARIAFORIOS":
                    return QuavariaforiOSUri;
                case "NUANCECLINIC360FORIOS":
                    return NuanceClinic360foriOSUri;
                case "INSCRIBENET":
                    return InScribeNETUri;
                case "NUANCEESCRIPTIONRHFORIOS":
                    return NuanceeScriptionRHforiOSUri;
                default:
                    throw new ArgumentOutOfRangeException("name");
            }
        }
        #endregion

        #region TryGetXXXXX
        /// <summary>
        /// Swallows every exception from GetName. A missing code such as 7 comes back as false and
        /// a null name instead of throwing.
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
        /// A null name and an unknown name both report false with value 0, and no program uses 0 as
        /// a code.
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
                value = default(int);
                return false;
            }
        }

        /// <summary>
        /// A null URI, an unlisted URI and a differently formatted URI all report false with value
        /// 0.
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
                value = default(int);
                return false;
            }
        }

        /// <summary>
        /// Returns false with a null name whenever GetName(Uri) throws, for whatever reason.
        /// </summary>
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
        /// For 0, 4 to 9, negatives or anything above 20, this returns false and a null uri.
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

        /// <summary>
        /// Catches the NullReferenceException from a null name as well as the exception for an
        /// unknown label, and leaves uri null in both cases.
        /// </summary>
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
        #endregion
    }
}
