/*
 * Holds one hot key's id, key and modifier flags as plain settable properties.
 */
using System.Windows.Forms;

namespace Solridex.InScribe.Subsystems.HotKeys
{
    public class HotKey
    {
        public int Id { get; set; }

        public Keys Key { get; set; }

        public int Modifiers { get; set; }
    }
}
