namespace Solridex.InScribe.Subsystems.Job
{
    /// <summary>
    /// One named discrete data value of a job.
    /// </summary>
    public class Field
    {
        public string Name { get; set; }
        public string Value { get; set; }

        public Field Clone()
        {
            return (Field)this.MemberwiseClone();
        }
    }
}
