using System.Windows.Input;

namespace Solridex.InScribe
{
    /// <summary>
    /// The part of ModelFactory that the shortcut sets need to build their key gestures, apart so
    /// that it builds without the rest, which waits on the view models.
    /// </summary>
    public static partial class ModelFactory
    {
        /// <summary>
        /// Creates a modifier string.
        /// </summary>
        private static string GetKeyGestureModifierString(ModifierKeys modifiers)
        {
            // Modifiers are always written in the order Windows, Ctrl, Alt, Shift, each ending in
            // "+". For example, Ctrl and Shift with key D1 give "Ctrl+Shift+1".
            var modifierStr = string.Empty;

            if (modifiers.HasFlag(ModifierKeys.Windows))
            {
                modifierStr += "Windows+";
            }

            if (modifiers.HasFlag(ModifierKeys.Control))
            {
                modifierStr += "Ctrl+";
            }

            if (modifiers.HasFlag(ModifierKeys.Alt))
            {
                modifierStr += "Alt+";
            }

            if (modifiers.HasFlag(ModifierKeys.Shift))
            {
                modifierStr += "Shift+";
            }

            return modifierStr;
        }

        /// <summary>
        /// Creates a keyGesture string.
        /// </summary>
        private static string GetKeyGestureKeyString(Key key)
        {
            switch (key)
            {
                case Key.Oem6:
                    return "]";
                case Key.OemPeriod:
                    return ".";

                case Key.OemComma:
                    return ",";

                case Key.Oem4:
                    return "[";

                case Key.OemPlus:
                    return "=";

                case Key.Oem5:
                    return "\\";

                case Key.D0:
                    return "0";

                case Key.D1:
                    return "1";

                case Key.D2:
                    return "2";

                case Key.D3:
                    return "3";

                case Key.D4:
                    return "4";

                case Key.D5:
                    return "5";

                case Key.D6:
                    return "6";

                case Key.D7:
                    return "7";

                case Key.D8:
                    return "8";

                case Key.D9:
                    return "9";

                case Key.Oem1:
                    return ";";

                case Key.Oem3:
                    return "`";

                case Key.Oem2:
                    return "?";
            }

            // Keys without a case here use the enum name. For example, Key.A gives "A" and Key.F5
            // gives "F5".
            return key.ToString();
        }

        /// <summary>
        /// Creates a key gesture using a key and modifiers.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="modifiers">The key modifiers.</param>
        public static KeyGesture CreateKeyGesture(Key key, ModifierKeys modifiers)
        {
            var modifierStr = GetKeyGestureModifierString(modifiers);
            var keyStr = GetKeyGestureKeyString(key);

            var name = $"{modifierStr}{keyStr}";

            // The third argument sets only the display string. Matching still uses the key and
            // modifiers.
            return new KeyGesture(key, modifiers, name);
        }
    }
}
