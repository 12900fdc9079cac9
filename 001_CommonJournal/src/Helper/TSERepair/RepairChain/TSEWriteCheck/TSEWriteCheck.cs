/*
 * Checks that a file can be created in the TSE drive root by creating and then deleting test.tst;
 * there is no repair step.
 */
using System;
using System.IO;
using Common_Journal.Helper.TSERepair.Log;
using Common_Journal.Helper.TSERepair.RepairChain.General;

namespace Common_Journal.Helper.TSERepair.RepairChain.TSEWriteCheck
{
    /// <summary>
    /// Chain-Element that checks if files can be written to TSE
    /// </summary>
    public class TSEWriteCheck : ARepairChainElement
    {
        public TSEWriteCheck(RepairTool pOwner):base(pOwner, "TSE-Write-Check", RepairElementDevState.Stable)
        {
        }

        protected override bool Check(RepairParameter pPara)
        {
            if (pPara  == null) throw new ArgumentNullException();
            // DriveInfo is built outside the try, so a string it cannot parse as a drive throws
            // instead of producing a negative result.
            var drive = new DriveInfo(pPara.DriveLetter);
            // With no free bytes the write test is skipped and reported as pending, returning true
            // so the chain goes on.
            if (drive.AvailableFreeSpace < 1)
            {
                ReportPendingResult("Schreibtest konnte nicht durchgeführt werden, weil die TSE keinen freien Speicherplatz hat");
                return true;
            }
            // The path is a plain concatenation, so DriveLetter must end with a separator, for
            // example E:\ giving E:\test.tst.
            Log("Doing write check. Writing file " + pPara.DriveLetter+ "test.tst", LogEntryType.Info);
            try
            {
                if (File.Exists(pPara.DriveLetter + "test.tst"))
                {
                    File.Delete(pPara.DriveLetter + "test.tst");
                }
                
                using (File.Create(pPara.DriveLetter + "test.tst"))
                {
                    ReportPositiveResult("file could be written to " + pPara.DriveLetter);
                }
            }
            catch (Exception)
            {
                ReportNegativeResult("TestDatei konnte nicht nach " +pPara.DriveLetter + " geschrieben werden. Ist vielleicht der Schreibschutz der TSE aktiv?");
                return false;
            }
            // The using block has already closed the stream, which the delete needs; an error here
            // is not caught.
            File.Delete(pPara.DriveLetter + "test.tst");
            return true;
        }

        protected override bool TrySolveProblems(RepairParameter pPara)
        {
            ReportNegativeResult("this cannot be fixed");
            return false;
        }
    }
}
