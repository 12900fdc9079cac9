/*
 * Reads settings from the configuration file's appSettings section and turns them into typed
 * values: directories, version number, product variant, release stadium and creation date. The
 * version, variant, stadium and date getters return a fallback (0.0.0, NotSet, Unknown or
 * DateTime.MinValue) instead of throwing when a key is missing or cannot be parsed. ReadDirectory
 * throws only for an unlisted DirectoryType, and GetTemporaryDirectoryName throws when its key is
 * empty.
 */
using System;
using System.Configuration;
using DALNETEC_Helper_Versioning.DataTypes.SoftwareRelease;

namespace DALNETEC_Helper_Versioning.DataTypes.Helper
{
    public static class AppConfigHelper
    {
        public static string ReadString(string pKey, bool pResolveVariables = false)
        {
            // Returns null when the key is missing; placeholders such as %TEMP% are expanded only
            // when pResolveVariables is true.
            string ret = ConfigurationManager.AppSettings.Get(pKey);
            if (pResolveVariables && ret != null)
            {
                ret = Environment.ExpandEnvironmentVariables(ret);
            }

            return ret;
        }

        /// <summary>
        /// All three directory keys are read with environment variables expanded.
        /// </summary>
        public static string ReadDirectory(DirectoryType pType)
        {
            switch (pType)
            {
                case DirectoryType.ApplicationData:
                    return ReadString("Dir_DALNETECData", true);

                case DirectoryType.ECRData:
                    return ReadString("Dir_ECRData", true);

                case DirectoryType.TemporaryData:
                    return ReadString("Dir_TemporaryData", true);

                default:
                    throw new NotImplementedException();
            }
        }

        public static string GetVersionAsString()
        {
            return ReadString("Version");
        }

        public static SoftwareInformation GetSoftwareInformation()
        {
            return new SoftwareInformation()
            {
                ProductVariant = GetProductVariant(),
                Stadium = GetVersionStadium(),
                Version = GetVersion()
            };
        }

        public static SoftwareVersionNumber GetVersion()
        {
            string VersionAsString = GetVersionAsString();
            if (String.IsNullOrEmpty(VersionAsString))
                return new SoftwareVersionNumber(0,0,0);

            string[] Parts = VersionAsString.Split('.');
            string Major = "0";
            string Minor = "0";
            string Bugfix = "0";
            try { Major = Parts[0]; }
            catch (Exception) { }
            try { Minor = Parts[1]; }
            catch (Exception) { }
            try { Bugfix = Parts[2]; }
            catch (Exception) { }

            return new SoftwareVersionNumber(Major, Minor, Bugfix);
        }

        public static string GetProductVariantAsString()
        {
            return ReadString("VersionType");
        }

        public static ProductVariant GetProductVariant()
        {
            try
            {
                // The parse is case-sensitive, unlike the stadium parse below, and a missing key
                // or unknown name yields NotSet. Enum.Parse also accepts a number, so 2 gives
                // Professional.
                return (ProductVariant)Enum.Parse(typeof(ProductVariant), GetProductVariantAsString());
            }
            catch (Exception)
            {
                return ProductVariant.NotSet;
            }
        }

        public static ReleaseStadium GetVersionStadium()
        {
            string stadiumAsString = ReadString("Stadium");
            ReleaseStadium ret;
            try
            {
                // Case-insensitive, so beta and Beta both give ReleaseStadium.Beta.
                ret = (ReleaseStadium)Enum.Parse(typeof(ReleaseStadium), stadiumAsString, true);
            }
            catch (Exception)
            {
                return ReleaseStadium.Unknown;
            }

            return ret;
        }

        public static DateTime GetCreationDate()
        {
            string sReleaseDate = ReadString("ReleaseDate");
            try
            {
                // Parsed with the current culture; a missing or unparsable value gives
                // DateTime.MinValue.
                return DateTime.Parse(sReleaseDate);
            }
            catch (Exception)
            {
                return new DateTime();
            }
        }

        public static Release GetReleaseInformation()
        {
            // The linked metadata holds only the version number.
            return new Release()
            {
                ProductVariant = GetProductVariant(),
                BelongsToVersion = new BuildServerVersionMetadata()
                                 {SoftwareVersionNumber = GetVersion()}
            };
        }
        public static string GetTemporaryDirectoryName()
        {
            // Unlike ReadDirectory, this read does not expand environment variables.
            string ret = ReadString("Dir_TemporaryData");
            if (string.IsNullOrEmpty(ret))
            {
                throw new Exception("Temporary Directory is not specified");
            }

            return ret;
        }
    }
}
