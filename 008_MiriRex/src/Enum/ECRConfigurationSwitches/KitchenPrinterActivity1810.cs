namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    /// <summary>
    /// Kitchen printer choice limited to inactive or the first printer.
    /// </summary>
    public enum KitchenPrinterActivity1810
    {
        Inactive,
        KitchenPrinterOne
    }
}
}
