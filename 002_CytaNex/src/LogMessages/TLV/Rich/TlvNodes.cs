namespace CytaNex.LogMessages.TLV.Rich
{
    /// <summary>
    /// Tags of the container and primitive entries the process data writers use: a constructed
    /// sequence (0x30) and the first context-specific primitive (0x81).
    /// </summary>
    public enum TagType : byte
    {
        SEQ_TLV = 0x30,
        PRIM_DATA = 0x81
    }

    /// <summary>
    /// Tags of the log message frame: the outer sequence and the version integer.
    /// </summary>
    public static class LogMessageNode
    {
        public const byte LogMessageContainer = 0x30;
        public const byte Version = 0x02;
    }

    /// <summary>
    /// Tags of the signature part: the algorithm object identifier and the signature octet string.
    /// </summary>
    public static class SignatureAlgorithmNode
    {
        public const byte Algorithm = 0x06;
        public const byte SignatureValue = 0x04;
    }
}
