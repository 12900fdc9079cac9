/*
 * Keeps a running cash balance over every cash (Bar) payment row of the receipt payment table
 * (BonKopf_Zahlarten) and records, row by row, whether that balance has dropped below zero. The
 * rows are filtered by payment type, summed in the order the filter returns them, and each step
 * yields an error or an info entry. Validation entries are tied back to the row's position in the
 * full payment table. The base class's process calls are used in order: initialise with the row
 * count, report one step per row, then end.
 */
namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Validator.Tests.SumTests
{
    /// <summary>
    /// Checks, if there are negative balances in the ladebestand for bar
    /// </summary>
    public class CashamountPositiveTest : ADSFinVKTest
    {
        public CashamountPositiveTest(DSFinVK pModel) : 
            base("Cash-Amount is always > 0", "Checks, if there are negative values in the CashInDrawer-Measure at any time.", pModel)
        {

        }

        /// <summary>
        /// Do the test process
        /// </summary>
        public override void DoValidation()
        {
            // Every early return here comes before InitMainProcess, so a missing model or table
            // produces neither progress nor validation entries.
            if (Model == null || Model.Tables == null)
            {
                return;
            }
            Tables.BonKopf_Zahlarten.BonKopf_ZahlartenTable lReceiptPaymentForms = Model.Tables.GetByTableType(typeof(Tables.BonKopf_Zahlarten.BonKopf_ZahlartenTable)) as Tables.BonKopf_Zahlarten.BonKopf_ZahlartenTable;
            if (lReceiptPaymentForms == null || lReceiptPaymentForms.Rows == null)
            {
                //THERE ARE NO RECEIPT-PAYMENT ENTRIES IN THE DATASET
                return;
            }

            // Only rows of payment type Bar are kept; their position in the full table is looked
            // up again below for the origin reference.
            var lZahlArtBarTable = lReceiptPaymentForms.GetRowsByPaymentType( JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Payment.Rows.ZahlartTyp.Bar);
            if(lZahlArtBarTable == null)
            {
                //SKIP TEST... THERE ARE NO CASH PAYMENTS WITHIN THE RECEIPTS
                return;
            }

            //Start operation with (0 € = erfolg!)
            decimal lCashamount = 0;

            // The progress total is the number of cash rows, matching the one ReportMainProgress
            // call per loop pass.
            InitMainProcess(AppliedTestName, lZahlArtBarTable.Count);
            foreach(JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf_Zahlarten.Rows.BonKopf_ZahlartRow lBarPayment in lZahlArtBarTable)
            {
                ReportMainProgress(1);

                //Get date for the receiptPaymentvalue
                int lPaymentReceiptRowNumber = lReceiptPaymentForms.Rows.IndexOf(lBarPayment);
                // The row number is the index in the full payment table, not in the filtered cash
                // list, made 1-based by adding one.
                var originInfo = new Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.DataOriginInfo(this)
                {
                    TableReference = new Common_Journal.JournalModels.General.OriginInfo.TableOriginInfo() { Name = lReceiptPaymentForms.TableMetadata.Name, Row = (lPaymentReceiptRowNumber + 1) }
                };

                //Add the total amount of the paymentform to all previous calculated amounts
                lCashamount += lBarPayment.GetBaseCurrencyAmountAsDecimal();
                // The expected value is always 0 and the current value is the running total, e.g.
                // amounts 50 then -80 give 50 (info) and then -30 (error).
                Common_Journal.JournalModels.General.Validation.Details.ValidationDetails Details = new Common_Journal.JournalModels.General.Validation.Details.ValidationDetails();
                Details.AddExpectedAndCurrentValue(0, lCashamount);
                // A balance of exactly zero takes the info branch; only a strictly negative total
                // is an error.
                if (lCashamount < 0)
                {
                    AddValidationError("Der Bar-Ladebestand ist an einer Stelle < 0", Details, originInfo);
                }
                else
                {
                    
                    AddValidationInfo("Der Bar-Ladebestand ist > 0", Details, originInfo);
                }



            }

            ReportProcessEnded();
        }  
    }
}
