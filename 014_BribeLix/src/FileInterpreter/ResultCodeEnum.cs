namespace BribeLix.FileInterpreter
{
    /// <summary>
    /// The result code byte 4 of a response: 0xFF completed, 0xFE pending, 0xFD ready to fetch.
    /// </summary>
    public enum ResultCodeEnum
    {
        Completed,
        CommandPending,
        ResponseReadyToFetch,
        Unknown
    }
}
