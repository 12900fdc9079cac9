namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    /// <summary>
    /// Serial port device choices. The four trailing aliases share their values with PcInterface
    /// through BarcodeReader, so a cast value prints as either name.
    /// </summary>
    public enum ComportDevice1280
    {
        None,
        PcInterface,
        PrinterOne,
        PrinterTwo,
        BarcodeReader,

        // The names the drivers use.
        SSPPeripheral = PcInterface, MDEPeripheral = PrinterOne, SafePeripheral = PrinterTwo, CashdrawerPeripheral = BarcodeReader
    }
}
}
