namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    /// <summary>
    /// Clerk change settings numbered 0 to 3. The trailing aliases reuse those four values in
    /// order, so each alias equals its paired member.
    /// </summary>
    public enum ClerkChangeSetting
    {
        NoChange,
        SvInterupt,
        RetailInterupt,
        TrackingInterupt,

        // The names the drivers use.
        ChangeNotPossible = NoChange, ManualSignOff = SvInterupt, ChangeBetweenTransactions = RetailInterupt, NotDefined = TrackingInterupt
    }
}
}
