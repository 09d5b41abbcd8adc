namespace DiffMatchPatch
{
    /// <summary>
    /// Kind of one diff operation.
    /// </summary>
    public enum Operation
    {
        /// <summary>
        /// DELETE marks text only in the first input, INSERT marks text only in the second, and
        /// EQUAL marks text common to both.
        /// </summary>
        DELETE,
        INSERT,
        EQUAL
    }
}
