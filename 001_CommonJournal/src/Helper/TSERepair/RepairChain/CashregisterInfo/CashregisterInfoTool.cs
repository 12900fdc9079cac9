/*
 * Repair-chain step that reads the journal models stored on the TSE and reports their cash
 * register metadata. While iterating, it forwards each model's status events to the owner and
 * stores the serial of the last cash register info found in pPara.MaybeClientID. Check returns
 * true whether or not models are found, and TrySolveProblems does nothing and returns true.
 */
using System;
using Common_Journal.Helper.TSERepair.RepairChain.General;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel;

namespace Common_Journal.Helper.TSERepair.RepairChain.CashregisterInfo
{
    /// <summary>
    /// reads the cash register infos from the journals on the TSE
    /// </summary>
    public class CashregisterInfoTool : ARepairChainElement
    {
        public CashregisterInfoTool(RepairTool pOwner) 
            : base(pOwner, "CashregisterInfo", RepairElementDevState.Stable)
        {
        }

        protected override bool Check(RepairParameter pPara)
        {
            if (pPara == null) throw new ArgumentNullException();


            var models = GetAllJournalModelsFromTSE(pPara.DriveLetter);


            string message = "";

            // When no models are found, the result is only marked pending and the check still
            // passes.
            if (models == null)
            {
                message += "Keine Kassen gefunden";

                ReportPendingResult(message);
                return true;
            }


            foreach (P1P2BasedModel journalModel in models)
            {
                if (journalModel == null) continue;
                if (Owner!=null)
                {
                    // Each model's status changes go to the owner's general handler. Nothing here
                    // unsubscribes them.
                    journalModel.StatusChanged += Owner.GeneralSubEventsHandler;
                }

                var metaData = journalModel.GetAllCompleteDataProducer();

                if (metaData != null)
                {
                    var lastCashregisterInfo = metaData.GetLastCashregisterInfo();

                    if (lastCashregisterInfo != null)
                    {
                        // Each model that has cash register info overwrites the value, so the last
                        // such model in iteration order decides MaybeClientID.
                        pPara.MaybeClientID = lastCashregisterInfo.Serial;
                        
                    }
                }

                if (metaData != null && metaData.Count>0)
                {
                    // Only metadata with at least one entry adds its text to the report, one block
                    // per model.
                    message += metaData + "\n";
                }
                
            }

            ReportPositiveResult(message);
            return true;
        }

        protected override bool TrySolveProblems(RepairParameter pPara)
        {
            return true;
        }
    }


}
