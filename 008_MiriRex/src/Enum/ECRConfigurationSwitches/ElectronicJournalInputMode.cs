namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    /// <summary>
    /// Journal input modes. The aliases Inactive and ActiveCheck share the values 0 and 1 with the
    /// two modes.
    /// </summary>
    public enum ElectronicJournalInputMode
    {
        OnlySalesReceipt,
        FullRegistration,

        // The names the drivers use.
        Inactive = OnlySalesReceipt, ActiveCheck = FullRegistration
    }
}
}
