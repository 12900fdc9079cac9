/*
 * Reads values from the application's appSettings and turns them into version types. Every typed
 * getter goes through ReadString, which returns null for a missing key, and then falls back to a
 * neutral value instead of throwing: 0.0.0 for the version, NotSet for the variant, Unknown for
 * the stadium and DateTime.MinValue for the release date. GetSoftwareInformation and
 * GetReleaseInformation assemble these results into DTOs. ReadDirectory throws for any
 * DirectoryType it does not map.
 */
using System;
using System.Configuration;
using System.IO;
using Helper_Versioning.DataTypes.SoftwareRelease;

namespace Helper_Versioning.DataTypes.Helper
{
    /// <summary>
    /// Static AppConfig to DTO converter Class
    /// </summary>
    public static class AppConfigHelper
    {
        #region Generic

        /// <summary>
        /// Wrapper for AppSettings
        /// </summary>
        /// <param name="pKey">The Key for the value in between the AppSettings</param>
        /// <param name="pResolveVariables">defines if references to environment variables like e.g.:%APPDATA% shall be resolved</param>
        /// <returns></returns>
        public static string ReadString(string pKey, bool pResolveVariables = false)
        {
            // AppSettings.Get returns null when the key is absent. Variables that are not defined
            // stay in the text unchanged, so %UNSET% remains %UNSET%.
            string value = ConfigurationManager.AppSettings.Get(pKey);
            if(pResolveVariables && value != null)
            {
                value = Environment.ExpandEnvironmentVariables(value);
            }
            return value;
        }

        /// <summary>
        /// All three current DirectoryType values are mapped, and their environment variables are
        /// expanded. The default branch is reached only by a value cast from an integer outside the
        /// enum.
        /// </summary>
        public static string ReadDirectory(DirectoryType pType)
        {
            DirectoryType directoryType = pType;
            switch(directoryType)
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

        #endregion

        #region Variables

        public static string GetVersionAsString()
        {
            return ReadString("Version");
        }

        #endregion

        #region Version Helper

        public static SoftwareInformation GetSoftwareInformation()
        {
            SoftwareInformation result = new SoftwareInformation
            {
                ProductVariant = GetProductVariant(), 
                Stadium = GetVersionStadium(), 
                Version = GetVersion()
            };
            return result;
        }

        /// <summary>
        /// Beschreibt die Versionsnummer rein
        /// </summary>
        /// <returns></returns>
        public static SoftwareVersionNumber GetVersion()
        {
            // A missing key or an empty value yields 0.0.0 without any parsing.
            string version = GetVersionAsString();
            if(string.IsNullOrEmpty(version))
            {
                return new SoftwareVersionNumber(0, 0, 0);
            }
            string[] splittedVersionNumber = version.Split('.');
            string major = "0";
            string minor = "0";
            string fixLevel = "0";
            try
            {
                major = splittedVersionNumber[0];
            }
            catch(Exception)
            {
            }
            try
            {
                minor = splittedVersionNumber[1];
            }
            catch(Exception)
            {
            }
            try
            {
                fixLevel = splittedVersionNumber[2];
            }
            catch(Exception)
            {
            }
            return new SoftwareVersionNumber(major, minor, fixLevel);
        }

        public static string GetProductVariantAsString()
        {
            return ReadString("VersionType");
        }

        public static ProductVariant GetProductVariant()
        {
            try
            {
                string pVariant = GetProductVariantAsString();
                if(!string.IsNullOrEmpty(pVariant))
                {
                    // This parse is case-sensitive, unlike the stadium parse. A numeric string
                    // such as 2 is also accepted and maps to Professional by position, and any
                    // other text that fails to parse falls to NotSet in the catch.
                    return (ProductVariant) Enum.Parse(typeof(ProductVariant), pVariant);
                }
                return ProductVariant.NotSet;
            }
            catch(Exception)
            {
                return ProductVariant.NotSet;
            }
        }

        /// <summary>
        /// Create a DTO of ReleaseStadium
        /// </summary>
        /// <returns></returns>
        public static ReleaseStadium GetVersionStadium()
        {
            string stadiumAsString = ReadString("Stadium");
            if(string.IsNullOrEmpty(stadiumAsString))
            {
                return ReleaseStadium.Unknown;
            }
            ReleaseStadium stadium;
            try
            {
                // The third argument makes the match case-insensitive, so beta and BETA both give
                // Beta.
                stadium = (ReleaseStadium) Enum.Parse(typeof(ReleaseStadium), stadiumAsString, true);
            }
            catch(Exception)
            {
                return ReleaseStadium.Unknown;
            }
            return stadium;
        }

        public static DateTime GetCreationDate()
        {
            string dateAsString = ReadString("ReleaseDate");
            try
            {
                // Parses with the current culture. A missing key passes null, which throws and,
                // like unparsable text, returns DateTime.MinValue.
                return DateTime.Parse(dateAsString);
            }
            catch(Exception)
            {
                return new DateTime();
            }
        }

        #endregion

        #region Release Helper

        /// <summary>
        /// Grabs the Release and the corresponding Version Information from the AppConfig
        /// </summary>
        /// <returns></returns>
        public static Release GetReleaseInformation()
        {
            // The attached metadata carries only the version number; every other field keeps its
            // default.
            Release result = new Release
            {
                ProductVariant = GetProductVariant(), 
                BelongsToVersion =
                    new BuildServerVersionMetadata
                {
                    SoftwareVersionNumber = GetVersion()
                }
            };
            return result;
        }

        #endregion

        #region Other

        public static string GetTemporaryDirectoryName()
        {
            // Unlike ReadDirectory for TemporaryData, the value is returned without expanding
            // environment variables. A missing or empty key falls back to the system temp path.
            string dir = ReadString("Dir_TemporaryData");
            if(string.IsNullOrEmpty(dir))
            {
                return Path.GetTempPath();
            }
            return dir;
        }

        #endregion
    }
}
