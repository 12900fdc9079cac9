/*
 * Checks that the receipts pointing at a common progression target add up to that target's
 * turnover. DoValidation groups the receipt table by progression ID. For each group with a
 * positive key, it looks up the receipt row with that primary key and compares its TotalTurnover
 * with the group's turnover. A match is reported as info; a difference or a missing target row is
 * reported as an error.
 */
using System.Collections.Generic;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.General.Validation.Details;
using Common_Journal.JournalModels.Tables.Receipt;

namespace Common_Journal.JournalModels.Validation.Tests;

/// <summary>
/// [ReceiptProgressionTest]
/// Date of creation: 02-02-2023
/// </summary>
public class ReceiptProgressionTest : AMDIDEAValidationTest
{
    #region Properties
    public EVVAVEXDataModel Model { get; set; }
    #endregion

    public ReceiptProgressionTest(EVVAVEXDataModel pIDEADataModel) : base("receipt-progression-test", "checks, of the receipt-sums leading to the report-sums")
    {

        Model = pIDEADataModel;
    }

    public override void DoValidation()
    {
        ReceiptTable? receiptTable = Model.ReceiptTable;
        if (receiptTable == null)
        {
            // Both early exits still report the process as ended, so any progress display is
            // closed.
            ReportProcessEnded();
            return;
        }

        var resultsGroupedByProgressionReferences = receiptTable.GroupByProgressionID();
        if (resultsGroupedByProgressionReferences == null)
        {
            ReportProcessEnded();
            return;
        }
        
        InitMainProcess(AppliedTestName,resultsGroupedByProgressionReferences.Count);

        foreach (KeyValuePair<long,ReceiptRowList> pair in resultsGroupedByProgressionReferences)
        {
            // Counted before the key check, so groups without a reference are included in the
            // validated count.
            IncreaseValidatedElementCount(1);
            ReportMainProgress(1);
            long referencedID = pair.Key;

            // Keys of zero or less mean no reference.
            if (referencedID < 1)
            { // skip all rows without reference
                continue;
            }

            var origin = new DataOriginInfo()
            {
                TableReference = new TableOriginInfo(receiptTable.TableName , referencedID)
            };
            
            ValidationDetails details = new ValidationDetails(); // prepare reporting
            
            var progressionIndexedSet = pair.Value;            
            if (progressionIndexedSet != null)
            {

                // The group's own key is the primary key of the target row. A missing target row
                // is reported as an error.
                var progressionRow  = receiptTable.GetRowByPrimaryKey(referencedID);
                if (progressionRow == null)
                {
                    AddValidationError("progression-target not found", details, origin);
                    continue;
                }

                var progressionTarget = progressionRow.TotalTurnover;

               // The target's TotalTurnover is the expected value. A target of 150.00 against a
               // group turnover of 145.00 gives a mismatch error showing both values.
               details.AddExpectedAndCurrentValue(progressionTarget,progressionIndexedSet.GetTurnover());
                if (details.HasValueMissmatch())
                {
                   
                    AddValidationError("turnover of progression-elements does not match with progression-target" ,details , origin );
                    
                }
                else
                {
                   
                    AddValidationInfo("turnover of progression-elements matches with progression-target", details, origin);
                }
            }           
        }
        
        ReportProcessEnded();
    }
}
