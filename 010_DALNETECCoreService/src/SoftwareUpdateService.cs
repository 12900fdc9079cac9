/*
 * Finds the newest published version on a remote download location and compares it with the
 * locally configured version. It also downloads the setup routine and keeps a changelog copy in
 * the application data directory. GetLatestSoftwareVersion reads the stable metadata file and, for
 * non-Release stadiums, a beta one too. It caches the result in LatestSoftwareVersionCache and
 * then refreshes the local changelog. Every remote URL comes from GetFullDownloadUrl, which joins
 * the base address, a stadium directory and the product variant read once in the constructor.
 * GetChangeLog reads the app-data changelog and first seeds it from the installation folder copy
 * when it is absent.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using MiriRex.DTO.ChangeLog;
using MiriRex.Enum;
using Helper_Versioning.DataTypes;
using MiriRex.Helper;
using DALNETEC_Core.Service.ServiceContract;

namespace DALNETEC_Core.Service {
    public class SoftwareUpdateService : AService, ISoftwareUpdateService {
        private const string REMOTEBASE_URL = "http://downloads.example/MD-ManagementSuite/";
        private const string RELEASE_TYPE_STABLE_DIR = "Stable/";
        private const string RELEASE_TYPE_BETA_DIR = "Beta/";
        private const string SETUP_ROUTINE_NAME = "setup.exe";
        private const string METADATA_FILE_NAME = "versionMD.xml";

        private XmlSerializer mSerializer;

        /// <summary>
        /// Read once at construction; its string form becomes the last path segment of every
        /// download, metadata and changelog URL.
        /// </summary>
        private Helper_Versioning.DataTypes.ProductVariant Variant { get; set; }

        public SoftwareUpdateService()
            : base("SoftwareUpdateService") {
            ProductVariant productVariant = MiriRex.Helper.AppConfigHelper.GetProductVariant();
            this.Variant = productVariant;
        }

        /// <summary>
        /// A null value or 0.0.0 counts as empty and makes GetLatestSoftwareVersion download again.
        /// Any other value is reused until a forced refresh.
        /// </summary>
        public SoftwareVersionNumber LatestSoftwareVersionCache {
            get;
            set;
        }

        /// <summary>
        /// Checks wether a new version is available for download.
        /// </summary>
        /// <returns></returns>
        public bool NewerVersionAvailable() {
            SoftwareVersionNumber latestAvailable = GetLatestSoftwareVersion();

            // A null result means no connection or a failed metadata download, and it is reported
            // as no update available.
            if (latestAvailable == null) {
                return false;
            }

            SoftwareVersionNumber current = GetCurrentSoftwareVersion();

            return current.CompareTo(latestAvailable) == 1;
        }

        /// <summary>
        /// Returns null when there is no internet connection, even if a cached value exists. It
        /// also returns null when the metadata download or parsing throws; the exception is only
        /// logged.
        /// </summary>
        public SoftwareVersionNumber GetLatestSoftwareVersion(bool pForcRefresh = false) {
            if (DALNETEC_Core.Service.Helper.WebHelper.InternetConnectionExist(false)) {
                if (this.LatestSoftwareVersionCache == null || pForcRefresh || this.LatestSoftwareVersionCache.CompareTo(new SoftwareVersionNumber(0, 0, 0)) == 0) {
                    try {
                        // The stable metadata is always fetched first, and its version seeds the
                        // cache before any beta comparison.
                        BuildServerVersionMetadata metadata = new BuildServerVersionMetadata(this.DownloadVersionMetaData(SoftwareRelease.ReleaseStadium.Release));

                        this.LatestSoftwareVersionCache = metadata.SoftwareVersionNumber;

                        // Any configured stadium other than Release, such as Alpha or Beta, also
                        // consults the beta directory's metadata.
                        SoftwareRelease.ReleaseStadium stadium = MiriRex.Helper.AppConfigHelper.GetVersionStadium();

                        if (stadium != SoftwareRelease.ReleaseStadium.Release) {
                            FileInfo fi = this.DownloadVersionMetaData(SoftwareRelease.ReleaseStadium.Beta);

                            if (fi != null) {
                                BuildServerVersionMetadata betaMetaData = new BuildServerVersionMetadata(fi);

                                // When the stable file yielded no version number, the beta number
                                // is taken as it is, without comparison.
                                if (betaMetaData.SoftwareVersionNumber != null) {
                                    if (metadata.SoftwareVersionNumber != null) {
                                        if (metadata.SoftwareVersionNumber.CompareTo(betaMetaData.SoftwareVersionNumber) > 0) {
                                            this.LatestSoftwareVersionCache = betaMetaData.SoftwareVersionNumber;
                                        }
                                    }
                                    else {
                                        this.LatestSoftwareVersionCache = betaMetaData.SoftwareVersionNumber;
                                    }

                                }
                            }
                        }

                        // The changelog refresh has its own try block, so a failure here is logged
                        // and the version already cached is still returned.
                        try {
                            this.UpdateLocalChangeLog();
                        }
                        catch (Exception e) {
                            Log.Warn("Error while updating the changelog from server", e);
                        }

                        return this.LatestSoftwareVersionCache;
                    }
                    catch (Exception e) {
                        Log.Warn(e);
                    }
                }
                else {
                    return this.LatestSoftwareVersionCache;
                }
            }
            return null;
        }

        /// <summary>
        /// Reads the current version from the build-file
        /// </summary>
        /// <returns></returns>
        public SoftwareVersionNumber GetCurrentSoftwareVersion() {
            return MiriRex.Helper.AppConfigHelper.GetDALNETECVersion();
        }

        /// <summary>
        /// Downloads the new version into the Temp-Dir
        /// </summary>
        /// <returns></returns>
        public FileInfo DownloadNewVersion() {
            string fullDownloadUrl;
            // Every stadium except Release downloads from the beta directory, matching the stadium
            // choice in GetLatestSoftwareVersion.
            SoftwareRelease.ReleaseStadium stadium = MiriRex.Helper.AppConfigHelper.GetVersionStadium();

            if (stadium != SoftwareRelease.ReleaseStadium.Release) {
                fullDownloadUrl = GetFullDownloadUrl(SoftwareRelease.ReleaseStadium.Beta);
            }
            else {
                fullDownloadUrl = GetFullDownloadUrl(SoftwareRelease.ReleaseStadium.Release);
            }

            // Only the setup download has its scheme rewritten to https; metadata and changelog
            // requests use the base URL unchanged.
            FileInfo download = DALNETEC_Core.Service.Helper.WebHelper.DownloadFile(fullDownloadUrl.Replace("http://", "https://"), SETUP_ROUTINE_NAME);

            // The file is accepted only if its name, compared case-insensitively, equals
            // setup.exe; otherwise null is returned.
            if (download != null && download.Name.ToLower() == SETUP_ROUTINE_NAME) {
                return download;
            }

            return null;
        }

        /// <summary>
        /// Only Alpha and Beta map to the Beta directory; every other value, including the default
        /// Release, maps to Stable. For example, Beta with variant V gives the base URL followed by
        /// Beta/V/.
        /// </summary>
        private string GetFullDownloadUrl(SoftwareRelease.ReleaseStadium pStadium = SoftwareRelease.ReleaseStadium.Release) {
            string stadiumDir = RELEASE_TYPE_STABLE_DIR;

            if (pStadium == SoftwareRelease.ReleaseStadium.Alpha || pStadium == SoftwareRelease.ReleaseStadium.Beta) {
                stadiumDir = RELEASE_TYPE_BETA_DIR;
            }

            return REMOTEBASE_URL + stadiumDir + this.Variant + "/";
        }

        public ChangeLogDTO GetChangeLog() {
            ChangeLogDTO dto = new ChangeLogDTO();
            try {
                // The path is built with backslash separators under the application data
                // directory. CopyChangeLogToAppdata and UpdateLocalChangeLog build the same path.
                string changeLogFile = MiriRex.Helper.AppConfigHelper.ReadDirectory(DirectoryType.APP_DATA_DIRECTORY) + "\\ChangeLog\\ChangeLog.txt";
                if (!File.Exists(changeLogFile)) {
                    // If seeding fails, it only logs. The read below may then throw, which is
                    // caught and logged, and the DTO is returned without lines assigned.
                    CopyChangeLogToAppdata();
                }
                dto.Lines = MiriRex.Helper.FileHelper.ReadAsLines(changeLogFile);
            }
            catch (Exception e) {
                Log.Error(e);
            }
            return dto;
        }

        /// <summary>
        /// The relative path ChangeLog\ChangeLog.txt resolves against the process's current working
        /// directory, not the app-data directory.
        /// </summary>
        private static void CopyChangeLogToAppdata() {
            try {
                string changeLogDir = MiriRex.Helper.AppConfigHelper.ReadDirectory(DirectoryType.APP_DATA_DIRECTORY) + "\\ChangeLog\\";
                string changeLogFile = MiriRex.Helper.AppConfigHelper.ReadDirectory(DirectoryType.APP_DATA_DIRECTORY) + "\\ChangeLog\\ChangeLog.txt";

                if (!Directory.Exists(changeLogDir)) {
                    Directory.CreateDirectory(changeLogDir);
                }

                // The app-data copy is overwritten when it is missing or older than the installed
                // changelog by last write time.
                if (!File.Exists(changeLogFile) || CurrentChangeLogFileIsNewer(@"ChangeLog\ChangeLog.txt", changeLogFile)) {
                    Log.Info("Creating ChangelogFile");
                    if (File.Exists(@"ChangeLog\ChangeLog.txt")) {
                        File.Copy(@"ChangeLog\ChangeLog.txt", changeLogFile, true);
                    }
                    else {
                        // When there is no installed changelog, an empty file is created so the
                        // later read finds a file. Dispose releases the handle that File.Create
                        // opens, so the file can be read immediately.
                        File.Create(changeLogFile).Dispose();
                    }
                }
            }
            catch (Exception e) {
                Log.Warn(e);
            }
        }

        /// <summary>
        /// Returns false when either path is null or empty. Otherwise it only compares last write
        /// times and does not check that the files exist.
        /// </summary>
        private static bool CurrentChangeLogFileIsNewer(string pCurrentChangeLogFile, string pChangeLogAppdataFile) {
            if (string.IsNullOrEmpty(pCurrentChangeLogFile)) {
                return false;
            }

            if (string.IsNullOrEmpty(pChangeLogAppdataFile)) {
                return false;
            }

            FileInfo appDataFile = new FileInfo(pChangeLogAppdataFile);
            FileInfo currentFile = new FileInfo(pCurrentChangeLogFile);

            return (currentFile.LastWriteTime > appDataFile.LastWriteTime);
        }

        /// <summary>
        /// Always downloads from the Stable directory, whatever the configured stadium, and
        /// overwrites the app-data changelog. It returns quietly when offline. Download or copy
        /// exceptions propagate to GetLatestSoftwareVersion, which catches and logs them.
        /// </summary>
        private void UpdateLocalChangeLog() {
            string changeLogFile = MiriRex.Helper.AppConfigHelper.ReadDirectory(DirectoryType.APP_DATA_DIRECTORY) + "\\ChangeLog\\ChangeLog.txt";

            if (!DALNETEC_Core.Service.Helper.WebHelper.InternetConnectionExist(false)) {
                return;
            }

            string fullDownloadUrl = GetFullDownloadUrl(SoftwareRelease.ReleaseStadium.Release);

            FileInfo download = DALNETEC_Core.Service.Helper.WebHelper.DownloadFile(fullDownloadUrl, "ChangeLog.txt");

            if (download != null) {
                File.Copy(download.FullName, changeLogFile, true);
            }
        }

        private XmlSerializer Serializer => this.mSerializer ?? (this.mSerializer = new XmlSerializer(typeof(SoftwareVersionNumber)));

        /// <summary>
        /// Fetches versionMD.xml from the stadium directory for the current variant and returns
        /// whatever the download helper yields, which the caller checks for null only on the beta
        /// path.
        /// </summary>
        private FileInfo DownloadVersionMetaData(SoftwareRelease.ReleaseStadium pStadium = SoftwareRelease.ReleaseStadium.Release) {
            string pullUrl = GetFullDownloadUrl(pStadium) + "/";

            return DALNETEC_Core.Service.Helper.WebHelper.DownloadFile(pullUrl, METADATA_FILE_NAME);
        }
    }
}
