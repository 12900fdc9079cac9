/*
 * Compares each receipt header (BonKopf) total with the sum of that receipt's positions
 * (BonPosTable). For every receipt with a BON_ENDE value, the positions are summed by BON_ID and
 * UMS_BRUTTO is parsed as the expected total. A mismatch of at least 0.01 is an error. A smaller
 * one is only a warning, treated as rounding. Equal values give an info entry. Progress is
 * reported per receipt row through the base class.
 */
using Common_Journal.Helper.Converter;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.General.Validation.Details;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Validator.Tests.SumTests
{
    /// <summary>
    /// Check if the receiptsums are the same as the sums of the positions
    /// </summary>
    public class ReceiptSumTest : ADSFinVKTest
    {
        public ReceiptSumTest(JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.DSFinVK pModel) : 
            base("ReceiptSum matches sum of positions", "checks, if the receiptsums are matching with the sum of the containing positions", pModel)
        {

        }

        public  override void DoValidation()
        {
            JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf.BonKopfTable lReceiptTable = Model.Tables.GetByTableType(typeof(JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf.BonKopfTable)) as Tables.BonKopf.BonKopfTable;
            JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonPosTable.BonPosTable lReceiptPositionsTable = Model.Tables.GetByTableType(typeof(JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonPosTable.BonPosTable)) as Tables.BonPosTable.BonPosTable;
            
            // TableMetadata is checked here because its Name is used in every origin reference
            // below.
            if(lReceiptTable == null || lReceiptPositionsTable == null || lReceiptTable.Rows == null || lReceiptTable.TableMetadata ==null || lReceiptPositionsTable.Rows == null)
            {
                return;
            }
            // Progress counts all header rows, including null rows and rows without BON_ENDE,
            // which advance progress but record nothing.
            InitMainProcess(this.AppliedTestName, lReceiptTable.Rows.Count);
            foreach(JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf.Rows.BonkopfRow lRow in lReceiptTable.Rows)
            {

                ReportMainProgress(1);
                if(lRow == null)
                {
                    continue;
                }
                int lRowNumber = lReceiptTable.Rows.IndexOf(lRow);
                // Receipts with an empty BON_ENDE are skipped entirely, with no error, warning or
                // info entry.
                if (!string.IsNullOrEmpty(lRow.BON_ENDE))
                {
                    // DateTime.Parse uses the current culture and throws a FormatException for
                    // text it cannot read; nothing here catches it.
                    System.DateTime lReceiptDate = System.DateTime.Parse((lRow.BON_ENDE));
                    var originInfo = new Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.DataOriginInfo(this)
                    {
                        TableReference = new Common_Journal.JournalModels.General.OriginInfo.TableOriginInfo() { Row = lRowNumber + 1, Name = lReceiptTable.TableMetadata.Name },
                        ReceiptReference = new Common_Journal.JournalModels.General.OriginInfo.ReceiptReference()
                        {
                            ReceiptDate = lReceiptDate,
                            ReceiptNumber = lRow.BON_NR
                        }
                    };
                    // The positions are matched to the receipt by its BON_ID, and their sum
                    // becomes the current value.
                    decimal lPositionSum = lReceiptPositionsTable.GetSumByTransactionID((lRow.BON_ID));

                    // An empty or unconvertible UMS_BRUTTO leaves the expected total at 0, so any
                    // positions of that receipt are compared against zero.
                    decimal lReceiptTotalAmount = 0;
                    if (!string.IsNullOrEmpty(lRow.UMS_BRUTTO))
                    {
                        try
                        {
                           // StringToDecimal2 is used here, whereas the closing tests use
                           // StringToDecimal3.
                           lReceiptTotalAmount = ConvertHelper.StringToDecimal2(lRow.UMS_BRUTTO);
                        }
                        catch (System.Exception)
                        {
                            //ignore - no special treatment
                        }
                    }
                    ValidationDetails details = new ValidationDetails();
                    details.AddExpectedAndCurrentValue(lReceiptTotalAmount, lPositionSum);
                    
                    if (details.HasValueMissmatch())
                    {
                        // When Missmatch is not a ValueMissmatch, the cast yields null and neither
                        // an error nor a warning is recorded for this receipt.
                        ValueMissmatch lValueMisMatch = details.Missmatch as ValueMissmatch;
                        if(lValueMisMatch != null){
                            // The 0.01 threshold separates real differences from rounding, e.g. a
                            // Difference of 0.004 gives a warning and 0.02 gives an error.
                            if (lValueMisMatch.Difference >= 0.01m)
                            {
                                AddValidationError("positions-summen stimmen nicht mit der transaktions-gesamt-summe überein", details, originInfo);
                            }
                            else
                            {
                                AddValidationWarning("The positionSums had to be rounded. Rounding method seems to be correct..", details, originInfo);
                            }
                        }
                    }
                    else
                    {
                        AddValidationInfo("positions-summen stimmen mit transactions-summe überein", details, originInfo);
                    }

                }
            }
            ReportProcessEnded();
        }
    }
}
