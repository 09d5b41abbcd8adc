namespace Solridex.InScribe.Subsystems.Backup.Entities
{
    /// <summary>
    /// A backup file in the backup directory: its name without the extension and its full path.
    /// </summary>
    public class BackupSet
    {
        public string Name { get; set; }
        public string FilePath { get; set; }
    }
}
