namespace MiriRex.Enum.ECRConfigurationSwitches
{
    /// <summary>
    /// Clerk kind without a supervisor level; ClerkType2 adds one.
    /// </summary>
    public enum ClerkType
    {
        Normal,
        Training
    }
}
