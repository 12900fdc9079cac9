/*
 * Names the configured folders that AppConfigHelper.ReadDirectory maps to appSettings keys.
 */
namespace Helper_Versioning.DataTypes.Helper
{
    public enum DirectoryType
    {
        ApplicationData,
        TemporaryData,
        ECRData
    }
}
