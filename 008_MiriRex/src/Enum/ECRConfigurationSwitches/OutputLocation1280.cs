namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    /// <summary>
    /// Output target: the receipt printer, one kitchen printer, or None at 2.
    /// </summary>
    public enum OutputLocation1280
    {
        ReceiptPrinter,
        KitchenPrinterOne,
        None,
    }
}
}
