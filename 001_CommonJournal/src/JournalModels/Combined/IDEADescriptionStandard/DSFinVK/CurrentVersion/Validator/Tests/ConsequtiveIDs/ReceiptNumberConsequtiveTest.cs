/*
 * Checks that BON_NR in the BonKopf table rises by exactly one from row to row in stored order,
 * starting at 1. Every row records one result. A match is info. A mismatch is an error unless the
 * row's Z_NR differs from the previous row's; then it is only info, so any number may open a new
 * closing. BON_NR is already numeric, so no row is skipped. Progress is reported once per row.
 */
using System;

using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.General.Validation.Details;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Validator.Tests.ConsequtiveIDs
{
    /// <summary>
    /// Checks if the receipt-number is consequtive.
    /// </summary>
    public class ReceiptNumberConsequtiveTest : ADSFinVKTest
    {



        public ReceiptNumberConsequtiveTest(DSFinVK pModel)
            : base(
                "Consequtive receipt-number", "The ReceiptNumber is consequtive within a cashpoint-closing.", pModel)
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

            long tLastReceiptNumber = 0;
            // The first row expects BON_NR 1 and counts as a new closing unless its Z_NR is empty,
            // so a mismatch there is only info.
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

                long tCurrentReceiptNumber = BonkopfRow.BON_NR;
                long tExpectedReceiptNumber = tLastReceiptNumber + 1;

                string tCurrentCashPointClosingID = BonkopfRow.Z_NR;
                bool IsReset = tCurrentCashPointClosingID != tLastCashPointClosing;

                ValidationDetails tMissmatchNfo = new ValidationDetails();
                tMissmatchNfo.AddExpectedAndCurrentValue(tExpectedReceiptNumber, tCurrentReceiptNumber);

                // Example: closing 1 ends at BON_NR 7. A following row in closing 2 with BON_NR 1
                // is expected as 8 and mismatches, but it is only info. A row in closing 1 with
                // BON_NR 9 after 7 is an error.
                if (tMissmatchNfo.HasValueMissmatch())
                {
                    if (IsReset)
                    {
                        AddValidationInfo("BON_NR is not consequtive, but a new cashpoint-closing was started",
                            tMissmatchNfo, tCashPointClosingOriginInfo);
                    }
                    else
                    {
                        AddValidationError("BON_NR in cashpointClosing " + tCurrentCashPointClosingID + " is not consequtive",
                            tMissmatchNfo, tCashPointClosingOriginInfo);
                    }
                }
                else
                {
                    AddValidationInfo(
                        "BON_NR is as expected", tMissmatchNfo, tCashPointClosingOriginInfo);
                }


                // The actual values carry forward even after a mismatch, so one gap gives one
                // error and the rows after it are judged from the new number.
                tLastReceiptNumber = tCurrentReceiptNumber;
                tLastCashPointClosing = tCurrentCashPointClosingID;
            }



            ReportProcessEnded();
        }
    }
}
