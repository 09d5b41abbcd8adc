/*
 * Converts twenty application identifiers among three forms: integer code, name and URI, with no
 * media type mapping. Get methods switch from one form to another and throw
 * ArgumentOutOfRangeException for anything outside the table. Try methods wrap them in a catch-all
 * and return false with 0 or null. The constants and the Uri fields built at type initialization
 * are the only state, and the code, URI and name of each entry must stay paired in every switch
 * for conversions to round-trip.
 */
using System;
using System.Xml.Serialization;

namespace Solridex.InScribe.ServiceProxy
{
    public static class InTrackApplications
    {
        /// <summary>
        /// Each URI string ends in a path segment equal to the entry's integer code; the Billing
        /// string, for example, ends in 19, and Billing is 19. That pairing holds for all twenty
        /// entries, but nothing parses the number, because GetValue(Uri) matches whole strings, so
        /// a changed code needs its URI text changed by hand. They are const because the Uri
        /// switches need compile-time case labels.
        /// </summary>
        public const string InSyncUriString = "http://atom.solridex.com/InTrack/Application/1";
        public const string InScribeUriString = "http://atom.solridex.com/InTrack/Application/2";
        public const string InCommandUriString = "http://atom.solridex.com/InTrack/Application/3";
        public const string InQuiryUriString = "http://atom.solridex.com/InTrack/Application/4";
        public const string WebPageUriString = "http://atom.solridex.com/InTrack/Application/5";
        public const string InterfacingUriString = "http://atom.solridex.com/InTrack/Application/6";
        public const string PerformanceUriString = "http://atom.solridex.com/InTrack/Application/7";
        public const string InVisionUriString = "http://atom.solridex.com/InTrack/Application/8";
        public const string PrintTemplatesUriString = "http://atom.solridex.com/InTrack/Application/9";
        public const string ShadowScribeUriString = "http://atom.solridex.com/InTrack/Application/10";
        public const string EditorUriString = "http://atom.solridex.com/InTrack/Application/11";
        public const string MobileiPhoneUriString = "http://atom.solridex.com/InTrack/Application/12";
        public const string MobileAndroidUriString = "http://atom.solridex.com/InTrack/Application/13";
        public const string ShadowLinkUriString = "http://atom.solridex.com/InTrack/Application/14";
        public const string ShadowPrintUriString = "http://atom.solridex.com/InTrack/Application/15";
        public const string VRStyleSheetsUriString = "http://atom.solridex.com/InTrack/Application/16";
        /// <summary>
        /// Billing and Faxing are declared before InTouch and Other but carry the higher numbers 19
        /// and 20. Declaration order has no effect, since every lookup switches on the values
        /// themselves.
        /// </summary>
        public const string BillingUriString = "http://atom.solridex.com/InTrack/Application/19";
        public const string FaxingUriString = "http://atom.solridex.com/InTrack/Application/20";
        public const string InTouchUriString = "http://atom.solridex.com/InTrack/Application/17";
        public const string OtherUriString = "http://atom.solridex.com/InTrack/Application/18";
        /// <summary>
        /// Created once from the strings above at type initialization and returned by both GetUri
        /// overloads, so callers share the same Uri objects.
        /// </summary>
        public static readonly Uri InSyncUri = new Uri(InSyncUriString);
        public static readonly Uri InScribeUri = new Uri(InScribeUriString);
        public static readonly Uri InCommandUri = new Uri(InCommandUriString);
        public static readonly Uri InQuiryUri = new Uri(InQuiryUriString);
        public static readonly Uri WebPageUri = new Uri(WebPageUriString);
        public static readonly Uri InterfacingUri = new Uri(InterfacingUriString);
        public static readonly Uri PerformanceUri = new Uri(PerformanceUriString);
        public static readonly Uri InVisionUri = new Uri(InVisionUriString);
        public static readonly Uri PrintTemplatesUri = new Uri(PrintTemplatesUriString);
        public static readonly Uri ShadowScribeUri = new Uri(ShadowScribeUriString);
        public static readonly Uri EditorUri = new Uri(EditorUriString);
        public static readonly Uri MobileiPhoneUri = new Uri(MobileiPhoneUriString);
        public static readonly Uri MobileAndroidUri = new Uri(MobileAndroidUriString);
        public static readonly Uri ShadowLinkUri = new Uri(ShadowLinkUriString);
        public static readonly Uri ShadowPrintUri = new Uri(ShadowPrintUriString);
        public static readonly Uri VRStyleSheetsUri = new Uri(VRStyleSheetsUriString);
        public static readonly Uri BillingUri = new Uri(BillingUriString);
        public static readonly Uri FaxingUri = new Uri(FaxingUriString);
        public static readonly Uri InTouchUri = new Uri(InTouchUriString);
        public static readonly Uri OtherUri = new Uri(OtherUriString);
        /// <summary>
        /// Codes cover 1 through 20 with none repeated, which the switches depend on, since C#
        /// rejects duplicate case labels at compile time. 0 is not a code, so it serves as the
        /// failure result of the Try methods.
        /// </summary>
        public const int InSync = 1;
        public const int InScribe = 2;
        public const int InCommand = 3;
        public const int InQuiry = 4;
        public const int WebPage = 5;
        public const int Interfacing = 6;
        public const int Performance = 7;
        public const int InVision = 8;
        public const int PrintTemplates = 9;
        public const int ShadowScribe = 10;
        public const int Editor = 11;
        public const int MobileiPhone = 12;
        public const int MobileAndroid = 13;
        public const int ShadowLink = 14;
        public const int ShadowPrint = 15;
        public const int VRStyleSheets = 16;
        public const int Billing = 19;
        public const int Faxing = 20;
        public const int InTouch = 17;
        public const int Other = 18;
        /// <summary>
        /// Upper-cases the input with the invariant culture and compares it with upper-case
        /// literals, so billing, Billing and BILLING all give 19. The invariant culture matters
        /// here because culture-sensitive upper-casing could turn the i in billing into a dotted
        /// capital in some cultures and miss the match. A null name throws from ToUpperInvariant.
        /// </summary>
        public static int GetValue(string name)
        {
            switch (name.ToUpperInvariant())
            {
                case "INSYNC":
                    return InSync;
                case "INSCRIBE":
                    return InScribe;
                case "INCOMMAND":
                    return InCommand;
                case "INQUIRY":
                    return InQuiry;
                case "WEBPAGE":
                    return WebPage;
                case "INTERFACING":
                    return Interfacing;
                case "PERFORMANCE":
                    return Performance;
                case "INVISION":
                    return InVision;
                case "PRINTTEMPLATES":
                    return PrintTemplates;
                case "SHADOWSCRIBE":
                    return ShadowScribe;
                case "EDITOR":
                    return Editor;
                case "MOBILEIPHONE":
                    return MobileiPhone;
                case "MOBILEANDROID":
                    return MobileAndroid;
                case "SHADOWLINK":
                    return ShadowLink;
                case "SHADOWPRINT":
                    return ShadowPrint;
                case "VRSTYLESHEETS":
                    return VRStyleSheets;
                case "BILLING":
                    return Billing;
                case "FAXING":
                    return Faxing;
                case "INTOUCH":
                    return InTouch;
                case "OTHER":
                    return Other;
                default:
                    throw new ArgumentOutOfRangeException("name");
            }
        }
        /// <summary>
        /// Switches on the Uri's ToString text with exact, case-sensitive string equality. A Uri
        /// built from the Editor string returns 11, while one with an extra trailing slash or a
        /// path that differs in case falls to the default and throws.
        /// </summary>
        public static int GetValue(Uri uriValue)
        {
            switch (uriValue.ToString())
            {
                case InSyncUriString:
                    return InSync;
                case InScribeUriString:
                    return InScribe;
                case InCommandUriString:
                    return InCommand;
                case InQuiryUriString:
                    return InQuiry;
                case WebPageUriString:
                    return WebPage;
                case InterfacingUriString:
                    return Interfacing;
                case PerformanceUriString:
                    return Performance;
                case InVisionUriString:
                    return InVision;
                case PrintTemplatesUriString:
                    return PrintTemplates;
                case ShadowScribeUriString:
                    return ShadowScribe;
                case EditorUriString:
                    return Editor;
                case MobileiPhoneUriString:
                    return MobileiPhone;
                case MobileAndroidUriString:
                    return MobileAndroid;
                case ShadowLinkUriString:
                    return ShadowLink;
                case ShadowPrintUriString:
                    return ShadowPrint;
                case VRStyleSheetsUriString:
                    return VRStyleSheets;
                // Cases follow declaration order rather than numeric order; the result is the same
                // either way, since each case matches one exact string.
                case BillingUriString:
                    return Billing;
                case FaxingUriString:
                    return Faxing;
                case InTouchUriString:
                    return InTouch;
                case OtherUriString:
                    return Other;
                default:
                    throw new ArgumentOutOfRangeException("value");
            }
        }
        /// <summary>
        /// Returns the name in mixed case, for example InQuiry for 4, which differs from the
        /// upper-case literals GetValue(string) switches on. The round trip still works because
        /// GetValue upper-cases its input first.
        /// </summary>
        public static string GetName(int value)
        {
            switch (value)
            {
                case InSync:
                    return "InSync";
                case InScribe:
                    return "InScribe";
                case InCommand:
                    return "InCommand";
                case InQuiry:
                    return "InQuiry";
                case WebPage:
                    return "WebPage";
                case Interfacing:
                    return "Interfacing";
                case Performance:
                    return "Performance";
                case InVision:
                    return "InVision";
                case PrintTemplates:
                    return "PrintTemplates";
                case ShadowScribe:
                    return "ShadowScribe";
                case Editor:
                    return "Editor";
                case MobileiPhone:
                    return "MobileiPhone";
                case MobileAndroid:
                    return "MobileAndroid";
                case ShadowLink:
                    return "ShadowLink";
                case ShadowPrint:
                    return "ShadowPrint";
                case VRStyleSheets:
                    return "VRStyleSheets";
                case Billing:
                    return "Billing";
                case Faxing:
                    return "Faxing";
                case InTouch:
                    return "InTouch";
                case Other:
                    return "Other";
                default:
                    throw new ArgumentOutOfRangeException("value");
            }
        }
        /// <summary>
        /// Same Uri matching as GetValue(Uri), returning the mixed-case name; a null or unlisted
        /// Uri throws.
        /// </summary>
        public static string GetName(Uri uriValue)
        {
            switch (uriValue.ToString())
            {
                case InSyncUriString:
                    return "InSync";
                case InScribeUriString:
                    return "InScribe";
                case InCommandUriString:
                    return "InCommand";
                case InQuiryUriString:
                    return "InQuiry";
                case WebPageUriString:
                    return "WebPage";
                case InterfacingUriString:
                    return "Interfacing";
                case PerformanceUriString:
                    return "Performance";
                case InVisionUriString:
                    return "InVision";
                case PrintTemplatesUriString:
                    return "PrintTemplates";
                case ShadowScribeUriString:
                    return "ShadowScribe";
                case EditorUriString:
                    return "Editor";
                case MobileiPhoneUriString:
                    return "MobileiPhone";
                case MobileAndroidUriString:
                    return "MobileAndroid";
                case ShadowLinkUriString:
                    return "ShadowLink";
                case ShadowPrintUriString:
                    return "ShadowPrint";
                case VRStyleSheetsUriString:
                    return "VRStyleSheets";
                case BillingUriString:
                    return "Billing";
                case FaxingUriString:
                    return "Faxing";
                case InTouchUriString:
                    return "InTouch";
                case OtherUriString:
                    return "Other";
                default:
                    throw new ArgumentOutOfRangeException("value");
            }
        }
        /// <summary>
        /// Returns the cached Uri field for a code; any int outside 1 to 20 throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static Uri GetUri(int value)
        {
            switch (value)
            {
                case InSync:
                    return InSyncUri;
                case InScribe:
                    return InScribeUri;
                case InCommand:
                    return InCommandUri;
                case InQuiry:
                    return InQuiryUri;
                case WebPage:
                    return WebPageUri;
                case Interfacing:
                    return InterfacingUri;
                case Performance:
                    return PerformanceUri;
                case InVision:
                    return InVisionUri;
                case PrintTemplates:
                    return PrintTemplatesUri;
                case ShadowScribe:
                    return ShadowScribeUri;
                case Editor:
                    return EditorUri;
                case MobileiPhone:
                    return MobileiPhoneUri;
                case MobileAndroid:
                    return MobileAndroidUri;
                case ShadowLink:
                    return ShadowLinkUri;
                case ShadowPrint:
                    return ShadowPrintUri;
                case VRStyleSheets:
                    return VRStyleSheetsUri;
                case Billing:
                    return BillingUri;
                case Faxing:
                    return FaxingUri;
                case InTouch:
                    return InTouchUri;
                case Other:
                    return OtherUri;
                default:
                    throw new ArgumentOutOfRangeException("value");
            }
        }
        /// <summary>
        /// A case-insensitive name-to-Uri lookup built on the same upper-cased literals as
        /// GetValue(string), so an entry added there must be added here too.
        /// </summary>
        public static Uri GetUri(string name)
        {
            switch (name.ToUpperInvariant())
            {
                case "INSYNC":
                    return InSyncUri;
                case "INSCRIBE":
                    return InScribeUri;
                case "INCOMMAND":
                    return InCommandUri;
                case "INQUIRY":
                    return InQuiryUri;
                case "WEBPAGE":
                    return WebPageUri;
                case "INTERFACING":
                    return InterfacingUri;
                case "PERFORMANCE":
                    return PerformanceUri;
                case "INVISION":
                    return InVisionUri;
                case "PRINTTEMPLATES":
                    return PrintTemplatesUri;
                case "SHADOWSCRIBE":
                    return ShadowScribeUri;
                case "EDITOR":
                    return EditorUri;
                case "MOBILEIPHONE":
                    return MobileiPhoneUri;
                case "MOBILEANDROID":
                    return MobileAndroidUri;
                case "SHADOWLINK":
                    return ShadowLinkUri;
                case "SHADOWPRINT":
                    return ShadowPrintUri;
                case "VRSTYLESHEETS":
                    return VRStyleSheetsUri;
                case "BILLING":
                    return BillingUri;
                case "FAXING":
                    return FaxingUri;
                case "INTOUCH":
                    return InTouchUri;
                case "OTHER":
                    return OtherUri;
                default:
                    throw new ArgumentOutOfRangeException("name");
            }
        }
        /// <summary>
        /// The Try methods in this class use a bare catch, so they turn every failure, whether
        /// unknown input or null, into false with a null or 0 out value. The out parameter is
        /// assigned on both paths because C# requires it.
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
        /// TryGetValue("Fax", out v) fails because only the full name Faxing is listed: v becomes 0
        /// and the method returns false.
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
        /// A null Uri, or one whose text differs in any character from the stored strings, returns
        /// false with value 0.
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
        /// <summary>
        /// On success name holds the mixed-case name; otherwise it is null.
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
        /// Codes outside 1 to 20 return false with uri set to null; there is no code 0 or 21.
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
        /// Name lookup is case-insensitive, as in GetUri(string); a null or unknown name returns
        /// false.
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
    }
}
