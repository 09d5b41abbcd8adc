/*
 * Parses INI-style lines into in-memory sections of string key/value pairs, then offers typed
 * readers that convert those strings on request. Load fills the data that every reader uses, and
 * all reads go through ReadString. A missing section or key yields null, and most typed readers
 * also return null when parsing fails.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Media;

namespace Solridex.InScribe.Subsystems.Legacy.Entities
{
    /// <summary>
    /// Encapsulates VC6 .Ini files.
    /// </summary>
    public class IniFile
    {
        /// <summary>
        /// Maps each section name to its key/value pairs, matched case-sensitively by the default
        /// comparer.
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> data;
        public IniFile()
        {
            data = new Dictionary<string, Dictionary<string, string>>();
        }
        public void Load(string filePath)
        {

            // A null or nonexistent path leaves the data unchanged instead of throwing.
            if (filePath != null && File.Exists(filePath))
            {
                using (var reader = new StreamReader(filePath))
                {
                    string section = null;
                    string line;

                    while ((line = reader.ReadLine()) != null)
                    {
                        // Only a ';' in the first column marks a comment, because lines are not
                        // trimmed.
                        if (line.StartsWith(";")) continue;
                        if (line.StartsWith("["))
                        {
                            if (!line.EndsWith("]"))
                                throw new InvalidOperationException("Expected closing bracket");
                            section = line.Substring(1, line.Length - 2);
                            // A repeated section header replaces that section's earlier entries
                            // with an empty dictionary.
                            data[section] = new Dictionary<string, string>();
                            continue;
                        }
                        if (line.Contains("="))
                        {
                            // Splitting into at most two parts keeps later '=' signs in the value:
                            // "a=b=c" gives key "a" and value "b=c". Neither part is trimmed.
                            string[] pair = line.Split(new[] { '=' }, 2, StringSplitOptions.None);
                            string key = pair[0];
                            string value = pair[1];
                            data[section][key] = value;
                            continue;
                        }
                    }
                }
            }
        }
        public string ReadString(string section, string key)
        {
            if (!data.ContainsKey(section))
                return null;
            if (!data[section].ContainsKey(key))
                return null;
            else
                return data[section][key];
        }
        public int? ReadInteger(string section, string key)
        {
            var val = ReadString(section, key);
            if (int.TryParse(val, out int intVal))
                return intVal;
            return null;
        }
        public bool? ReadBoolean(string section, string key)
        {
            var val = ReadString(section, key);
            if (val == null)
                return null;
            if (bool.TryParse(val, out bool boolVal))
                return boolVal;
            // Text that is neither "true"/"false" in any case nor "1" reads as false, so "yes"
            // gives false.
            if (val == "1")
                return true;
            return false;
        }
        public double? ReadDouble(string section, string key)
        {
            var val = ReadString(section, key);
            // Invariant culture makes '.' the decimal point and ',' a thousands separator, so
            // "1,234.5" gives 1234.5.
            if (double.TryParse(val, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out double doubleVal))
                return doubleVal;
            return null;
        }
        /// <summary>
        /// Attempts to read the win32 color from the key (ARGB).
        /// If unsuccessful, attempts to parse as HTML color.
        /// </summary>
        public Color? ReadColor(string section, string key)
        {
            var val = ReadString(section, key);
            if (val == null)
                return null;
            // Integers are read as Win32 color values with red in the low byte, so 255 becomes
            // opaque red.
            if (int.TryParse(val, out int intVal))
            {
                // VC6 expects systemdrawing Win32 (BGR format)
                try
                {
                    var sysDrawColor = System.Drawing.ColorTranslator.FromWin32(intVal);

                    // Return HTML RGB format
                    return Color.FromArgb(sysDrawColor.A, sysDrawColor.R, sysDrawColor.G, sysDrawColor.B);
                }
                catch
                {
                    return null;
                }

            }
            else
            {
                try
                {
                    // Non-numeric text goes to the WPF ColorConverter, which accepts forms such as
                    // "Red" or "#FF0000".
                    return (Color)ColorConverter.ConvertFromString(val);
                }
                catch
                {
                    return null;
                }
            }
            
        }
        public TimeSpan? ReadMillisecondsAsTimeSpan(string section, string key)
        {
            // The value is read as milliseconds, so "1500" gives 1.5 seconds.
            var val = ReadDouble(section, key);
            if (val != null)
                return TimeSpan.FromMilliseconds(val.Value);
            return null;
        }
        public List<string> GetSectionKeys(string section)
        {
            if (!data.ContainsKey(section))
                return null;
            else
            {
                // ToList returns a new list, so changing it does not alter the stored section.
                return data[section].Keys.ToList();
            }
        }
    }
}
