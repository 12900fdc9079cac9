/*
 * For each header record that is a training record, checks that the transaction log message
 * reached through the last log-message link among its dependent records carries process data
 * containing the text "AVTraining". GroupByHeader pairs each header with its dependent records,
 * and progress advances once per pair. Only nine training record types go through this check; any
 * other training header gets an info entry saying it need not be secured. A missing link or an
 * unreadable log message gives a warning, while empty process data or a missing marker gives an
 * error. Entries raised before the log message is found point at the header index plus one, later
 * ones at the header index itself.
 */
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.General.Validation;
using CytaNex.LogMessages.ApplicationData.Transaction;
using System.Collections.Generic;
using CytaNex.IF.LogMessageLink;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests.TrainingProcessData
{
    /// <summary>
    /// Tests, if the process-data for cash-process is correct for training-processes
    /// JTI.INF.47
    /// </summary>
    public class TrainingProcessDataTest : AP1P2BasedModelTest
    {
        public TrainingProcessDataTest(P1P2BasedModel pModel) : base(pModel, "Training process-data-test"
            , "Checks, if the correct training-data is transmitted to the TSE")
        {
        }

        public override void DoValidation()
        {
            if (P1P2BasedModel == null)
                return;

            P1P2BasedModel p1P2RecordList = P1P2BasedModel;
            if (p1P2RecordList == null || p1P2RecordList.RecordList == null)
                return;

            var headerDictionary = p1P2RecordList.RecordList.GroupByHeader();
            if (headerDictionary == null)
            {
                return;
            }

            InitMainProcess(AppliedTestName, headerDictionary.Count);

            // Pairs with a null header, null dependents, no classification or a non-training
            // header add no entry, but still count toward progress.
            foreach (KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> classificationPair in headerDictionary)
            {
                ReportMainProgress(1);
                P1P2BasedRecord header = classificationPair.Key;
                P1P2BasedRecordList dependentInformationList = classificationPair.Value;

                if (header != null && dependentInformationList != null &&
                    header.Classification != null &&
                    header.IsAnyTrainingRecord())
                {
                    // For a header at index 4 of the record list, this reference is 5.
                    DataOriginInfo gDataOrigin = new DataOriginInfo(this)
                    {
                        IndexReference = p1P2RecordList.RecordList.IndexOf(header) + 1
                    };

                    if (header.Classification != null)
                    {
                        // These nine types are the training records expected to have secured
                        // process data.
                        if (header.Classification.RecordType == P1ContentType.TrainingCancelReceipt ||
                            header.Classification.RecordType == P1ContentType.TrainingLoan ||
                            header.Classification.RecordType == P1ContentType.TrainingPayout ||
                            header.Classification.RecordType == P1ContentType.TrainingProforma ||
                            header.Classification.RecordType == P1ContentType.TrainingTableInvoice ||
                            header.Classification.RecordType == P1ContentType.TrainingTableSplit ||
                            header.Classification.RecordType == P1ContentType.TrainingPickup ||
                            header.Classification.RecordType == P1ContentType.TrainingTableMerge ||
                            header.Classification.RecordType == P1ContentType.TrainingReceipt)
                        {
                            LogMessageLinkList logMessageLinks = dependentInformationList.GetLogMessageLinks();
                            if (logMessageLinks == null)
                            {
                                AddValidationWarning("There are no logMessageLinks", null, gDataOrigin);
                                continue;
                            }
                            // Only the last link of the process is examined; any earlier links are
                            // not checked here.
                            LogMessageLink lastLink = logMessageLinks.GetLast();

                            // This overload resolves the log message from the link itself; null
                            // gives a warning, not an error.
                            var logMessage = GetLogMessageOfSecurity(lastLink);
                            if (logMessage == null)
                            {
                                AddValidationWarning("no logMessages found", null, gDataOrigin);
                                continue;
                            }
                            
                            // redefine the gDataOrigin (because it is not the cash refcence but the process reference);
                            gDataOrigin = new DataOriginInfo(this) { IndexReference = p1P2RecordList.RecordList.IndexOf(header) };
                            
                            // From here on, entries use the reference reassigned just above, so
                            // the header at index 4 is now reported as 4 instead of 5.
                            if (logMessage.ApplicationData == null || logMessage.ApplicationData.CertifiedData == null)
                            {
                                AddValidationWarning("could not parse logMessage correctly", null, gDataOrigin);
                                continue;
                            }

                            // The as-cast yields null when the certified data is not transaction
                            // data, which leads to the same warning as missing process data.
                            CertifiedDataTransaction transactionCertifiedData = logMessage.ApplicationData.CertifiedData as CertifiedDataTransaction;

                            if (transactionCertifiedData == null || transactionCertifiedData.ProcessData == null || transactionCertifiedData.ProcessData.PlainContent == null)
                            {
                                AddValidationWarning("could not parse logMessage correctly", null, gDataOrigin);
                                continue;
                            }

                            // The process bytes are read as ASCII text, and the test below is a
                            // case-sensitive substring search anywhere in that text.
                            var processContent = transactionCertifiedData.ProcessData.PlainContent.ToAsciiString();
                            if (string.IsNullOrEmpty(processContent))
                            {
                                AddValidationError("processData is empty", null, gDataOrigin);
                                continue;
                            }

                            if (!processContent.Contains("AVTraining"))
                            {
                                AddValidationError("ProcessData do not contain AVTraining", null, gDataOrigin);
                                continue;
                            }
                            else
                                AddValidationInfo("ProcessData contains AVTraining", null, gDataOrigin);

                        }
                        else
                        {
                            // The record type name is added to the message so the entry shows
                            // which training type was skipped.
                            AddValidationInfo("Training-Process must not be secured: " + header.Classification.RecordType.ToString(), null,gDataOrigin);
                        }
                    }
                }
            }
            // Reached after all pairs, closing the progress started with one step per header
            // group.
            ReportProcessEnded();
        }
    }
}
