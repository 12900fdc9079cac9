using System.IO;
using Helper_Versioning.DataTypes;
using Helper_Versioning.DataTypes.SoftwareRelease;
using MiriRex.DTO.System;
using VersionConfig = Helper_Versioning.DataTypes.Helper.AppConfigHelper;

namespace MiriRex.Helper
{
    /// <summary>
    /// The program's appSettings (Dir_DALNETECData, Dir_ECRData, Dir_TemporaryData, Version,
    /// VersionType, Stadium) and the folders the DALNETEC parts keep under the application data folder.
    /// </summary>
    public static class AppConfigHelper
    {
        public static string ReadString(string pKey, bool pResolveVariables = false)
        {
            return VersionConfig.ReadString(pKey, pResolveVariables);
        }

        /// <summary>
        /// Every name of the application data folder gives Dir_DALNETECData; CashRegisters,
        /// FileStorage and Projects are folders below it.
        /// </summary>
        public static string ReadDirectory(DirectoryType pType)
        {
            switch (pType)
            {
                case DirectoryType.ECRData:
                case DirectoryType.ECR:
                    return ReadString("Dir_ECRData", true);
                case DirectoryType.TemporaryData:
                case DirectoryType.TEMP:
                    return ReadString("Dir_TemporaryData", true);
                case DirectoryType.Temp:
                    // The transfer folder: apart from Dir_TemporaryData, which a COM download empties.
                    return Path.Combine(ReadDirectory(DirectoryType.ApplicationData), "Transfer");
                case DirectoryType.CashRegisters:
                case DirectoryType.FileStorage:
                case DirectoryType.Projects:
                    return Path.Combine(ReadDirectory(DirectoryType.ApplicationData), pType.ToString());
                default:
                    return ReadString("Dir_DALNETECData", true);
            }
        }

        public static SoftwareVersionNumber GetDALNETECVersion()
        {
            return VersionConfig.GetVersion();
        }

        public static ProductVariant GetProductVariant()
        {
            return VersionConfig.GetProductVariant();
        }

        public static ReleaseStadium GetVersionStadium()
        {
            return VersionConfig.GetVersionStadium();
        }

        public static string GetTemporaryDirectoryName()
        {
            return VersionConfig.GetTemporaryDirectoryName();
        }

        /// <summary>
        /// Null when the config names no version.
        /// </summary>
        public static SoftwareInformationDTO GetSoftwareInformation()
        {
            if (string.IsNullOrEmpty(VersionConfig.GetVersionAsString()))
            {
                return null;
            }
            SoftwareVersionNumber version = GetDALNETECVersion();
            return new SoftwareInformationDTO
            {
                Version = new SoftwareVersionNumberDTO(version.Major, version.Minor, version.FixLevel),
                ProductVariant = GetProductVariant(),
                Stadium = GetVersionStadium()
            };
        }
    }
}
