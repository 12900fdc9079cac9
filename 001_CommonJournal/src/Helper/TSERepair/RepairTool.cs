/*
 * Runs the TSE repair chain and reports its progress, either synchronously through Run or on a
 * BackgroundWorker through RunBackground. RunToolChain builds a fresh chain and reads the TSE
 * serial that is passed with each entry to the log file writer. It then runs each element in
 * order, logging a headline per stage and stopping at the first failure. Every log entry goes
 * through WriteLogAndReportProgress, which can write it to a file and raises two progress reports:
 * one carrying the LogEntry and one carrying the current stage results. GenerateReport turns the
 * stage results into a German text report in the temp folder, which can be opened after a
 * successful run.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using Common_Journal.Helper.TSERepair.Helper;
using Common_Journal.Helper.TSERepair.Log;
using Common_Journal.Helper.TSERepair.RepairChain;
using Common_Journal.Helper.TSERepair.RepairChain.CashregisterInfo;
using Common_Journal.Helper.TSERepair.RepairChain.Filesystem;
using Common_Journal.Helper.TSERepair.RepairChain.FirmwareCheck;
using Common_Journal.Helper.TSERepair.RepairChain.General;
using Common_Journal.Helper.TSERepair.RepairChain.Journal;
using Common_Journal.Helper.TSERepair.RepairChain.Sam4sLicence;
using Common_Journal.Helper.TSERepair.RepairChain.TSEAccount;
using Common_Journal.Helper.TSERepair.RepairChain.TSEChecker;

namespace Common_Journal.Helper.TSERepair
{
    /// <summary>
    ///   This class provides functions in order to repair a TSE.
    ///   It reports the status via the Thread.ReportProgress
    /// </summary>
    public class RepairTool
    {
        /// <summary>
        /// Created on first access of Thread and reused for every later run.
        /// </summary>
        private BackgroundWorker mBackgroundWorker;
        private Log.Log              Log { get; set; }

        /// <summary>
        /// Null until a serial has been read; a failed read leaves the earlier value in place.
        /// </summary>
        private string CurrentTSESerial { get; set; }

        /// <summary>
        /// Null until the first run; ResultExists, ReportStageResults and GenerateReport read it
        /// afterwards.
        /// </summary>
        private TSERepairChain TSERepairChain { get; set; }

        /// <summary>
        /// Starts at construction time, so throttled status messages within the first five seconds
        /// after creating the tool are dropped.
        /// </summary>
        private DateTime LastStatusReport = DateTime.Now;

        private static readonly int StatusReportInSeconds = 5;

        /// <summary>
        ///   Should a hard written log-file be written? True is recommended, but in some use-case it might be desired to disable
        /// </summary>
        public bool WriteLogFile = true;

        /// <summary>
        ///   Creates a new instance of RepairTool
        /// </summary>
        public RepairTool()
        {
            Log = new TSERepair.Log.Log();
        }

        /// <summary>
        ///   the background thread that is used with async run
        /// </summary>
        public BackgroundWorker Thread
        {
            get
            {
                // Lazy creation means this getter never returns null; WorkerReportsProgress is set
                // because ReportProgress throws without it.
                if (mBackgroundWorker != null) return mBackgroundWorker;
                mBackgroundWorker          = new BackgroundWorker();
                mBackgroundWorker.DoWork  += new DoWorkEventHandler(BackgroundWorkerDoWork);
                mBackgroundWorker.WorkerReportsProgress = true;
                return mBackgroundWorker;
            }
        }

        private void BackgroundWorkerDoWork(object pSender, DoWorkEventArgs pE)
        {
            // An argument that is not a RepairParameter becomes null through as, and Run then
            // returns without doing anything.
            if (pE == null || pE.Argument == null) return;
            var para = pE.Argument as RepairParameter;
            Run(para);
        }

        /// <summary>
        ///   Writes a logentry and reports the progress of the background task.
        /// </summary>
        public void WriteLogAndReportProgress(string pMessage, LogEntryType pType = LogEntryType.Info, int pProgressPercent = 10)
        {
            var newEntry = new LogEntry(pMessage, DateTime.Now, pType);
            if (WriteLogFile && Log != null)
            {
                Log.WriteLogEntryToFile(CurrentTSESerial, newEntry);
            }
            if (Thread != null)
            {
                // Listeners receive two progress events per entry: this one with the LogEntry as
                // user state, then one at 0 percent with the RepairChainResultList, so they must
                // tell them apart by type.
                Thread.ReportProgress(pProgressPercent, newEntry);
                ReportStageResults();
            }
        }

        /// <summary>
        ///   Reports the given status. But only if the status should be reported at all (configure: StatusReportInSeconds)
        /// </summary>
        /// <param name="pMessage">status to be reported</param>
        public void ReportStatusIfNeccessary(string pMessage)
        {
            // Messages arriving within five seconds of the last reported one are dropped, not
            // queued.
            if (StatusHasToBeReported())
            {
                WriteLogAndReportProgress(pMessage);
                LastStatusReport = DateTime.Now;
            }
        }

        private bool StatusHasToBeReported()
        {
            // The comparison is strictly greater, so a gap of exactly five seconds is still
            // throttled.
            return (DateTime.Now - LastStatusReport).TotalSeconds > StatusReportInSeconds;
        }

        internal void GeneralSubEventsHandler(object pPsender, object pArgs)
        {
            if (pArgs != null)
            {
                // Every non-null argument reaches the console, even those throttled below.
                Console.WriteLine("Status reporting: " + pArgs);
                ReportStatusIfNeccessary(pArgs.ToString());
            }
        }

        private bool RunToolChain(RepairParameter pPara)
        {
            if (pPara == null) throw new ArgumentNullException();
            // A new chain per run, owned by this tool, so stage results of an earlier run are
            // discarded.
            TSERepairChain = new TSERepairChain(this);
            if (TSERepairChain == null || TSERepairChain.Count < 1)
                throw new Exception("internal error");

            try
            {
                // Read before any stage runs, so entries from every stage of this run are filed
                // under the same serial.
                CurrentTSESerial = TSEHelper.GetSerialTSE(pPara.DriveLetter);
            }
            catch (Exception)
            {
                // can be ignored because tool-checker catches up with this issue
            }
            for (int i = 0; i <  TSERepairChain.Count; i++)
            {
                var currentElement = TSERepairChain[i];
                if (currentElement == null) continue;
                var stageHeadline = "Stage " + i + ": " + currentElement.Name;
                // Uses i+1 so the last stage reaches 100; with the thirteen chain elements, stage
                // 0 reports 1/13 of 100, cut to 7 percent.
                var percentage = GetPercentualValue(i+1, TSERepairChain.Count);
                WriteLogAndReportProgress(stageHeadline, LogEntryType.InfoHeader, percentage);

                // The first element whose Run returns false ends the chain, and later elements do
                // not run.
                if (!currentElement.Run(pPara))
                {
                    WriteLogAndReportProgress(stageHeadline+ " -> failed", LogEntryType.Error);
                    if (pPara.GenerateReport)
                    {
                        // On failure the report is written but not opened; on success, below, it
                        // is written and its path is passed to Process.Start.
                        GenerateReport();
                    }
                    return false;
                }
                WriteLogAndReportProgress(stageHeadline + " -> success", LogEntryType.Positive);
            }

            if (pPara.GenerateReport)
            {
                Process.Start(GenerateReport().FullName);
            }
            return true;
        }

        /// <summary>
        /// Generates a report for the last run checks.
        /// </summary>
        public FileInfo GenerateReport()
        {
            string fullReportTSE = "no info";
            string fullReportCashRegisterInfo = "no info";
            string fullReportFileSystem = "no info";
            string fullReportJournal = "no info";
            string fullReportLicence = "no info";
            string fullReportFirmware = "no info";
            string fullReportTSEAccount = "no info";
            string fullReportInitState = "no info";
            string fullReportSelftest = "no info";
            // A section stays no info when no chain exists or an element has no result; elements
            // without a section, such as TSEWriteCheck, ArchivingTool and CleanUp, are left out.
            if (TSERepairChain != null)
            {
                var results = this.TSERepairChain.GetStageResults();
                if (results != null)
                {
                    foreach (var stageResult in results)
                    {
                        if (stageResult == null) continue;
                        // Matching is by element type, not by position, so reordering the chain
                        // does not change the report layout.
                        if (stageResult.SenderAsElement is TSEChecker)
                        {
                            fullReportTSE = stageResult.Message;
                        }
                        if (stageResult.SenderAsElement is CashregisterInfoTool)
                        {
                            fullReportCashRegisterInfo = stageResult.Message;
                        }
                        if (stageResult.SenderAsElement is FileSystemTools)
                        {
                            fullReportFileSystem = stageResult.Message;
                        }
                        if (stageResult.SenderAsElement is JournalTool)
                        {
                            fullReportJournal = stageResult.Message;
                        }
                        if (stageResult.SenderAsElement is LicenceFileTool)
                        {
                            fullReportLicence = stageResult.Message;
                        }
                        if (stageResult.SenderAsElement is FirmwareCheck)
                        {
                            fullReportFirmware = stageResult.Message;
                        }
                        if (stageResult.SenderAsElement is TSEAccountTool)
                        {
                            fullReportTSEAccount = stageResult.Message;
                        }
                        if (stageResult.SenderAsElement is RepairChain.InitializationState.InitializationStateTool)
                        {
                            fullReportInitState = stageResult.Message;
                        }
                        if (stageResult.SenderAsElement is RepairChain.TSESelfTest.TSESelfTestElement)
                        {
                            fullReportSelftest = stageResult.Message;
                        }
                    }
                }
            }

            string fullReport = "TSE PRÜFUNG\n";
            // The d format gives the short date pattern of the current culture.
            fullReport += "Datum: " + DateTime.Now.ToString("d") + "\n";
            fullReport += CreateHeader1("Fehlerbeschreibung");
            fullReport += "Keine\n";
            fullReport += CreateHeader1("Hinweise");
            fullReport += "Keine\n";

            fullReport += CreateHeader1("HardwareInfo");
            fullReport += CreateHeader2("Technische Sicherheits Einrichtung (TSE)");
            fullReport += fullReportTSE + "\n";
            fullReport += CreateHeader2("Kasse");
            fullReport += fullReportCashRegisterInfo + "\n";
            fullReport += CreateHeader1("Testergebnisse");

            fullReport += CreateHeader2("1. Dateisystem");
            fullReport += fullReportFileSystem + "\n";

            fullReport += CreateHeader2("2. Journal");
            fullReport += fullReportJournal + "\n";

            fullReport += CreateHeader2("3. Lizenz");
            fullReport += fullReportLicence + "\n";

            fullReport += CreateHeader2("4. Firmware Kasse");
            fullReport += fullReportFirmware + "\n";

            fullReport += CreateHeader2("5. TSE Selbst-Test");
            fullReport += fullReportSelftest + "\n";

            fullReport += CreateHeader2("6. TSE Zugang");
            fullReport += fullReportTSEAccount + "\n";

            fullReport += CreateHeader2("7. TSE Init-Status");
            fullReport += fullReportInitState + "\n";

            // Sections 8 and 9 are unchecked boxes to be filled in by hand, not taken from stage
            // results.
            fullReport += CreateHeader2("8. Testbuchung Kasse");
            fullReport += "[ ] Durchgeführt\n";

            fullReport += CreateHeader2("9. Einlesen / Anzeigen DALNETEC");
            fullReport += "[ ] Durchgeführt\n";


            var name = "TSETestReport_";
            // The name is derived from the current time in 100-nanosecond units of ToFileTime.
            name += DateTime.Now.ToFileTime()+ ".txt";
            var filename = Path.GetTempPath() + "\\" + name;
            if (File.Exists(filename))
            {
                File.Delete(name);
            }
            // WriteAllText replaces any existing content and writes the text as UTF-8.
            File.WriteAllText(filename, fullReport);
            return new FileInfo(filename);
        }

        private string CreateHeader2(string pHeader)
        {
            return "__ " + pHeader + " __\n";
        }

        private string CreateHeader1(string pHeader)
        {
            string summary = "";
            if (!string.IsNullOrEmpty(pHeader))
            {
                summary = pHeader;
            }
            string line = "";
            var length = summary.Length;
            // Pads the header to about 72 characters: for Hinweise, length 8 gives 35 - 4 = 31, so
            // each loop runs 32 times and the line is 32 + 8 + 32 = 72 characters before the
            // newline.
            var headerLength = (35 - length/2);
            for (var i = 0; i <= headerLength; i++) line += ".";
            line += pHeader;
            for (var i = 0; i <= headerLength; i++) line += ".";
            line += "\n";
            return line;
        }

        private void ReportStageResults()
        {
            // Does nothing before the first run, while no chain exists.
            if (TSERepairChain == null || Thread == null) return;
            var stageResults = TSERepairChain.GetStageResults();
            Thread.ReportProgress(0, stageResults);
        }

        private static int GetPercentualValue(int pA, int pB)
        {
            // Decimal division keeps the fraction before the cast; with int division every stage
            // but the last would give 0. Example: 3 of 13 gives 23.07, which is cut to 23.
            decimal a = pA;
            decimal b = pB;
            return (int) ((a/b)*100);
        }

        /// <summary>
        ///   Runs the tool in an asynchronous manner
        /// </summary>
        public void RunBackground(RepairParameter pPara)
        {
            if (pPara == null) return;
            // A call while the worker is busy is ignored without notice, so a second background
            // run cannot start on top of the first.
            if (Thread != null && !Thread.IsBusy)
                Thread.RunWorkerAsync(pPara);
        }

        /// <summary>
        ///   Runs the tool in an synchronous manner
        /// </summary>
        public void Run(RepairParameter pPara)
        {
            if (pPara == null) return;
            // The final message goes through the same log and progress path as the stage messages.
            if (!RunToolChain(pPara))
            {
                WriteLogAndReportProgress("Es scheint Probleme mit der TSE zu geben", LogEntryType.Error);
                return;
            }
            WriteLogAndReportProgress("Prüfung beendet", LogEntryType.Positive);
        }

        /// <summary>
        ///   Is called after tool has been finished and indicates if there are any results.
        ///   The results are collected by the chain objects.
        /// </summary>
        /// <returns> true if stage-results are available</returns>
        public bool ResultExists()
        {
            // GetStageResults always returns a new list, so this is true as soon as any run has
            // built a chain, even one that stopped at its first stage.
            return TSERepairChain != null && TSERepairChain.GetStageResults() != null;
        }
    }
}
