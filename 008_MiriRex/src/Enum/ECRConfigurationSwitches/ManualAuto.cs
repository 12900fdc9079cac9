/*
 * Mode choice: manual (0) or automatic (1).
 */
namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    public enum ManualAuto
    {
        Manual,
        Auto
    }
}
}
