/*
 * Maps each associate delivery type between three forms: an integer code, a name matched without
 * regard to case, and a fixed URI. Each Get method switches on its input and throws
 * ArgumentOutOfRangeException for anything not listed. Each TryGet method wraps one Get method and
 * turns any exception into false with a default out value. The codes, the name labels and the URI
 * strings have to be kept in step across every switch when a type is added.
 */
using System;

namespace Solridex.InScribe.ServiceProxy
{
    public static class AssociateDeliveryTypes
    {
        /// <summary>
        /// These are const strings so the Uri switches can use them as case labels, and the shared
        /// Uri fields below are built from them once.
        /// </summary>
        public const string MailUriString = "http://atom.solridex.com/DeliveryType/Mail";
        public const string FaxUriString = "http://atom.solridex.com/DeliveryType/Fax";
        public const string ReferralUriString = "http://atom.solridex.com/DeliveryType/Referral";
        /// <summary>
        /// GetUri returns these same shared objects on every call, not new Uri instances.
        /// </summary>
        public static readonly Uri MailUri = new Uri(MailUriString);
        public static readonly Uri FaxUri = new Uri(FaxUriString);
        public static readonly Uri ReferralUri = new Uri(ReferralUriString);


        /// <summary>
        /// The codes run from 1 to 3, so GetName and GetUri throw for 0 or any other number.
        /// </summary>
        public const int Mail = 1;
        public const int Fax = 2;
        public const int Referral = 3;
        #region To KeyValue (Guid Value, String Value) Pairs
        public static int GetValue(string name)
        {
            // ToUpperInvariant makes the match ignore case and culture, so "fax" and "Fax" both
            // become "FAX" and return 2. A null name throws NullReferenceException here.
            switch (name.ToUpperInvariant())
            {
                case "MAIL":
                    return Mail;
                case "FAX":
                    return Fax;
                case "REFERRAL":
                    return Referral;
                default:
                    throw new ArgumentOutOfRangeException(nameof(name));
            }
        }

        public static int GetValue(Uri uriValue)
        {
            // The Uri's ToString text is compared exactly with the constant strings. Path casing
            // therefore counts, and an added query, fragment or trailing slash falls to the
            // default and throws. A null uri throws before the switch.
            switch (uriValue.ToString())
            {
                case MailUriString:
                    return Mail;
                case FaxUriString:
                    return Fax;
                case ReferralUriString:
                    return Referral;
                default:
                    throw new ArgumentOutOfRangeException("value");
            }
        }

        /// <summary>
        /// The three names returned here are the same words GetValue(string) accepts, so a code can
        /// go to a name and back to the same code.
        /// </summary>
        public static string GetName(int value)
        {
            switch (value)
            {
                case Mail:
                    return "Mail";
                case Fax:
                    return "Fax";
                case Referral:
                    return "Referral";
                default:
                    throw new ArgumentOutOfRangeException(nameof(value));
            }
        }

        public static string GetName(Uri uriValue)
        {
            switch (uriValue.ToString())
            {
                case MailUriString:
                    return "Mail";
                case FaxUriString:
                    return "Fax";
                case ReferralUriString:
                    return "Referral";
                default:
                    throw new ArgumentOutOfRangeException("value");
            }
        }
        #endregion

        #region To AVRef Values (Uri Value, String Value) Pairs
        /// <summary>
        /// Reverse of GetValue(Uri): for example, 3 gives back the shared ReferralUri instance.
        /// </summary>
        public static Uri GetUri(int value)
        {
            switch (value)
            {
                case Mail:
                    return MailUri;
                case Fax:
                    return FaxUri;
                case Referral:
                    return ReferralUri;
                default:
                    throw new ArgumentOutOfRangeException(nameof(value));
            }
        }

        public static Uri GetUri(string name)
        {
            switch (name.ToUpperInvariant())
            {
                case "MAIL":
                    return MailUri;
                case "FAX":
                    return FaxUri;
                case "REFERRAL":
                    return ReferralUri;
                default:
                    throw new ArgumentOutOfRangeException("name");
            }
        }
        #endregion

        #region TryGetXXXXX
        /// <summary>
        /// The bare catch swallows every exception, including the NullReferenceException from a
        /// null argument. So no TryGet method here throws; each reports false with a null or zero
        /// out value.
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

        public static bool TryGetValue(string name, out int value)
        {
            try
            {
                value = GetValue(name);
                return true;
            }
            catch
            {
                // Zero is not one of the defined codes, so the value left after a false result
                // cannot be mistaken for a real delivery type.
                value = default(int);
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
                value = default(int);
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
        #endregion
    }
}
