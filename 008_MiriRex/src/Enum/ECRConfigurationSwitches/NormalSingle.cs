namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    /// <summary>
    /// Two-way choice between Normal (0) and Single (1).
    /// </summary>
    public enum NormalSingle
    {
        Normal,
        Single
    }
}
}
