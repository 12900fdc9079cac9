namespace MiriRex.Enum.ECRConfigurationSwitches
{
    /// <summary>
    /// The 1810 variant supports at most one kitchen printer.
    /// </summary>
    public enum KitchenPrinterActivity1810
    {
        Inactive,
        KitchenPrinterOne
    }
}
