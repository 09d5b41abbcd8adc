using System.Collections.Generic;

namespace Solridex.Core
{
    /// <summary>
    /// Formats a clinician's name from its parts, for lists and signatures. Both forms give null
    /// when the first, middle and last names are all empty, so callers fall back to the stored
    /// full name.
    /// </summary>
    public static class NameExtensions
    {
        /// <summary>
        /// First-name-first: "John A Smith Jr", or "John A Smith, Jr" with useCommaBeforeSuffix.
        /// </summary>
        public static string GetClinicianFullName(string firstName, string middleName, string lastName, string suffix, bool useCommaBeforeSuffix)
        {
            if (IsEmpty(firstName) && IsEmpty(middleName) && IsEmpty(lastName))
            {
                return null;
            }

            var name = Join(" ", firstName, middleName, lastName);
            return AppendSuffix(name, suffix, useCommaBeforeSuffix);
        }

        /// <summary>
        /// Last-name-first, so lists sort by last name: "Smith Jr, John A", or "Smith, Jr, John A"
        /// with useCommaBeforeSuffix.
        /// </summary>
        public static string GetClinicianByLastNameAndFirstName(string firstName, string middleName, string lastName, string suffix, bool useCommaBeforeSuffix)
        {
            if (IsEmpty(firstName) && IsEmpty(middleName) && IsEmpty(lastName))
            {
                return null;
            }

            var last = AppendSuffix(IsEmpty(lastName) ? null : lastName.Trim(), suffix, useCommaBeforeSuffix);
            return Join(", ", last, Join(" ", firstName, middleName));
        }

        private static string AppendSuffix(string name, string suffix, bool useCommaBeforeSuffix)
        {
            if (IsEmpty(suffix))
            {
                return name;
            }

            return Join(useCommaBeforeSuffix ? ", " : " ", name, suffix);
        }

        /// <summary>
        /// Joins the non-empty parts, trimmed; null when there are none.
        /// </summary>
        private static string Join(string separator, params string[] parts)
        {
            var present = new List<string>();
            foreach (var part in parts)
            {
                if (!IsEmpty(part))
                {
                    present.Add(part.Trim());
                }
            }

            return present.Count == 0 ? null : string.Join(separator, present);
        }

        private static bool IsEmpty(string value)
        {
            return string.IsNullOrWhiteSpace(value);
        }
    }
}
