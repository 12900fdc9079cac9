namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    /// <summary>
    /// Which kitchen printers are active: none, either one alone, or both.
    /// </summary>
    public enum KitchenPrinterActivity
    {
        Inactive,
        KitchenPrinter1Active,
        KitchenPrinter2Active,
        Printer1And2Active
    }
}
}
