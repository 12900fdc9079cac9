/*
 * Compares the software version reported by each cash-register journal on the TSE drive with the
 * newest firmware known for that register model, and reports the outcome as the stage result.
 * Check gets the journal models from the base class and interprets each one. It then reads that
 * journal's newest complete register info, parses the version and asks FirmwareHelper for the
 * newest version for the model. Each register adds a summary line to one message, which becomes
 * the positive or pending result. Check returns true on every path, so the base Run never calls
 * TrySolveProblems for this element.
 */
using Common_Journal.Helper.TSERepair.Helper;
using Common_Journal.Helper.TSERepair.Log;
using Common_Journal.Helper.TSERepair.RepairChain.General;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.Interpreter.JournalMetadata.Producer;

namespace Common_Journal.Helper.TSERepair.RepairChain.FirmwareCheck
{


    /// <summary>
    /// Check if firmware newer version exists
    /// </summary>
    public class FirmwareCheck : ARepairChainElement
    {

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pOwner"></param>
        public FirmwareCheck(RepairTool pOwner) : base(pOwner, "Firmware", RepairElementDevState.Stable)
        {

        }


        /// <summary>
        /// Executes the check
        /// </summary>
        /// <param name="pPara"></param>
        /// <returns></returns>
        protected override bool Check(RepairParameter pPara)
        {
            if (pPara == null)
            {
                throw new System.ArgumentNullException();
            }
            // The base helper returns an empty list, not null, when the drive holds no journals;
            // the message then stays empty and the result is positive.
            var journalModels =
                GetAllJournalModelsFromTSE(pPara.DriveLetter);
            string msg = "";
            bool isNewerSwVersion = false;
            if (journalModels != null)
            {
                foreach (var anJournalModels in journalModels)
                {
                    if (anJournalModels == null)
                    {
                        continue;
                    }
                    if (Owner != null)
                    { 
                        // Forwards status events to the owner; subscribing before Interpret lets
                        // events raised during interpretation reach the tool.
                        anJournalModels.StatusChanged += Owner.GeneralSubEventsHandler;
                    }
                    // Interpret runs before GetAllDataProducer, which reads its data from the
                    // interpreted journal.
                    anJournalModels.Interpret(new InterpretationParameter());
                    var allDataProducer = anJournalModels.GetAllDataProducer();
                    if (allDataProducer != null)
                    {
                        RegisterInfo cashregSettings = allDataProducer.GetNewestCompleteCashregisterInfo();
                        // Each of the three missing-data cases logs the same warning and skips
                        // only this journal, so the loop goes on with the next one.
                        if (cashregSettings == null)
                        {
                            Log("could not retrieve current firmware", LogEntryType.Warning);
                            continue;
                        }

                        if (string.IsNullOrEmpty(cashregSettings.SoftwareVersion))
                        {
                            Log("could not retrieve current firmware", LogEntryType.Warning);
                            continue;
                        }

                        if (string.IsNullOrEmpty(cashregSettings.CashregisterModel))
                        {
                            Log("could not retrieve current firmware", LogEntryType.Warning);
                            continue;
                        }

                        System.Version currentSoftwareVersion;
                        try
                        {
                            // A version such as "1.2.3GER" is reduced to "1.2.3" before parsing; a
                            // string that still does not parse is skipped with no log entry and no
                            // message line.
                            currentSoftwareVersion =
                                new System.Version(cashregSettings.SoftwareVersion.Replace("GER", ""));
                        }
                        catch (System.Exception)
                        {

                            continue;
                        }
                        System.Version latestFirmware =
                            FirmwareHelper.GetNewestFirmwareByModel(cashregSettings.CashregisterModel);
                        // Each register adds one line, so several journals of the same model add
                        // several lines.
                        msg += cashregSettings.CashregisterModel + " Jetzige: " + currentSoftwareVersion + " Aktuelle: " + latestFirmware + "\n";
                        
                        
                        if (IsNewerSoftwareVersion(currentSoftwareVersion, latestFirmware))
                        {
                            isNewerSwVersion = true;
                            // An outdated firmware is logged as an error, but the stage result
                            // becomes pending, not error.
                            Log("Es gibt eine neuere Firmware für " + cashregSettings.CashregisterModel, LogEntryType.Error);
                        }
                        else
                        {
                            Log("Firmware ist auf dem aktuellen Stand", LogEntryType.Positive);
                        }

                    }


                }
            }
            if (isNewerSwVersion == false)
            {
                ReportPositiveResult(msg);
                return true;
            }

            // The pending result carries the same summary message that the positive branch would
            // report.
            ReportPendingResult(msg);
            return true;
        }

        static bool IsNewerSoftwareVersion(System.Version pCurrent, System.Version pNewest)
        {
            if (pCurrent == null && pNewest != null)
            {
                return true;
            }

            // A null newest version, or both values null, makes the property access throw; the
            // catch turns that into true, the same answer as a null current version with a
            // non-null newest one.
            try
            {
                if (pCurrent.Major != pNewest.Major)
                {
                    return pCurrent.Major < pNewest.Major;
                }

                if (pCurrent.Minor != pNewest.Minor)
                {
                    return pCurrent.Minor < pNewest.Minor;
                }

                return pCurrent.Build < pNewest.Build;

            }
            catch (System.Exception)
            {
                return true;
            }



        }

        protected override bool TrySolveProblems(RepairParameter pPara)
        {
            //Geht nicht
            return true;
        }
    }
}
