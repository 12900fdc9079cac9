/*
 * Finds TSE volumes on the local machine. A drive qualifies when it is ready, carries the volume
 * label SWISSBIT and has a TSE_COMM.DAT file at its root. A configured folder qualifies when it
 * holds that file. Detect walks all drives and builds a TSE object for each match, and SBFileList
 * uses the string check to word its error message.
 */
using System;
using System.Configuration;
using System.IO;
using CytaNex.TSE;
using System.Reflection;
using log4net;
using SwissbitTSE = BribeLix.BribelixTSE;

namespace BribeLix.Helper
{
    public static class SwissbitTSEDetector
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        

        /// <summary>
        /// checks the local machine for swissbit TSEs and returns 
        /// a list of the found TSEs
        /// </summary>
        public static TSEList Detect()
        {
            var ret = new TSEList();
            Log.Info("Scanning system-drives for TSE");
            Log.Error("ErrorLog");

            var drives = DriveInfo.GetDrives();
            // The try wraps the whole loop, so an exception on one drive, such as from creating
            // the TSE object, ends the scan; TSEs found before it are still returned.
            try
            {
                foreach (var lDrive in drives)
                {
                    Log.Info($"scanning drive {lDrive}");
                    if (IsSwissbitTSE(lDrive))
                    {
                        Log.Info($"swissbitTSE found on {lDrive}");
                        var tse = new SwissbitTSE(lDrive.Name);
                        Log.Info($"TSE found: {tse}");
                        
                        ret.Add(tse);
                        
                    }
                    else
                    {
                        Log.Info($"no TSE found on {lDrive}");
                    }
                }
            }
            catch (Exception e)
            {
                Log.Error(e);
            }
            return ret;
        }


        private static bool SwissbitVersionVersionSupported(SwissbitTSE pTSE)
        {
            if (pTSE == null)
            {
                return false;
            }
            var info = pTSE.GetBribelixInfo(false);
            if (info == null || info.Version == null || info.Version.Firmware == null)
            {
                return false;
            }

            if (info.Version.Firmware.Equals(0, 6, 4))
            {
                return true;
            }
            if (info.Version.Firmware.Equals(0, 0, 244))
            {
                return true;
            }
            if (info.Version.Firmware.Equals(0, 0, 241))
            {
                return true;
            }

            if (info.Version.Firmware.Equals(1, 0, 1))
            {
                return true;
            }

            if (info.Version.Firmware.Equals(1, 0, 2))
            {
                return true;
            }

            return false;
        }

        public static bool IsSwissbitTSE(string pDriveLetter)
        {
            if (string.IsNullOrEmpty(pDriveLetter))
            {
                return false;
            }
            // A folder standing for a removable volume (appSettings RemovableVolumeFolder, e.g. the
            // stand-in TSE drive) has no volume label: it counts when it holds the communication file.
            var volumeFolder = ConfigurationManager.AppSettings["RemovableVolumeFolder"];
            // Both paths are made absolute and stripped of trailing separators, so C:\tse\ and
            // C:\tse compare equal; the comparison is case-sensitive.
            if (!string.IsNullOrEmpty(volumeFolder) && Path.GetFullPath(volumeFolder).TrimEnd('/', '\\') == Path.GetFullPath(pDriveLetter).TrimEnd('/', '\\'))
            {
                return File.Exists(Path.Combine(pDriveLetter, "TSE_COMM.DAT"));
            }
            // Any other string is treated as a drive name and checked through its volume label.
            return IsSwissbitTSE(new DriveInfo(pDriveLetter));
        }

        public static bool IsSwissbitTSE(DriveInfo pDrive)
        {
            try
            {
                if (pDrive == null)
                {
                    return false;
                }
                if (!pDrive.IsReady)
                {
                    return false;
                }
                // The label must equal SWISSBIT exactly, including case.
                if (pDrive.VolumeLabel != "SWISSBIT")
                {
                    return false;
                }
                string[] files;
                try
                {
                    // GetFiles lists only the root's top-level files; if listing fails, the drive
                    // is rejected without logging.
                    files = Directory.GetFiles(pDrive.Name);
                }
                catch (Exception)
                {
                    return false;
                }
                foreach (var file in files)
                {
                    // Matching lowers the full path and tests by substring, so case does not
                    // matter, and any name that merely contains tse_comm.dat also matches.
                    if (file.ToLower().Contains("tse_comm.dat"))
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception e)
            {
                // Any other failure, such as reading the label, is logged and reported as not a
                // TSE.
                Log.Error(e);
                return false;
            }
        }



    }
}
