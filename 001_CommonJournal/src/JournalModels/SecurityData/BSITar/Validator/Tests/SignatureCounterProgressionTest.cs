/*
 * Walks the log messages in order and checks that each protocol signature counter is one more than
 * the previous counter, starting from 1. Restarts at 1 and a first counter other than 1 give
 * warnings, and any other jump gives an error. After a mismatch the expectation follows the value
 * that was found, so one gap is reported once.
 */
using CytaNex.LogMessages;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.General.Validation.Details;

namespace Common_Journal.JournalModels.SecurityData.BSITar.Validator.Tests
{
    /// <summary>
    /// Tests, if the signatureCounter is progressive
    /// </summary>
    public class SignatureCounterProgressionTest : ABsiTarTest
    {
        /// <summary>
        /// Constructor with journal
        /// </summary>
        /// <param name="pJournal"></param>
        public SignatureCounterProgressionTest(BsiTar pJournal)
            : base(pJournal, "SignatureCounterProgressionTest", "Checks progression of signatureCounter")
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

            // The first counter is expected to be 1.
            long expected_Sig = 1;

            if (this.Model != null && this.Model.LogMessages != null)
            {
                foreach (LogMessage message in this.Model.LogMessages)
                {
                    this.ReportMainProgress(1);
                    DataOriginInfo dataOrigin = this.CreateDataOrigin(message);
                    // Every message with protocol data is checked, not only transactions, because
                    // each signed message gets its own counter value.
                    if (message != null && message.ProtocolData != null)
                    {
                        long current_Sig = message.ProtocolData.SignatureCounter;
                        ValidationDetails details = new ValidationDetails();
                        details.AddExpectedAndCurrentValue(expected_Sig, current_Sig);

                        if (details.HasValueMissmatch())
                        {
                            // A jump back to 1 is read as a restart, and a first message above 1
                            // as a trimmed log. Only other gaps are errors.
                            if (current_Sig == 1)
                            {
                                this.AddValidationWarning("SigCounter is starting at 1 again (maybe a factory reset)", details, dataOrigin);
                            }
                            else if (expected_Sig == 1)
                            {
                                this.AddValidationWarning("SigCounter is not starting at 1 (maybe due to filtering)", details, dataOrigin);
                            }
                            else
                            {
                                this.AddValidationError("SignatureCounter is not as expected", details, dataOrigin);
                            }
                            // The expectation follows the found value. For example, 1, 2, 5, 6
                            // gives one error at 5, and 6 then matches.
                            expected_Sig = current_Sig;
                        }
                        else
                        {
                            this.AddValidationInfo("TransactionID is as expected", details, dataOrigin);
                        }

                        // Runs after both a match and a mismatch, so the next message is expected
                        // to be one higher.
                        expected_Sig++;
                    }
                }
                this.ReportProcessEnded();
            }
        }
    }
}
