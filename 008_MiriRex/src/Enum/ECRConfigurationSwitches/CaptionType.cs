/*
 * Caption variants: long, short, or both together.
 */
namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    public enum CaptionType
    {
        Long,
        Short,
        ShortAndLong,
    }
}
}
