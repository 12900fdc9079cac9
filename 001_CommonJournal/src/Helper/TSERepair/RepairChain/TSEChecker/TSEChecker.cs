/*
 * Confirms that the configured drive holds a supported TSE before later stages use it. Check
 * requires a drive letter, looks for the nine marker files in the drive root, and reads the device
 * info. It logs the serial, signature counters, password and initialization states, firmware type
 * and custom ID, then requires the expected branding and firmware type. The same info text becomes
 * the positive stage result. Each helper reads the device info again rather than receiving it.
 * With IgnoreTSEType set, the check is reported as passed without touching the drive, and
 * TrySolveProblems never repairs anything.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common_Journal.Helper.TSERepair.Helper;
using Common_Journal.Helper.TSERepair.Log;
using Common_Journal.Helper.TSERepair.RepairChain.General;
using BribeLix.FileInterpreter.WormInfo.Data;

namespace Common_Journal.Helper.TSERepair.RepairChain.TSEChecker
{
    /// <summary>
    /// Chain-Element that checks if a TSE is connected and is able to run in DEV-mode
    /// </summary>
    internal class TSEChecker : ARepairChainElement
    {
        public TSEChecker(RepairTool pOwner)
            : base(pOwner, "TSE check", RepairElementDevState.Stable)
        {
        }

        protected override bool Check(RepairParameter pPara)
        {
            if (pPara == null) throw new ArgumentNullException();
            var driveLetter = pPara.DriveLetter;
            // A missing drive letter fails with only a log entry and no stage result report.
            if (string.IsNullOrEmpty(driveLetter))
            {
                Log("No drive set", LogEntryType.Error);
                return false;
            }
            // IgnoreTSEType skips every device test below, including the marker-file check.
            if (pPara.IgnoreTSEType)
            {
                ReportPositiveResult("TSE check skipped by parameter");
                return true;
            }
            Log("Checking if swissbit TSE on drive: " + driveLetter, LogEntryType.Info);
            if (IsSwissbitTSE(driveLetter))
            {
                Log("Swissbit TSE recognized", LogEntryType.Info);
                var tseInfo = TSEHelper.GetTSEInfoFromDrive(driveLetter);
                if (tseInfo == null)
                {
                    Log("error getting TSE-info", LogEntryType.Info);
                    return false;
                }
                // The serial is needed for the hex string below, so a null serial fails the check.
                if (tseInfo.TSESerial == null)
                {
                    Log("error getting TSE-Serial", LogEntryType.Error);
                    return false;
                }
                // Each line ends with a newline; this block is both logged and reused as the
                // positive result message.
                var info = "Serial: " + tseInfo.TSESerial.ToHexadecimalString()  + "\n";
                info += "Sig: " + tseInfo.CreatedSignatures + " / " + tseInfo.MaxSignatures + "\n";
                info += "InitPW: " + tseInfo.InitialPasswordState + "\n";
                info += "InitState: " + tseInfo.InitializationState + "\n";
                info += "Type: " + tseInfo.FWType + "\n";
                info += "Brand: " + tseInfo.CustomID + "\n";
                Log(info, LogEntryType.Info);

                if (!CheckIfCorrectBranding(pPara))
                {
                    Log("Not supported TSE", LogEntryType.Error);
                    ReportNegativeResult("Not supported");
                    return false;
                }
                if (!DevStatusCheck(pPara))
                {
                    ReportNegativeResult("Wrong devState");
                    return false;
                }
                ReportPositiveResult(info);
                return true;
            }
            Log("Swissbit TSE not recognized", LogEntryType.Error);
            ReportNegativeResult("Swissbit TSE not recognized");
            return false;
        }

        protected override bool TrySolveProblems(RepairParameter pPara)
        {
            if (pPara  == null) throw new ArgumentNullException();
            // Nothing is repaired here; an empty negative result is recorded and false returned.
            ReportNegativeResult("");
            return false;
        }

        private bool CheckIfCorrectBranding(RepairParameter pPara)
        {
            if (pPara== null) throw new ArgumentNullException();
            if (pPara.IgnoreTSEType)
            {
                Log("Branding check not active", LogEntryType.Warning);
                return true;
            }
            var tseInfo = TSEHelper.GetTSEInfoFromDrive(pPara.DriveLetter);
            // The custom ID must equal MWDE exactly; the string comparison is ordinal and
            // case-sensitive.
            if (tseInfo != null && tseInfo.CustomID != "MWDE")
            {
                Log("Not expected branding: " + tseInfo.CustomID, LogEntryType.Info);
                return false;
            }
            Log("Branding is as expected: " + tseInfo.CustomID, LogEntryType.Info);
            return true;
        }

        private bool DevStatusCheck(RepairParameter pPara)
        {
            if (pPara == null) throw new ArgumentNullException();
            if (pPara.IgnoreTSEType)
            {
                Log("Dev state ignored", LogEntryType.Warning);
                return true;
            }
            var tseInfo = TSEHelper.GetTSEInfoFromDrive(pPara.DriveLetter);
            // The firmware type must equal the default value of the FWType enum; any other value
            // fails.
            const FWType expected = default(FWType);
            if (tseInfo.FWType != expected)
            {
                Log("FWType not matching " + expected, LogEntryType.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns ToString of the serial, not the hexadecimal form used in Check, and throws when
        /// the info or serial cannot be read.
        /// </summary>
        private static string GetSerialTSE(string pDriveLetter)
        {
            var tseInfo = TSEHelper.GetTSEInfoFromDrive(pDriveLetter);
            if (tseInfo != null && tseInfo.TSESerial != null)
            {
                return tseInfo.TSESerial.ToString();
            }
            throw new Exception("Nfo can not be retrieved");
        }

        /// <summary>
        /// All nine files must exist in the drive root, their names compared without case; a single
        /// missing file means the drive is not recognised.
        /// </summary>
        private static bool IsSwissbitTSE(string pDriveLetter)
        {
            var requiredFiles = new List<string> {"tse_comm.dat", "tse_info.dat", "tse_tar.001","tse_tar.002","tse_tar.003","tse_tar.004","tse_tar.005","tse_tar.006","tse_tar.007" };
            // Only file names are compared, so subfolders are ignored; a path that does not exist
            // yields an empty list and the first required file fails.
            var names = Directory.Exists(pDriveLetter) ? Directory.GetFiles(pDriveLetter).Select(Path.GetFileName).ToList() : new List<string>();
            foreach (var file in requiredFiles)
            {
                if (!names.Contains(file, StringComparer.OrdinalIgnoreCase)) return false;
            }
            return true;
        }
    }
}
