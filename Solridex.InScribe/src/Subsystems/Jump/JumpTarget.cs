/*
 * Builds a tree of jump targets, each pairing a hot key character and identifier with a UI element
 * and a position offset, with nested targets kept in ChildTargets.
 */
using System.Collections.Generic;
using System.Windows;

namespace Solridex.InScribe.Subsystems.Jump
{
    public class JumpTarget
    {
        public JumpTarget()
        {
            // ChildTargets has a private setter and is created here, so every instance starts with
            // an empty, non-null list that callers add to.
            this.ChildTargets = new List<JumpTarget>();
        }

        public JumpTarget(char hotKey, string identifier, UIElement uiElement, Point positionOffset)
            : this()
        {
            this.HotKey = hotKey;
            this.Identifier = identifier;
            this.UIElement = uiElement;
            this.PositionOffset = positionOffset;
        }

        public JumpTarget(char hotKey, string identifier, UIElement uiElement)
            : this(hotKey, identifier, uiElement, new Point())
        {
        }

        public List<JumpTarget> ChildTargets { get; private set; }

        public char HotKey { get; set; }

        public string Identifier { get; set; }

        public UIElement UIElement { get; set; }

        public Point PositionOffset { get; set; }

        public bool HideKeyTip { get; set; }
    }
}
