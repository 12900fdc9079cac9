namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    /// <summary>
    /// Clerk kind without a supervisor level; ClerkType2 adds one.
    /// </summary>
    public enum ClerkType
    {
        Normal,
        Training,

        // The names the drivers use.
        Supervisor, Cashier = Normal
    }
}
}
