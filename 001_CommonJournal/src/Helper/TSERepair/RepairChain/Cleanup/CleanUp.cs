/*
 * Repair-chain step for the TSE's app data directory. Check always reports success, because its
 * helper returns true both when the directory is missing and when it exists, logging "Cleanup
 * deactivated" in that case. TrySolveProblems deletes every top-level subdirectory of that
 * directory recursively and leaves the files placed directly in it.
 */
using System;
using System.IO;
using Common_Journal.Helper.TSERepair.Helper;
using Common_Journal.Helper.TSERepair.Log;
using Common_Journal.Helper.TSERepair.RepairChain.General;

namespace Common_Journal.Helper.TSERepair.RepairChain.Cleanup
{
    /// <summary>
    /// deletes all subdirectories in the app data directory of the TSE
    /// </summary>
    public class CleanUp :ARepairChainElement
    {
        public CleanUp(RepairTool pOwner)
            : base(pOwner, "CleanUp", RepairElementDevState.Stable)
        {
        }

        /// <summary>
        /// Returns true in every case and only logs which case applied.
        /// </summary>
        private bool CheckIfSomethingToArchive(RepairParameter pPara)
        {
            if (pPara == null) throw new ArgumentNullException();

            if (!Directory.Exists(DirectoryHelper.GetAppdataDir_TSE(TSEHelper.GetSerialTSE(pPara.DriveLetter))))
            {
                Log("Nothing to cleanup", LogEntryType.Info);
                return true;
            }

            Log("Cleanup deactivated", LogEntryType.Info);
            return true;
        }

        protected override bool Check(RepairParameter pPara)
        {
            if (pPara == null) throw new ArgumentNullException();

            // This branch cannot run while the helper above always returns true.
            if (!CheckIfSomethingToArchive(pPara))
            {
                ReportNegativeResult("There is something to clean up");
                return false;
            }

            ReportPositiveResult("Success");
            return true;
        }

        protected override bool TrySolveProblems(RepairParameter pPara)
        {
            if (pPara == null) throw new System.ArgumentNullException();

            var appdataDirTSE = DirectoryHelper.GetAppdataDir_TSE(TSEHelper.GetSerialTSE(pPara.DriveLetter));
            if (!string.IsNullOrEmpty(appdataDirTSE) && Directory.Exists(appdataDirTSE))
            {
                Log("Cleaning directory: " + appdataDirTSE, LogEntryType.Info);
                try
                {
                    // Only top-level subdirectories are listed. Each one is deleted with all its
                    // content, and files at the top level stay.
                    foreach (string dir in Directory.GetDirectories(appdataDirTSE, "*", SearchOption.TopDirectoryOnly))
                    {
                        if (string.IsNullOrEmpty(dir)) continue;

                        Directory.Delete(dir, true);
                    }
                    Log("Done", LogEntryType.Positive);

                }
                catch (Exception ex)
                {
                    // The first failing delete stops the loop. Directories deleted before it stay
                    // deleted, and the step fails.
                    ReportNegativeResult("Cleaning directory failed: " + ex.Message);
                    return false;
                }
            }
            else Log("Nothing to do", LogEntryType.Warning);

            ReportPositiveResult("Success");
            return true;
        }

    }
}
