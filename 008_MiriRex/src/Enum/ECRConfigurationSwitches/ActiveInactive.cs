/*
 * A two-state switch value: Active is 0 and Inactive is 1.
 */
namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    public enum ActiveInactive
    {
        Active,
        Inactive
    }
}
}
