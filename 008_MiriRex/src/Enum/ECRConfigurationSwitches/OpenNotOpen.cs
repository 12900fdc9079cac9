namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    /// <summary>
    /// Two-way choice between Open (0) and NotOpen (1).
    /// </summary>
    public enum OpenNotOpen
    {
        Open,
        NotOpen
    }
}
}
