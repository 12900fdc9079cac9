/*
 * Checks the form of each transaction log message's certified data and reports what it finds.
 * Errors cover a missing transaction, a missing process data type, process data that was not
 * parsed into a known type, and a finish without process data. Warnings cover additional data that
 * is present, and info confirms expected empty or known process data. One message can produce
 * several results, because the checks do not stop at the first finding.
 */
using CytaNex.LogMessages;
using CytaNex.LogMessages.ApplicationData.Transaction;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.General;
using CytaNex.LogMessages.Helper;
using CytaNex.LogMessages.Meta;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;

namespace Common_Journal.JournalModels.SecurityData.BSITar.Validator.Tests
{
    /// <summary>
    /// Test
    /// </summary>
    public class ProcessDataTransactionTest : ABsiTarTest
    {
        /// <summary>
        /// Constructor with journal
        /// </summary>
        /// <param name="pJournal"></param>
        public ProcessDataTransactionTest(BsiTar pJournal)
            : base(pJournal, "Processdata format-test", "Tests, if the format for cashregister-specfic-data is well known")
        {
        }

        /// <summary>
        /// Validates the current tar-file
        /// </summary>
        public override void DoValidation()
        {

            // Without data the test returns before InitProcess and reports no progress.
            if (!this.DataExists())
            {
                return;
            }

            this.InitProcess();

            if (this.Model == null)
            {
                return;
            }
            if (this.Model != null && this.Model.LogMessages != null)
            {
                foreach (LogMessage message in this.Model.LogMessages)
                {
                    this.ReportMainProgress(1);
                    DataOriginInfo dataOrigin = this.CreateDataOrigin(message);
                    // Only transaction log messages are examined. Null and other message types are
                    // passed over without a result.
                    if (message != null && message.ApplicationData != null && message.ApplicationData.CertifiedDataType == CertifiedDataType.LogTra)
                    {
                        CertifiedDataTransaction certifiedDataTransaction = message.ApplicationData.CertifiedData as CertifiedDataTransaction;

                        // A transaction log whose certified data is not a CertifiedDataTransaction
                        // is reported as an error here.
                        if (certifiedDataTransaction == null)
                        {
                            this.AddValidationError("Certified data was null", null, dataOrigin);
                        }
                        else
                        {
                            // A null type and the Unknown type count alike as not set.
                            if (certifiedDataTransaction.ProcessDataType == null || certifiedDataTransaction.ProcessDataType.AsEnum == AoProcessDataType.Unknown)
                            {
                                this.AddValidationError("ProcessDataType is not set", null, dataOrigin);
                            }
                            // Both kinds of additional data are expected to be null. Each one that
                            // is present gives its own warning.
                            if (certifiedDataTransaction.AdditionalExternalData != null)
                            {
                                this.AddValidationWarning("Additional external data was not null (null expected)", null, dataOrigin);
                            }
                            if (certifiedDataTransaction.AdditionalInternalData != null)
                            {
                                this.AddValidationWarning("Additional internal data was not null (null expected)", null, dataOrigin);
                            }
                            // Missing process data is normal for start and update messages. It is
                            // an error only for a finish, and other operation types leave no
                            // result.
                            if (certifiedDataTransaction.ProcessData == null)
                            {
                                if (certifiedDataTransaction.OperationType == OperationType.StartTransaction)
                                {
                                    this.AddValidationInfo("Processdata was null, but the operationType was StartTransaction (expected)", null, dataOrigin);
                                }
                                else if (certifiedDataTransaction.OperationType == OperationType.UpdateTransaction)
                                {
                                    this.AddValidationInfo("Processdata was null, but the operationType was UpdateTransaction (expected)", null, dataOrigin);
                                }
                                else if (certifiedDataTransaction.OperationType == OperationType.FinishTransaction)
                                {
                                    this.AddValidationError("Processdata was null, when operationType was finishTransaction", null, dataOrigin);
                                }
                            }
                            else if (certifiedDataTransaction.ProcessData is PlainProcessData)
                            {
                                // PlainProcessData means the content was not parsed into a
                                // specific cash-register format, so it counts as an unknown
                                // format.
                                this.AddValidationError("Processdata are not in expected format", null, dataOrigin);
                            }
                            else
                            {
                                // The type name is added to the message when present. Otherwise
                                // the message ends after the colon.
                                string processDataTypeAsString = "";
                                if (certifiedDataTransaction.ProcessDataType != null)
                                {
                                    processDataTypeAsString = certifiedDataTransaction.ProcessDataType.ToString();
                                }
                                this.AddValidationInfo("Processdata are specified: " + processDataTypeAsString, null, dataOrigin);
                            }
                        }


                    }
                }
            }
            this.ReportProcessEnded();
        }
    }
}
