namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    /// <summary>
    /// Five half pint slots, numbered 0 to 4.
    /// </summary>
    public enum HalfPint
    {
        HalfPint1,
        HalfPint2,
        HalfPint3,
        HalfPint4,
        HalfPint5,
    }
}
}
