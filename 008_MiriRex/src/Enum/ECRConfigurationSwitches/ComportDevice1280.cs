namespace MiriRex.Enum.ECRConfigurationSwitches
{
    /// <summary>
    /// Port devices for the 1280 variant; order differs from ComportDevice, so values do not map
    /// directly.
    /// </summary>
    public enum ComportDevice1280
    {
        None,
        PcInterface,
        PrinterOne,
        PrinterTwo,
        BarcodeReader
    }
}
