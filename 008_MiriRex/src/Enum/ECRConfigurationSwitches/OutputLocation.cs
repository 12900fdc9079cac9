namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    /// <summary>
    /// Output target: the receipt printer, either kitchen printer, or None at 3.
    /// </summary>
    public enum OutputLocation
    {
        ReceiptPrinter,
        KitchenPrinterOne,
        KitchenPrinterTwo,
        None,
    }
}
}
