/*
 * Checks each per-payment-type closing entry in Z_Zahlart against the receipt payment rows in
 * BonKopf_Zahlarten. For every Z_Zahlart row, Z_ZAHLART_BETRAG is parsed as the expected amount.
 * The transaction sum is looked up with the full key: Z_NR, Z_ERSTELLUNG, Z_KASSE_ID, ZAHLART_TYP
 * and ZAHLART_NAME. Each row yields one error or info entry whose message spells out that key,
 * reported through the base class's progress calls.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf_Zahlarten;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Z_Zahlart;
using System;
using System.Linq;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Validator.Tests.SumTests
{
    /// <summary>
    /// test, if the payment-sums are matching with the payment-closing information in Z_Zahlung-Table
    /// </summary>
    public class Z_PaymentTableSumTest : ADSFinVKTest
    {
        public Z_PaymentTableSumTest(JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.DSFinVK pModel) :
            base("Z_PaymentSum-Test", "Checks, if the paymentSums in Z_PaymentTable (Z_Zahlart) is matching with the single transactions (BonKopf_Zahlarten)", pModel)
        {

        }

        public override void DoValidation()
        {
            // Missing model, tables or rows end the test before InitMainProcess, so no progress or
            // entries appear.
            if(Model == null || Model.Tables == null)
            {
                return;
            }
            Z_ZahlartTable lZParymentTable = Model.Tables.GetByTableType(typeof(Z_ZahlartTable)) as Z_ZahlartTable;
            BonKopf_ZahlartenTable lReceiptPaymentTable = Model.Tables.GetByTableType(typeof(BonKopf_ZahlartenTable)) as BonKopf_ZahlartenTable;

            if(lReceiptPaymentTable == null || lReceiptPaymentTable.Rows == null)
            {
                return;
            }

            if (lZParymentTable == null || lZParymentTable.Rows == null)
            {
                return;
            }
            
            // One progress step is reported per Z_Zahlart row, matching this total.
            InitMainProcess(AppliedTestName, lZParymentTable.Rows.Count);
            foreach (var lZParymentRow in lZParymentTable.Rows)
            {
                ReportMainProgress(1);
                decimal lCashpointClosingAmountForParymentKind = 0;
                // An empty Z_ZAHLART_BETRAG, or one that fails to convert, is compared as 0
                // against whatever the transactions sum to.
                if (!string.IsNullOrEmpty(lZParymentRow.Z_ZAHLART_BETRAG))
                {
                    try
                    {
                        lCashpointClosingAmountForParymentKind = Common_Journal.Helper.Converter.ConvertHelper.StringToDecimal3(lZParymentRow.Z_ZAHLART_BETRAG);
                    }
                    catch(Exception)
                    {
                        //ignore - no special treatment.
                    }
                }
                //look up sum of the transactions.. 

                decimal lSumOfTransaction = lReceiptPaymentTable.SumUpByCashpointClosingAndPaymentTypeName(lZParymentRow.Z_NR, lZParymentRow.Z_ERSTELLUNG, lZParymentRow.Z_KASSE_ID, lZParymentRow.ZAHLART_TYP, lZParymentRow.ZAHLART_NAME);


                // The origin uses the 1-based row in Z_Zahlart and the date from GetDateTime.
                var originInfo = new Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.DataOriginInfo(this)
                {
                    TableReference = new Common_Journal.JournalModels.General.OriginInfo.TableOriginInfo() { Name = lZParymentTable.TableMetadata.Name, Row = (lZParymentTable.Rows.IndexOf(lZParymentRow) + 1) },
                    ReceiptReference = new Common_Journal.JournalModels.General.OriginInfo.ReceiptReference()
                    {
                        ReceiptDate = lZParymentRow.GetDateTime()
                    }
                };

                // The lookup key is built into the message so each error or info entry shows which
                // closing and payment kind it refers to.
                string lQueryString = "Z_NR: " + lZParymentRow.Z_NR + " Z_ERSTELLUNG: " + lZParymentRow.Z_ERSTELLUNG + " Z_KASSE_ID: " + lZParymentRow.Z_KASSE_ID + " ZAHLART_TYP: " + lZParymentRow.ZAHLART_TYP + " ZAHLART_NAME: " + lZParymentRow.ZAHLART_NAME;
                Common_Journal.JournalModels.General.Validation.Details.ValidationDetails Details = new Common_Journal.JournalModels.General.Validation.Details.ValidationDetails();
                // The stated closing amount is the expected value and the transaction sum is the
                // current value; HasValueMissmatch chooses between error and info.
                Details.AddExpectedAndCurrentValue(lCashpointClosingAmountForParymentKind, lSumOfTransaction);

                if (Details.HasValueMissmatch())
                {
                    AddValidationError("Z-Payment-entry do not match with the single transactions for  query " + lQueryString, Details, originInfo);
                }
                else
                {
                    AddValidationInfo("Z-Payment-entry is as expected for query " + lQueryString, Details, originInfo);
                }
            }
            ReportProcessEnded();
        }
    }
}
