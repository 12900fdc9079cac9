namespace Common_Journal.Helper.Converter
{
    /// <summary>
    ///     Byte to Hex
    ///     Character -> 11FF
    ///     Number -> 4351
    /// </summary>
    public enum ByteEncoding
    {
        /// <summary>
        /// Selects how bytes are rendered as hex, as described in the summary.
        /// </summary>
        Character,
        Number
    }
}
