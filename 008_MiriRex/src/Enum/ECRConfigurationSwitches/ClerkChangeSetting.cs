namespace MiriRex.Enum.ECRConfigurationSwitches
{
    /// <summary>
    /// When a clerk change is allowed to interrupt a transaction.
    /// </summary>
    public enum ClerkChangeSetting
    {
        NoChange,
        SvInterupt,
        RetailInterupt,
        TrackingInterupt,
    }
}
