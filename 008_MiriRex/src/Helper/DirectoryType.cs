namespace MiriRex.Helper
{
    /// <summary>
    /// ApplicationData is 0, so a default-initialized field points to application data.
    /// </summary>
    public enum DirectoryType
    {
        ApplicationData,
        TemporaryData,
        ECRData
    }
}
