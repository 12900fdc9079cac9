namespace MiriRex.Helper
{
    /// <summary>
    /// Plain is 0 and ReversedHexNumber is 4, so add new formats at the end.
    /// </summary>
    public enum DataFormat
    {
        Plain,
        Number,
        HexNumber,
        Number2,
        ReversedHexNumber
    }
}
