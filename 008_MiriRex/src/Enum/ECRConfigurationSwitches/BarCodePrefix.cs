/*
 * Five prefix choices, Two through Six, numbered 0 to 4.
 */
namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    public enum BarCodePrefix
    {
        Two,
        Three,
        Four,
        Five,
        Six
    }
}
}
