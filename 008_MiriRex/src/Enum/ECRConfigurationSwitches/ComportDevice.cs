namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    /// <summary>
    /// Device choices for a serial port, with None as 0 and PcInterface last at 5.
    /// </summary>
    public enum ComportDevice
    {
        None,
        BarcodeReader,
        PrinterOne,
        PrinterTwo,
        Scale,
        PcInterface
    }
}
}
