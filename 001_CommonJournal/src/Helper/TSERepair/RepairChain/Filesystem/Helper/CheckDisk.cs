/*
 * Runs chkdsk.exe on a drive, relays every output line to the owner as progress, and answers each
 * non-empty line by writing 'J' to chkdsk's input. It judges the run by searching the collected
 * output for fixed phrases. Check runs chkdsk without parameters, and Repair runs it with /F up to
 * pRetryCount times, each successful run followed by Check. The output buffer and rename list are
 * static, so all instances share them. Run replaces the buffer on every call, but RenameList is
 * never cleared, so a file name recorded in one run still counts as seen in later runs.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Common_Journal.Helper.TSERepair.Log;

#endregion

namespace Common_Journal.Helper.TSERepair.RepairChain.Filesystem.Helper
{
    public class CheckDisk
    {
        
        /// <summary>
        /// Filled line by line during Run and read by CheckDiskOutput2Result after the process
        /// exits. Check inside Repair starts a new Run, which replaces it.
        /// </summary>
        private static List<string> _consoleOutput = new List<string>();
        /// <summary>
        /// Holds the quoted file names from rename lines for as long as the process lives.
        /// </summary>
        private static readonly List<string> RenameList = new List<string>();

        private RepairTool Owner        { get; }

        public CheckDisk(RepairTool pOwner)
        {
            Owner = pOwner;
        }


        public bool Check(string pDriveLetter)
        {
            Owner.WriteLogAndReportProgress("Checking FS", LogEntryType.Info, 10);

            // An empty parameter runs chkdsk in read-only mode, so the result only reflects the
            // output phrases.
            if (!Run(pDriveLetter, "", false))
            {
                Owner.WriteLogAndReportProgress("FS seems to have problems", LogEntryType.Error, 10);
                return false;
            }

            Owner.WriteLogAndReportProgress("FS seems to be fine", LogEntryType.Positive, 10);
            return true;
        }


        /// <summary>
        /// With pRetryCount 3, attempts run from 1 to 3. A Run returning false skips its Check and
        /// goes to the next attempt, and the first attempt whose Check passes returns true. A count
        /// of 0 or less makes no attempt and returns false.
        /// </summary>
        public bool Repair(string pDriveLetter, int pRetryCount=3)
        {
            if (Owner == null) throw new Exception("internal error");
            //Repair
            for (var i = 1; i <= pRetryCount; i++)
            {
                Owner.WriteLogAndReportProgress("Repair attempt " + i + " of " + pRetryCount, LogEntryType.Info, 10);

                if (!Run(pDriveLetter, "/F", true)) continue;
                if (Check(pDriveLetter))
                {
                    Owner.WriteLogAndReportProgress("Filesystem seems to be ok", LogEntryType.Positive, 10);
                    return true;
                }

                Owner.WriteLogAndReportProgress("Filesystem still not ok", LogEntryType.Error, 10);
            }

            Owner.WriteLogAndReportProgress("Filesystem still not ok. Giving up", LogEntryType.Error, 10);
            return false;
        }

        /// <summary>
        ///     checks and repairs file system
        /// </summary>
        private bool Run(string pDriveLetter, string pCheckDiskParameter, bool pRunAsAdmin=false)
        {

            Process p = CreateCheckDiskProcess(pDriveLetter, pCheckDiskParameter, pRunAsAdmin);
            if (p==null) throw new Exception("Checkdisk process not created");

            // A fresh list per run makes the result depend only on this run's output.
            _consoleOutput = new List<string>();


            p.Start();

            StreamReader sr = p.StandardOutput;
            StreamWriter sw = p.StandardInput;

            while (!sr.EndOfStream)
            {
                string output = sr.ReadLine();

                //break if recursive
                if (CheckOutputForRecursion(output))
                {
                    // A repeated rename closes the process and fails the run. The triggering line
                    // is neither stored nor reported.
                    p.Close();
                    return false;
                }


                _consoleOutput.Add(output);
                ReportStatus(output);


                if (string.IsNullOrEmpty(output)) continue;
                // The answer is sent after every non-empty line, not just after prompts, and is
                // flushed at once so chkdsk receives it while it waits.
                sw.Write('J');
                sw.Write(sw.NewLine);
                sw.Flush();


            }

            // Waits for exit only after stdout has ended, so the whole output has already been
            // collected.
            p.WaitForExit();

            return CheckDiskOutput2Result();
        }

        /// <summary>
        /// Reports a loop when chkdsk renames the same file whose name contains "EJALL" a second
        /// time. The file name is taken from between the first pair of double quotes, so a rename
        /// line without quotes is ignored.
        /// </summary>
        private static bool CheckOutputForRecursion(string pCurrentValue)
        {
            // The first line of a run is never checked, because the buffer is still empty at that
            // point.
            if (_consoleOutput==null || _consoleOutput.Count<1) return false;

            if (pCurrentValue.ToLower().Contains("umbenannt"))
            {
                // For example, a rename line containing "x_EJALL_1" in quotes splits so that
                // parts[1] is that name. The first time it is added to the list, and a later match
                // returns true. The "EJALL" match is case-sensitive, while "umbenannt" is matched
                // case-insensitively.
                string[] parts = pCurrentValue.Split('"');
                if (parts.Length < 2) return false;
                string fileName = parts[1];
                if (!fileName.Contains("EJALL")) return false;

                if (RenameList.Contains(fileName)) return true;

                RenameList.Add(fileName);
            }

            return false;
        }

        private void ReportStatus(string pOutput)
        {
            Owner?.WriteLogAndReportProgress(pOutput, LogEntryType.Info, 10);
        }

        /// <summary>
        /// Lines are scanned in output order, and the first line matching any phrase decides.
        /// Within one line the negative list is checked first. With no match the result is false.
        /// For example, "Es wurden keine Probleme festgestellt" does not contain the negative
        /// phrase but does contain "keine probleme festgestellt", so the result is true.
        /// </summary>
        private static bool CheckDiskOutput2Result()
        {
            List<string> negativeList = new List<string>()
            {
                "es wurden probleme festgestellt",
                "Korrekturen am Dateisystem",
                "speicherplatz"
            };

            List<string> positiveList = new List<string>()
            {
                "keine probleme festgestellt", 
                "korrekturen am dateisystem vorgenommen"
            };

            if (_consoleOutput!=null)
            {
                foreach (string line in _consoleOutput)
                {
                    if (string.IsNullOrEmpty(line)) continue;
                    string normalizedLine = line.ToLower();

                    if (ListContains(negativeList, normalizedLine)) return false;
                    if (ListContains(positiveList, normalizedLine)) return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Plain substring match of each list item in the already lower-cased line. A null list
        /// gives false.
        /// </summary>
        private static bool ListContains(IReadOnlyCollection<string> pList, string pNormalized)
        {
            if (pList!=null)
                foreach (string compareItem in pList)
                {
                    if (pNormalized.Contains(compareItem)) return true;
                }

            return false;
        }

        private static Process CreateCheckDiskProcess(string pDriveLetter, string pCheckDiskPara, bool pRunAsAdmin)
        {
            // Redirecting stdin and stdout needs UseShellExecute false. Arguments are the drive
            // plus a space plus the parameter, for example "E: /F".
            return new Process
            {
                StartInfo =
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardInput = true,

                    Verb = "runas", //runas as admin
                    FileName = "chkdsk.exe",
                    Arguments = pDriveLetter + " " + pCheckDiskPara
                }
            };
        }
    }
}
