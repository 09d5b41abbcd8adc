/*
 * Maps each character count type between an integer code, a name matched without regard to case,
 * and a fixed URI. The Get methods switch on their input and throw ArgumentOutOfRangeException for
 * anything not listed. The TryGet methods call them, catch every exception and return false with a
 * default out value. A new type needs its constant, its URI string and a case in all six switches.
 */
using System;

namespace Solridex.InScribe.ServiceProxy
{
    public static class CharacterCountTypes
    {
        /// <summary>
        /// These are const so they can act as case labels in the Uri switches. The Uri fields below
        /// are built from them once when the class initializes.
        /// </summary>
        public const string AllCharactersUriString = "http://atom.solridex.com/CharacterCountType/AllCharacters";
        public const string VisibleBlackCharactersUriString = "http://atom.solridex.com/CharacterCountType/VisibleBlackCharacters";
        /// <summary>
        /// These are shared instances, so every GetUri call for the same code returns the same
        /// object.
        /// </summary>
        public static readonly Uri AllCharactersUri = new Uri(AllCharactersUriString);
        public static readonly Uri VisibleBlackCharactersUri = new Uri(VisibleBlackCharactersUriString);


        /// <summary>
        /// Only 1 and 2 are defined, so any other int, 0 included, makes GetName and GetUri throw.
        /// </summary>
        public const int AllCharacters = 1;
        public const int VisibleBlackCharacters = 2;
        #region To KeyValue (Guid Value, String Value) Pairs
        public static int GetValue(string name)
        {
            // The name is upper-cased with the invariant culture before matching. For example,
            // "visibleBlackCharacters" becomes "VISIBLEBLACKCHARACTERS" and returns 2. A spaced
            // form such as "All Characters" does not match and throws. A null name throws
            // NullReferenceException.
            switch (name.ToUpperInvariant())
            {
                case "ALLCHARACTERS":
                    return AllCharacters;
                case "VISIBLEBLACKCHARACTERS":
                    return VisibleBlackCharacters;
                default:
                    throw new ArgumentOutOfRangeException(nameof(name));
            }
        }

        public static int GetValue(Uri uriValue)
        {
            // The Uri's ToString text must equal a constant exactly. A different path case, a
            // trailing slash or a query falls to the default and throws.
            switch (uriValue.ToString())
            {
                case AllCharactersUriString:
                    return AllCharacters;
                case VisibleBlackCharactersUriString:
                    return VisibleBlackCharacters;
                default:
                    throw new ArgumentOutOfRangeException("value");
            }
        }

        /// <summary>
        /// The returned names match the GetValue(string) labels once upper-cased, so a name from
        /// here converts back to the same code.
        /// </summary>
        public static string GetName(int value)
        {
            switch (value)
            {
                case AllCharacters:
                    return "AllCharacters";
                case VisibleBlackCharacters:
                    return "VisibleBlackCharacters";
                default:
                    throw new ArgumentOutOfRangeException(nameof(value));
            }
        }

        public static string GetName(Uri uriValue)
        {
            switch (uriValue.ToString())
            {
                case AllCharactersUriString:
                    return "AllCharacters";
                case VisibleBlackCharactersUriString:
                    return "VisibleBlackCharacters";
                default:
                    throw new ArgumentOutOfRangeException("value");
            }
        }
        #endregion

        #region To AVRef Values (Uri Value, String Value) Pairs
        /// <summary>
        /// Returns the shared field instead of a new Uri, so the result can be compared by
        /// reference with AllCharactersUri or VisibleBlackCharactersUri.
        /// </summary>
        public static Uri GetUri(int value)
        {
            switch (value)
            {
                case AllCharacters:
                    return AllCharactersUri;
                case VisibleBlackCharacters:
                    return VisibleBlackCharactersUri;
                default:
                    throw new ArgumentOutOfRangeException(nameof(value));
            }
        }

        public static Uri GetUri(string name)
        {
            switch (name.ToUpperInvariant())
            {
                case "ALLCHARACTERS":
                    return AllCharactersUri;
                case "VISIBLEBLACKCHARACTERS":
                    return VisibleBlackCharactersUri;
                default:
                    throw new ArgumentOutOfRangeException("name");
            }
        }
        #endregion

        #region TryGetXXXXX
        /// <summary>
        /// The bare catch also traps the NullReferenceException from a null argument, so none of
        /// these wrappers throws. Each signals failure only through false and a null or zero out
        /// value.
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
                // 0 is not a defined code, so the value left after a false result cannot be
                // confused with a real count type.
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
