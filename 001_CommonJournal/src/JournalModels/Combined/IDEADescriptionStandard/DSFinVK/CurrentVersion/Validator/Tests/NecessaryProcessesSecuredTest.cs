/*
 * Checks a DSFinVK model so that each receipt header row whose receipt type needs securing has a
 * matching row in the TSE transactions table, judged only by whether that row exists. DoValidation
 * walks the header rows once and looks up the transaction by four key fields. It asks
 * DSFinVKHelper whether the receipt type is secureable, then records an error or info entry tied
 * to the header row's 1-based position. Progress is opened with the row count, advanced once per
 * row and closed at the end.
 */
using Common_Journal.JournalModels.Combined.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.TSE_Transaktionen;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.TSE_Transaktionen.Row;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.General.OriginInfo;
using System;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Validator.Tests
{
    public class NecessaryProcessesSecuredTest : ADSFinVKTest
    {
        public NecessaryProcessesSecuredTest(DSFinVK pModel)
            : base("NecessaryProcessesSecuredTest", "Tests, if all necessary receiptTypes have security rows (this test only checking, if security rows are exist, not if they are valid)", pModel)
        {
        }

        public override void DoValidation()
        {
            DSFinVK currentModel = Model;
            // A missing model or table set ends the test silently, before any progress process is
            // started, so nothing is recorded and ReportProcessEnded is not called.
            if (currentModel == null || currentModel.Tables == null)
            {
                return;
            }

            BonKopfTable bonKopf;

            bonKopf = currentModel.Tables.GetByTableType(typeof(BonKopfTable)) as BonKopfTable;

            if (bonKopf == null || bonKopf.Rows == null)
            {
                return;
            }

            TSETransaktionenTable tse_transaktionen;

            tse_transaktionen = currentModel.Tables.GetByTableType(typeof(TSETransaktionenTable)) as TSETransaktionenTable;

            // The transaction table may be absent; the name is then null, which prints as empty
            // text in the messages, and every secureable row is reported as an error.
            string tseTableName = tse_transaktionen?.TableMetadata?.Name;

            int toDoCount;

            toDoCount = bonKopf.Rows.Count;

            // The total equals the header row count, matching one ReportMainProgress(1) per
            // iteration, including rows later skipped by continue.
            InitMainProcess(AppliedTestName, toDoCount);

            foreach (BonkopfRow currentBonkopfRow in bonKopf.Rows)
            {
                ReportMainProgress(1);

                DataOriginInfo currentBonkopfRowDataOriginInfo;

                // IndexOf plus one makes the reported position 1-based, so the first header row is
                // reported as row 1.
                currentBonkopfRowDataOriginInfo = new DataOriginInfo()
                {
                    TableReference = new TableOriginInfo()
                    {
                        Name = bonKopf.TableMetadata.Name,
                        Row = bonKopf.Rows.IndexOf(currentBonkopfRow) + 1,
                    }
                };

                TSETransaktionenRow referencedTSETransactionRow;

                referencedTSETransactionRow = null;

                if (tse_transaktionen != null)
                {
                    // The four header fields form the lookup key; a null result is treated as no
                    // matching transaction row.
                    referencedTSETransactionRow = tse_transaktionen.GetRowByKeyAttributes(currentBonkopfRow.Z_NR, currentBonkopfRow.Z_ERSTELLUNG, currentBonkopfRow.Z_KASSE_ID, currentBonkopfRow.BON_ID);
                }

                bool secureable;

                // If the helper throws for a receipt type, that row gets one validation error and
                // the loop moves on without the security check.
                try
                {
                    secureable = DSFinVKHelper.IsSecureableReceiptType(currentBonkopfRow.BON_TYP);
                }
                catch (Exception)
                {
                    AddValidationError($"could not check ReceiptType {currentBonkopfRow.BON_TYP}", pOrigin: currentBonkopfRowDataOriginInfo);
                    continue;
                }

                // Only secureable types can produce an error; a found transaction is still
                // recorded as info.
                if (secureable)
                {
                    if (referencedTSETransactionRow == null)
                    {
                        string message;

                        message = $"A securable transaction in {bonKopf.TableMetadata.Name} has no tse_transaction in {tseTableName}";

                        AddValidationError(message, pOrigin: currentBonkopfRowDataOriginInfo);
                    }
                    else
                    {
                        string message;

                        message = $"A securable transaction in {bonKopf.TableMetadata.Name} has a tse_transaction in {tseTableName}";

                        AddValidationInfo(message, pOrigin: currentBonkopfRowDataOriginInfo);
                    }
                }
                else
                {
                    // Non-secureable rows always get an info entry, whether or not a transaction
                    // row was found.
                    string message;

                    message = $"A not securable transaction in {bonKopf.TableMetadata.Name} has a tse_transaction in {tseTableName}. Thats ok, but not necessary";

                    AddValidationInfo(message, pOrigin: currentBonkopfRowDataOriginInfo);
                }
            }

            // Closes the process opened by InitMainProcess; reached only when the header table and
            // its rows exist.
            ReportProcessEnded();
        }
    }
}
