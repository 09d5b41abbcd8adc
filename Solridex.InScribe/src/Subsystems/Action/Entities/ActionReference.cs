/*
 * Holds the string identifier, group, label and full label of an action as settable properties.
 */
using System;

namespace Solridex.InScribe.Subsystems.Action.Entities
{
    public class ActionReference
    {
        public string Id { get; set; }

        public string Group { get; set; }

        public string Label { get; set; }

        public string FullLabel { get; set; }
    }
}
