namespace FenveNix.IxveMex
{
    /// <summary>
    /// Characters of the text protocol exchanged with the tool.
    /// </summary>
    internal static class ProtokollBase
    {
        /// <summary>
        /// Separates the values of a command, as in "APPLICATION|Action=...|CmdID=1".
        /// </summary>
        public const string VALSEP = "|";
    }
}
