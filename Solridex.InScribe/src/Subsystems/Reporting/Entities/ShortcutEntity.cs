/*
 * Holds one selectable shortcut: display text, a key string and a selection flag.
 */
namespace Solridex.InScribe.Subsystems.Reporting.Entities
{
    public class ShortcutEntity
    {
        public string Display { get; set; }

        public string Key { get; set; }

        public bool IsSelected { get; set; }
    }
}
