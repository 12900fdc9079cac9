namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    /// <summary>
    /// Where an order record is printed: on the receipt or on one of two kitchen printers.
    /// </summary>
    public enum OrderRecordOutputType
    {
        Receipt,
        KitchenPrinter1,
        KitchenPrinter2,
    }
}
}
