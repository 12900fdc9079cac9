/*
 * Checks that the BON_ID values in the BonKopf table, parsed as whole numbers, rise by exactly one
 * from row to row in stored order, starting at 1. Each parsed row records one result. A match is
 * info. A mismatch is an error, unless the row's Z_NR differs from that of the previous parsed
 * row; then it is only info, so a new closing may restart the numbering. Progress is reported per
 * row between InitMainProcess and ReportProcessEnded.
 */
using System;

using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.General.Validation.Details;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Validator.Tests.ConsequtiveIDs
{
    public class BonIDTest : ADSFinVKTest
    {
        public BonIDTest(DSFinVK pModel)
            : base(
                "BonID consecutive", "BonID is consecutice in transaction-table (BonKopf)", pModel)
        {

        }


        public override void DoValidation()
        {

            //get the needed tables
            BonKopfTable tBonKopfTable = Model.Tables.GetByTableType(typeof(BonKopfTable)) as BonKopfTable;

            #region Check Tables and Table-Rows
            // A missing table or row list ends the test before progress starts, so nothing is
            // recorded.
            if (tBonKopfTable == null || tBonKopfTable.Rows == null)
            {
                return;
            }
            #endregion

            InitMainProcess(AppliedTestName, tBonKopfTable.Rows.Count);

            long tLastBonID = 0;
            // With these start values the first row expects BON_ID 1, and it counts as a new
            // closing unless its Z_NR is empty.
            string tLastCashPointClosing = "";

            foreach (BonkopfRow BonkopfRow in tBonKopfTable.Rows)
            {
                ReportMainProgress();
                // The origin's row number is the row's position plus one, so rows are numbered
                // from 1.
                var tRowIndex = tBonKopfTable.Rows.IndexOf(BonkopfRow);

                #region The origin-data for the events
                DataOriginInfo tCashPointClosingOriginInfo = new DataOriginInfo(this)
                {
                    TableReference = new TableOriginInfo
                    {
                        Name = tBonKopfTable.TableMetadata.Name,
                        Row = tRowIndex + 1
                    }
                };

                #endregion

                long tCurrentBonID = 0;
                try
                {
                    // A null, empty, non-numeric or out-of-range BON_ID makes long.Parse throw.
                    // The row is then skipped with no result and the previous values stay, so the
                    // next row is compared with the last parsed one.
                    tCurrentBonID = long.Parse(BonkopfRow.BON_ID);
                }
                catch (Exception)
                {
                    continue;
                }

                long tExpectedBonID = tLastBonID + 1;

                string tCurrentCashPointClosingID = BonkopfRow.Z_NR;
                bool IsReset = tCurrentCashPointClosingID != tLastCashPointClosing;

                ValidationDetails tValueDetails = new ValidationDetails();
                tValueDetails.AddExpectedAndCurrentValue(tExpectedBonID, tCurrentBonID);


                // Example: after BON_ID 41 in closing 3, BON_ID 43 in closing 3 is an error, while
                // BON_ID 1 in closing 4 is only info.
                if (tValueDetails.HasValueMissmatch())
                {
                    if (IsReset)
                    {
                        AddValidationInfo("BON_ID is not consequtive, but a new cashpoint-closing was started",
                            tValueDetails, tCashPointClosingOriginInfo);
                    }
                    else
                    {
                        AddValidationError("BON_ID in cashpointClosing " + tCurrentCashPointClosingID + " is not consequtive",
                            tValueDetails, tCashPointClosingOriginInfo);
                    }
                }
                else
                {
                    AddValidationInfo(
                        "BON_ID is as expected", tValueDetails, tCashPointClosingOriginInfo);
                }


                // The actual values carry forward even after a mismatch, so one gap yields one
                // error and later rows are judged from the new value.
                tLastBonID = tCurrentBonID;
                tLastCashPointClosing = tCurrentCashPointClosingID;
            }

            ReportProcessEnded();
        }
    }
}
