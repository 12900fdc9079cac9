/*
 * Eighteen distinct directory kinds numbered 0 to 17; names like Temp and TEMP differ only by case
 * yet hold separate values.
 */
namespace MiriRex.Helper
{
    public enum DirectoryType
    {
        ApplicationData,
        TemporaryData,
        ECRData,
        ECR,
        Temp,
        TEMP,
        AppData,
        AppdataDir,
        APP_DATA,
        APP_DATA_DIRECTORY,
        AppRoot,
        APPCONFIG,
        Generic,
        OldDALNETECDirectory,
        DalnetecServerDataDir,
        CashRegisters,
        FileStorage,
        Projects
    }
}
