namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    /// <summary>
    /// Serial port device choices numbered 0 to 5; the member order, and so the values, differ from
    /// ComportDevice.
    /// </summary>
    public enum ComportDevice1810
    {
        None,
        PcInterface,
        PrinterOne,
        PrinterTwo,
        BarcodeReader,
        Scale
    }
}
}
