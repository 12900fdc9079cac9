/*
 * Checks each cashpoint closing (Stamm_Abschluss row) against the receipt payment rows that belong
 * to it. For every closing, the stated payment total Z_SE_ZAHLUNGEN is read as a decimal and
 * compared with the sum that BonKopf_Zahlarten returns for the closing's Z_NR, Z_ERSTELLUNG and
 * Z_KASSE_ID. Payment type and name are passed as null, unlike the per-payment-type test that
 * passes them from Z_Zahlart. Each closing yields one error or one info entry, reported through
 * the base class's progress calls.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf_Zahlarten.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Abschluss;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Validator.Tests.SumTests
{
    /// <summary>
    /// Check if the sums within a payment variant matches
    /// </summary>
    public class CashpointClosingPaymentTypeTest : ADSFinVKTest
    {
        public CashpointClosingPaymentTypeTest(JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.DSFinVK pModel) : 
            base("CashpointClosing Cash / Uncash", "Tests if the sums for cash and uncash are matching with the single transactions within that cashpointClosing (StammAbschluss)", pModel)
        {

        }

        public override void DoValidation()
        {

            StammAbschlussTable lStammAbschlussTable = Model.Tables.GetByTableType(typeof(StammAbschlussTable)) as StammAbschlussTable;
            Tables.BonKopf_Zahlarten.BonKopf_ZahlartenTable lReceiptPaymentTable = Model.Tables.GetByTableType(typeof(Tables.BonKopf_Zahlarten.BonKopf_ZahlartenTable)) as Tables.BonKopf_Zahlarten.BonKopf_ZahlartenTable;

            // If either table or its rows are missing, nothing is checked and no progress process
            // is started.
            if(lReceiptPaymentTable == null || lReceiptPaymentTable.Rows == null)
            {
                return;
            }
            if (lStammAbschlussTable == null || lStammAbschlussTable.Rows == null)
            {
                return;
            }

            // Progress advances once per closing row, so the total passed here is the closing row
            // count.
            InitMainProcess(this.AppliedTestName, lStammAbschlussTable.Rows.Count);
            foreach (Tables.Stamm_Abschluss.Rows.StammabschlussRow lStammAbschlussRow in lStammAbschlussTable.Rows)
            {
                ReportMainProgress(1);
                decimal lCashpointClosingAmountForParymentKind = 0;
                // An empty Z_SE_ZAHLUNGEN leaves the expected amount at 0; it is still compared,
                // so a closing with transactions summing to 120 is checked as 0 against 120.
                if (!string.IsNullOrEmpty(lStammAbschlussRow.Z_SE_ZAHLUNGEN))
                {
                    try
                    {
                        // A conversion failure is swallowed and the expected amount stays 0, the
                        // same as for an empty field.
                        lCashpointClosingAmountForParymentKind = Common_Journal.Helper.Converter.ConvertHelper.StringToDecimal3(lStammAbschlussRow.Z_SE_ZAHLUNGEN);
                    }
                    catch (System.Exception)
                    {
                        //ignore - no special treatment.
                    }
                }
                //look up sum of the transactions..
                decimal lSumOfTransaction = lReceiptPaymentTable.SumUpByCashpointClosingAndPaymentTypeName(lStammAbschlussRow.Z_NR, lStammAbschlussRow.Z_ERSTELLUNG, lStammAbschlussRow.Z_KASSE_ID, null, null );


                // The origin points to the 1-based row of the closing table and carries the
                // closing's date from GetDateTime.
                var originInfo = new Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.DataOriginInfo(this)
                {
                    TableReference = new Common_Journal.JournalModels.General.OriginInfo.TableOriginInfo() { Name = lStammAbschlussTable.TableMetadata.Name, Row = (lStammAbschlussTable.Rows.IndexOf(lStammAbschlussRow) + 1) },
                    ReceiptReference = new Common_Journal.JournalModels.General.OriginInfo.ReceiptReference()
                    {
                        ReceiptDate = lStammAbschlussRow.GetDateTime()
                    }
                };

                
                Common_Journal.JournalModels.General.Validation.Details.ValidationDetails Details = new Common_Journal.JournalModels.General.Validation.Details.ValidationDetails();
                // The stated closing total is the expected value and the summed transactions are
                // the current value; HasValueMissmatch decides between error and info.
                Details.AddExpectedAndCurrentValue(lCashpointClosingAmountForParymentKind, lSumOfTransaction);

                if (Details.HasValueMissmatch())
                {
                    
                    AddValidationError("Z-Bon Zahlungssumme entspricht nicht den summen der einzelnen Transaktionen", Details, originInfo);
                }
                else
                {

                    AddValidationInfo("Z-Bon Zahlungssumme wie erwartet", Details, originInfo);
                }
            }
            ReportProcessEnded();
            

        }
    }
}
