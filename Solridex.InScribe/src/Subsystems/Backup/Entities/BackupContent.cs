using System;
using System.Collections.Generic;

namespace Solridex.InScribe.Subsystems.Backup.Entities
{
    /// <summary>
    /// The index of a backup: which archive entries hold auto-text and which dictionary files.
    /// </summary>
    public class BackupContent
    {
        public List<BackupContentItem> AutoTextFiles { get; set; }
        public List<BackupContentItem> DictionaryFiles { get; set; }
    }

    /// <summary>
    /// Id is the archive entry as a relative Uri ("/AutoText/{guid}"); Name is the file's own
    /// name, under which it is restored.
    /// </summary>
    public class BackupContentItem
    {
        public Uri Id { get; set; }
        public string Name { get; set; }
    }
}
