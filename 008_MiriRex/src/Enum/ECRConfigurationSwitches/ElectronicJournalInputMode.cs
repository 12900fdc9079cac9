namespace MiriRex.Enum.ECRConfigurationSwitches
{
    /// <summary>
    /// What the electronic journal records.
    /// </summary>
    public enum ElectronicJournalInputMode
    {
        OnlySalesReceipt,
        FullRegistration
    }
}
