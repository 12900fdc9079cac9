namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    /// <summary>
    /// Clerk kinds in the order Normal, Supervisor, Training, numbered 0 to 2.
    /// </summary>
    public enum ClerkType2
    {
        Normal,
        Supervisor,
        Training
    }
}
}
