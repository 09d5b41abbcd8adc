/*
 * Groups shortcut entries under one display caption; Shortcuts stays null until assigned.
 */
using System.Collections.Generic;

namespace Solridex.InScribe.Subsystems.Reporting.Entities
{
    public class ShortcutGroupEntity
    {
        public string Display { get; set; }

        public List<ShortcutEntity> Shortcuts { get; set; }
    }
}
