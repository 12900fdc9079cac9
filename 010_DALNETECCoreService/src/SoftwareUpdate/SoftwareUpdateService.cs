/*
 * Checks a download server for releases, downloads the setup routine and keeps a local copy of the
 * change log. The server folder is built from a configured base URL, a Stable or Beta directory
 * and the product variant, which is read once in the constructor. The latest version's metadata is
 * cached in the instance and fetched again only when forced or when the cache holds no usable
 * version. Every fetch also refreshes the local change log. Check and DownloadLatestSetupRoutine
 * end their progress process on each return path.
 */
namespace DALNETEC_Core.Service.SoftwareUpdate
{
    using DALNETEC_Core.Service.Helper;
    using MiriRex.DTO.ChangeLog;
    using DALNETEC_Core.Service.ServiceContract;
    using Helper_Versioning.DataTypes;
    using SoftwareRelease = Helper_Versioning.DataTypes.SoftwareRelease;
    using System;
    using System.IO;
    using MiriRex.Helper;

    public class SoftwareUpdateService : AService, ISoftwareUpdateService
    {
        /// <summary>
        /// Read once when the type is loaded; when the setting returns null, a built-in default
        /// address is used.
        /// </summary>
        private static readonly string REMOTE_BASE_URL = AppConfigHelper.ReadString("UpdateServerUrl") ?? "http://download.vendor.example/ManagementSuite_3/";
        private const string RELEASE_TYPE_STABLE_DIR = "Stable/";
        private const string RELEASE_TYPE_BETA_DIR = "Beta/";
        private const string SETUP_ROUTINE_NAME = "setup.exe";
        private const string METADATA_FILE_NAME = "versionMD.xml";

        /// <summary>
        /// Holds the last metadata fetched. It is null until a fetch succeeds, and it is set back
        /// to null when the fetched metadata has no version number.
        /// </summary>
        private BuildServerVersionMetadata LatestSoftwareVersionCache { get; set; }
        private ProductVariant Variant { get; set; }

        public SoftwareUpdateService() : base($"SoftwareUpdateService")
        {
            var pv = AppConfigHelper.GetProductVariant();
            Variant = pv;
        }

        /// <summary>
        /// pForceRefresh bypasses the cached metadata. UpdateAvailable stays false unless both the
        /// current and the latest version are known.
        /// </summary>
        public SoftwareUpdateCheckResult Check(bool pForceRefresh = false)
        {
            InitMainProcess("Prüfe auf Updates", 2);
            var r = new SoftwareUpdateCheckResult
            {
                Latest = GetLatestSoftwareVersion(pForceRefresh)?.SoftwareVersionNumber,
                Current = GetCurrentSoftwareVersion()
            };

            ReportMainProgress(1);

            if (r.Current != null && r.Latest != null)
                r.UpdateAvailable = r.Current.CompareTo(r.Latest) == 1;
            ReportProcessEnded();
            return r;
        }

        public FileInfo DownloadLatestSetupRoutine()
        {
            InitMainProcess("Downloading", 2);
            var r = GetLatestSoftwareVersion();
            if (r == null)
            {
                ReportProcessEnded();
                return null;
            }

            ReportMainProgress(1);

            r.RootPath = r.RootPath.Replace("http://", "https://");

            var lFileInfo = WebHelper.DownloadFile($"{r.RootPath}/", SETUP_ROUTINE_NAME);
            // The download is accepted only if the file name, lower-cased, equals setup.exe;
            // otherwise null is returned.
            if (lFileInfo != null && lFileInfo.Name.ToLower() == SETUP_ROUTINE_NAME)
            {
                ReportProcessEnded();
                return lFileInfo;
            }

            ReportProcessEnded();
            return null;
        }

        /// <summary>
        /// Reads the change log from the generic data directory and seeds it first when it is
        /// missing. On any error the error is logged and a DTO with no lines set is returned.
        /// </summary>
        public ChangeLogDTO GetChangeLog()
        {
            var ch = new ChangeLogDTO();
            try
            {
               var changeLogFile = AppConfigHelper.ReadDirectory(DirectoryType.Generic) + @"/ChangeLog/ChangeLog.txt";
                if (!System.IO.File.Exists(changeLogFile))
                {
                CopyChangeLogToAppdata();
                }

                ch.Lines = FileHelper.ReadAsLines(changeLogFile);
            }
            catch (Exception e)
            {
                Log.Error(e);
            }

            return ch;
        }

        /// <summary>
        /// Seeds the change log in the generic directory from the ChangeLog/ChangeLog.txt path
        /// relative to the working directory. It copies that file when the local copy is missing or
        /// older, and creates an empty file when no source exists. Errors are logged as warnings
        /// and not thrown.
        /// </summary>
        private static void CopyChangeLogToAppdata()
        {
            try
            {
                var changeLogDirectory = AppConfigHelper.ReadDirectory(DirectoryType.Generic) + @"/ChangeLog/";
                var logFile = AppConfigHelper.ReadDirectory(DirectoryType.Generic) + @"/ChangeLog/ChangeLog.txt";
                    
                if (!Directory.Exists(changeLogDirectory))
                {
                    Directory.CreateDirectory(changeLogDirectory);
                }

                if (!System.IO.File.Exists(logFile) || CurrentChangeLogFileIsNewer(@"ChangeLog/ChangeLog.txt", logFile))
                {
                    Log.Info("Creating ChangelogFile");

                    if (File.Exists(@"ChangeLog/ChangeLog.txt"))
                    {
                        File.Copy(@"ChangeLog/ChangeLog.txt", logFile, true);
                    }
                    else
                    {
                        System.IO.File.Create(logFile).Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Warn(ex);
            }
        }

        /// <summary>
        /// Returns null when there is no internet connection, even if metadata is cached. A cached
        /// entry is reused unless a refresh is forced or its version is null or 0.0.0.
        /// </summary>
        private BuildServerVersionMetadata GetLatestSoftwareVersion(bool pForcRefresh = false)
        {
            var internetConnectionExist = WebHelper.InternetConnectionExist(false);

            if (internetConnectionExist)
            {
                if (LatestSoftwareVersionCache == null|| pForcRefresh || LatestSoftwareVersionCache.SoftwareVersionNumber == null || LatestSoftwareVersionCache.SoftwareVersionNumber.CompareTo(new SoftwareVersionNumber(0, 0, 0)) == 0)
                {
                    try
                    {
                        var raw = new BuildServerVersionMetadata(DownloadVersionMetaData());

                        LatestSoftwareVersionCache = raw;

                        // Outside the Stable stadium, the Beta metadata is also fetched. It
                        // replaces the stable metadata when the stable version's CompareTo against
                        // it returns a positive value, or when the stable metadata has no version.
                        if (AppConfigHelper.GetVersionStadium() != SoftwareRelease.ReleaseStadium.Stable)
                        {
                            var betaRaw = DownloadVersionMetaData(SoftwareRelease.ReleaseStadium.Beta);
                            if (betaRaw != null)
                            {
                                var betaVersion = new BuildServerVersionMetadata(betaRaw);
                                if (betaVersion.SoftwareVersionNumber != null)
                                {
                                    if (raw.SoftwareVersionNumber != null)
                                    {
                                        if (raw.SoftwareVersionNumber.CompareTo(betaVersion.SoftwareVersionNumber) > 0)
                                        {
                                            LatestSoftwareVersionCache = betaVersion;
                                        }
                                    }
                                    else
                                    {
                                        LatestSoftwareVersionCache = betaVersion;
                                    }
                                }
                            }
                        }

                        // A failed download of the metadata gives no latest version.
                        if (LatestSoftwareVersionCache.SoftwareVersionNumber == null)
                            LatestSoftwareVersionCache = null;

                        // A failing change log update is only logged and does not drop the version
                        // just fetched.
                        try
                        {
                            UpdateLocalChangeLog();
                        }
                        catch (Exception e)
                        {
                            Log.Warn("Error while updating the changelog from server", e);
                        }

                        return LatestSoftwareVersionCache;
                    }
                    catch (Exception ex)
                    {
                        // Any failure while fetching falls through to return null, but whatever
                        // was already written to the cache before the failure stays there.
                        Log.Warn(ex);
                    }
                }
                else
                {
                    return LatestSoftwareVersionCache;
                }
            }
            return null;
        }

        private static SoftwareVersionNumber GetCurrentSoftwareVersion()
        {
            return AppConfigHelper.GetDALNETECVersion();
        }

        /// <summary>
        /// Builds the base URL, then the release directory, then the variant, then a trailing
        /// slash. Alpha and Beta both map to the Beta directory, e.g. Alpha gives REMOTE_BASE_URL +
        /// "Beta/" + Variant + "/". Any other stadium uses Stable.
        /// </summary>
        private string GetFullDownloadUrl(SoftwareRelease.ReleaseStadium pStadium = SoftwareRelease.ReleaseStadium.Stable)
        {
            var releaseType = RELEASE_TYPE_STABLE_DIR;
            if (pStadium == SoftwareRelease.ReleaseStadium.Beta || pStadium == SoftwareRelease.ReleaseStadium.Alpha)
            {
                releaseType = RELEASE_TYPE_BETA_DIR;
            }

            return REMOTE_BASE_URL + releaseType + Variant + @"/";
        }

        /// <summary>
        /// True when the first file was written later than the second. FileInfo reports the
        /// earliest file time for a missing file, so a missing source is never newer and a missing
        /// target is older than any existing source.
        /// </summary>
        private static bool CurrentChangeLogFileIsNewer(string pCurrentChangeLogFile, string pChangeLogAppdataFile)
        {
            if (string.IsNullOrEmpty(pCurrentChangeLogFile))
            {
                return false;
            }
            if (string.IsNullOrEmpty(pChangeLogAppdataFile))
            {
                return false;
            }

            var fiA = new FileInfo(pChangeLogAppdataFile);
            var fiC = new FileInfo(pCurrentChangeLogFile);

            return fiC.LastWriteTime > fiA.LastWriteTime;
        }

        /// <summary>
        /// Always downloads the change log from the Stable directory and overwrites the local copy.
        /// A null download leaves the local copy unchanged.
        /// </summary>
        private void UpdateLocalChangeLog()
        {
            var sLocalChangeLogPath = AppConfigHelper.ReadDirectory(DirectoryType.Generic) + @"/ChangeLog/ChangeLog.txt";

            var internetConnectionExist = WebHelper.InternetConnectionExist(false);
            if (!internetConnectionExist)
                return;

            var rawChangeLog = WebHelper.DownloadFile(GetFullDownloadUrl(), "ChangeLog.txt");
            if (rawChangeLog != null)
            {
                System.IO.File.Copy(rawChangeLog.FullName, sLocalChangeLogPath, true);
            }
        }

        private FileInfo DownloadVersionMetaData(SoftwareRelease.ReleaseStadium pStadium = SoftwareRelease.ReleaseStadium.Stable)
        {
            return WebHelper.DownloadFile($"{GetFullDownloadUrl(pStadium)}/", METADATA_FILE_NAME);
        }
    }
}
