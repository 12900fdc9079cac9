namespace BribeLix.FileInterpreter.WormInfo.Data
{
    /// <summary>
    /// Byte 29 of the info file.
    /// </summary>
    public enum TSEInitializationState
    {
        New = 0,
        Initialized = 1,
        Decomissioned = 2
    }

    /// <summary>
    /// Byte 30 of the info file.
    /// </summary>
    public enum DataImportInitialized
    {
        NotInitialized = 0,
        Initialized = 1
    }

    /// <summary>
    /// Firmware build type, read from the text at bytes 4-6 ("rls", "dev", "tst").
    /// </summary>
    public enum FWType
    {
        ProductionReady,
        Developement,
        InternalTest
    }

    /// <summary>
    /// Form factor, read as text from bytes 88-91.
    /// </summary>
    public enum BribelixFormFactor
    {
        Unknown,
        USB,
        SD
    }
}
