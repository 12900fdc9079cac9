/*
 * Checks that the transaction numbers of StartTransaction messages start at 0 and go up by one, in
 * log order. A drop back to 0 and a first number other than 0 give warnings, and any other jump
 * gives an error. After a mismatch the expectation follows the number found, so each gap is
 * reported only once.
 */
using CytaNex.LogMessages;
using CytaNex.LogMessages.ApplicationData.Transaction;
using CytaNex.LogMessages.Helper;
using CytaNex.LogMessages.Meta;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.General.Validation.Details;

namespace Common_Journal.JournalModels.SecurityData.BSITar.Validator.Tests
{
    /// <summary>
    /// Tests, if the TransactionID is progressive
    /// </summary>
    public class TransactionIDProgressionTest : ABsiTarTest
    {
        /// <summary>
        /// Constructor with journal
        /// </summary>
        /// <param name="pModel"></param>
        public TransactionIDProgressionTest(BsiTar pModel)
            : base(pModel, "TransactionIDProgression", "Tests, if the transactionID is progressive")
        {
        }

        /// <summary>
        /// Validates the current tar-file
        /// </summary>
        public override void DoValidation()
        {

            if (!this.DataExists())
            {
                return;
            }

            if (this.Model == null)
            {
                return;
            }

            // The first transaction is expected to carry number 0.
            long expectedTrans = 0;

            if (this.Model != null && this.Model.LogMessages != null)
            {
                foreach (LogMessage message in this.Model.LogMessages)
                {
                    this.ReportMainProgress(1);
                    DataOriginInfo dataOrigin = this.CreateDataOrigin(message);
                    if (message != null && message.ApplicationData != null && message.ApplicationData.CertifiedDataType == CertifiedDataType.LogTra)
                    {
                        CertifiedDataTransaction certifiedDataTransaction = message.ApplicationData.CertifiedData as CertifiedDataTransaction;
                        // Only StartTransaction messages are counted, so each transaction is
                        // checked once even though it has several log messages.
                        if (certifiedDataTransaction != null && certifiedDataTransaction.OperationType == OperationType.StartTransaction)
                        {
                            long currentTrans = certifiedDataTransaction.TransactionID;
                            ValidationDetails details = new ValidationDetails();
                            details.AddExpectedAndCurrentValue(expectedTrans, currentTrans);

                            if (details.HasValueMissmatch())
                            {
                                // A number of 0 later in the log is read as a restart, and a first
                                // number above 0 only as an unusual start. Other jumps are errors.
                                if (currentTrans == 0)
                                {
                                    this.AddValidationWarning("TransactionID is starting at 0 again (maybe a factory reset)", details, dataOrigin);
                                }
                                else if (expectedTrans == 0)
                                {
                                    this.AddValidationWarning("TransactionID is not starting at 0", details, dataOrigin);
                                }
                                else
                                {
                                    this.AddValidationError("TransactionID is not as expected", details, dataOrigin);
                                }
                                // Resynchronises on the number found. For example, 0, 1, 2, 7, 8
                                // gives one error at 7, where 3 was expected, and 8 then matches.
                                expectedTrans = currentTrans;
                            }
                            else
                            {
                                this.AddValidationInfo("TransactionID is as expected", details, dataOrigin);
                            }

                            // Runs after both a match and a mismatch, so the next start is
                            // expected to be one higher.
                            expectedTrans++;

                        }


                    }
                }
            }
            this.ReportProcessEnded();
        }
    }
}
