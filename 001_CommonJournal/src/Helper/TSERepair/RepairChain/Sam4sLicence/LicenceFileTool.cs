/*
 * Checks and repairs the licence file on a TSE drive, after first deciding whether a licence is
 * expected at all. Check searches the network licence directory for a file matching the TSE
 * serial. If that directory exists but holds no match, no licence is expected; if it holds one, a
 * local licence becomes mandatory. It then takes the first .enc file in the drive root and accepts
 * it only when both its size and its name fit. TrySolveProblems copies the network licence onto
 * the drive when one is found, and otherwise renames a local file of acceptable size to the
 * expected name.
 */
using System;
using System.IO;
using Common_Journal.Helper.TSERepair.Helper;
using Common_Journal.Helper.TSERepair.Log;
using Common_Journal.Helper.TSERepair.SpecificTSEActions;
using Common_Journal.Helper.TSERepair.RepairChain.General;

namespace Common_Journal.Helper.TSERepair.RepairChain.Sam4sLicence
{
    public class LicenceFileTool : ARepairChainElement
    {
        /// <summary>
        /// Registers under the name "Licence" with state Experimental, passing both values and the
        /// owner straight to the base class.
        /// </summary>
        public LicenceFileTool(RepairTool pOwner)
            : base(pOwner, "Licence",RepairElementDevState.Experimental)
        {


        }

        protected override bool Check(RepairParameter pPara)
        {
            if (pPara == null)
            {
                throw new ArgumentNullException();
            }

            var driveLetter = pPara.DriveLetter;
            // Stays true unless the network directory holds a licence for this TSE; false means a
            // missing local licence counts as a failure.
            var checkForLicenseOk = true;

            var licenceDir = DirectoryHelper.GetNetworkLicenseDirectory();
            // With no configured or existing network directory, control falls through to the local
            // check and no licence is required.
            if (!string.IsNullOrEmpty(licenceDir))
            {
                if (Directory.Exists(licenceDir))
                {
                    // GetLicenseFromLan reads the serial through GetExpectedName, so a TSE whose
                    // serial cannot be read throws here instead of reporting a result.
                    var nfo = GetLicenseFromLan(driveLetter);
                    if (nfo == null)
                    {
                        ReportPositiveResult("Es wird keine Lizenz erwartet");
                        return true; // do not expect license 
                    }
                    checkForLicenseOk = false;
                }
            }


            // Only the first .enc file in the drive root is examined; see GetLicenceFile.
            var file = GetLicenceFile(driveLetter);
            if (file == null)
            {
                this.Log("No licenceFiles found", LogEntryType.Info);
                if (checkForLicenseOk == false)
                {
                    ReportNegativeResult("License is expected but no license found");
                    return false; // no license but expected
                }
                else
                {
                    ReportPositiveResult("No license expected");
                    return true; // no license not expected
                }
            }

            // Size is checked before the name, so a file that fails both is reported as a size
            // mismatch.
            if (CheckFileSize(file) == false)
            {
                ReportNegativeResult("Filesize of licenseFile not match");
                return false;
            }

            if (CheckName(file, driveLetter) == false)
            {
                ReportNegativeResult("Name of licenseFile not match");
                return false;
            }

            ReportPositiveResult("Lizenz ist auf TSE");
            return true;
        }

        protected override bool TrySolveProblems(RepairParameter pPara)
        {
            if (pPara == null)
            {
                throw new ArgumentNullException();
            }

            var driveLetter = pPara.DriveLetter;

            // attempt one check if license is online available
            if (CopyLicenceFromLan(driveLetter))
            {
                // license successfully copied
                ReportPositiveResult("new licence copied from talnelor-LAN");
                // A successful copy skips every local check; the copied file keeps its name from
                // the network directory, whose path contains the expected name but need not equal
                // it.
                return true;
            }

            // attempt offline license;
            var file = GetLicenceFile(driveLetter);
            if (file == null)
            {
                // A drive with no local licence file counts as nothing to repair and is reported
                // as success.
                this.Log("No license file found. Doing nothing", LogEntryType.Positive);
                return true;
            }
            else
            {
                // A wrong size cannot be repaired here, so the method gives up before attempting
                // the rename.
                if (CheckFileSize(file) == false)
                {
                    this.Log("FileSize not match. ", LogEntryType.Error);
                    return false;
                }

                if (CheckName(file, driveLetter) == false)
                {
                    try
                    {
                        // The target is the drive prefix followed by the expected name, for
                        // example E:\ plus 11020022160001.enc; MoveTo throws if a file already
                        // exists there, and that lands in the catch below.
                        var newName = driveLetter + GetExpectedName(driveLetter);
                        file.MoveTo(newName);
                        this.Log("rename file to " + newName, LogEntryType.Positive);
                    }
                    catch (Exception ex)
                    {
                        this.Log("could not rename file: " + ex.Message, LogEntryType.Info);
                        return false;
                    }
                }
            }

            return false;
        }



        /// <summary>
        /// Returns true only when a network licence was both found and copied; copy errors are
        /// logged and swallowed so the caller can fall back to the local file.
        /// </summary>
        private bool CopyLicenceFromLan(string pDriveLetter)
        {
            var fileNfo = GetLicenseFromLan(pDriveLetter);
            if (fileNfo == null)
            {
                return false;
            }

            // Plain concatenation places the file in the drive root only when pDriveLetter ends
            // with a separator, as in E:\.
            var targetPath = pDriveLetter + fileNfo.Name;
            try
            {
                // Overwrite is true, so an existing local file with the same name is replaced.
                fileNfo.CopyTo(targetPath, true);
                this.Log("License copied to " + targetPath, LogEntryType.Info);
                return true;
            }
            catch (Exception)
            {
                this.Log("could not copy license to " + targetPath, LogEntryType.Info);
            }


            return false;
        }

        /// <summary>
        /// Searches the network licence directory and all its subdirectories for an .enc file whose
        /// full path contains the expected name, ignoring case, and returns null when the directory
        /// is unset, missing or has no match.
        /// </summary>
        private FileInfo GetLicenseFromLan(string pDriveLetter)
        {
            var licenseDir = DirectoryHelper.GetNetworkLicenseDirectory();
            if (string.IsNullOrEmpty(licenseDir) == false)
            {
                if (Directory.Exists(licenseDir))
                {
                    this.Log("TALNELOR -Network recognized. Fetching license", LogEntryType.Info);
                    var lic = GetExpectedName(pDriveLetter);
                    if (string.IsNullOrEmpty(lic))
                    {
                        throw new ArgumentNullException();
                    }

                    var files = Directory.GetFiles(licenseDir, "*.enc", SearchOption.AllDirectories);

                    this.Log("Searching for : " + lic, LogEntryType.Info);
                    foreach (var file in files)
                    {
                        if (file != null)
                        {
                            // This is a substring test on the full path, not an equality test on
                            // the file name, and the first hit in enumeration order wins.
                            if (file.ToLower().Contains(lic.ToLower()))
                            {
                                var nfo = new FileInfo(file);
                                this.Log("License found", LogEntryType.Positive);
                                return nfo;
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// checks FileSize against TSE-license
        /// </summary>
        /// <param name="pFile"></param>
        /// <returns></returns>
        private bool CheckFileSize(FileInfo pFile)
        {
            // A missing file passes the size check; both callers rule out null before calling.
            if (pFile == null)
            {
                return true;
            }

            var size = 106;
            this.Log("expecting fileSize: " + size + " bytes", LogEntryType.Info);
            if (pFile.Length != size)
            {
                // A file of exactly 212 bytes, twice the expected 106, is accepted with a warning;
                // every other length fails.
                if (pFile.Length == 212)
                {
                    this.Log("FileSize has double size (should be no problem)", LogEntryType.Warning);
                }
                else
                {
                    this.Log("FileSize not matching", LogEntryType.Error);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// checks filname matches TSE-serial
        /// </summary>
        /// <param name="pFile"></param>
        /// <returns></returns>
        private bool CheckName(FileSystemInfo pFile, string pDriveLetter)
        {
            // Unlike CheckFileSize, a null file fails here.
            if (pFile == null)
            {
                return false;
            }

            var expectedName = GetExpectedName(pDriveLetter);
            this.Log("expected name of license: " + expectedName, LogEntryType.Info);
            // The comparison is ordinal and case-sensitive, so 11020022160001.ENC would not match
            // 11020022160001.enc.
            if (pFile.Name != expectedName)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// obtains expected name for licence based on TSE-Serial
        /// excample:
        /// tsenumber 1102002216
        /// licence file should be named: 11020022160001.enc
        /// </summary>
        /// <returns></returns>
        private static string GetExpectedName(string pDriveLetter)
        {
            var serial = TSEHelper.GetSerialTSE(pDriveLetter);
            if (string.IsNullOrEmpty(serial))
            {
                throw new Exception("cannot obtain serial from TSE");
            }

            // Keeps the first 14 characters of the serial; a shorter serial makes Substring throw
            // ArgumentOutOfRangeException.
            return serial.Substring(0, 14) + ".enc";
        }

        private static FileInfo GetLicenceFile(string pDriveLetter)
        {
            if (string.IsNullOrEmpty(pDriveLetter))
            {
                return null;
            }
            // Only the top directory is searched; when several .enc files exist, the one returned
            // depends on the order GetFiles yields.
            string[] files = System.IO.Directory.GetFiles(pDriveLetter, "*.enc", SearchOption.TopDirectoryOnly);
            foreach (var file in files)
            {
                if (string.IsNullOrEmpty(file) == false)
                {
                    var nfo = new FileInfo(file);
                    return nfo;
                }
            }

            return null;
        }
    }
}
