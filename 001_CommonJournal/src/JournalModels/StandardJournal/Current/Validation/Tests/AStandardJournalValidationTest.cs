/*
 * Base class for the standard-journal validation tests. It keeps the journal under test and
 * supplies helpers that build origin references, record errors and count receipts.
 */
using System;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.General.Validation;
using Common_Journal.JournalModels.General.Validation.Details;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Measures;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.General;

namespace Common_Journal.JournalModels.StandardJournal.Current.Validation.Tests
{
    public abstract class AStandardJournalValidationTest : AValidationTest
    {
        protected StandardJournal Model { get; set; }


        /// <summary>
        /// Stores the journal for DoValidation in the subclasses; the base constructor receives
        /// null as its third argument.
        /// </summary>
        protected AStandardJournalValidationTest(StandardJournal pStandardJournal, String pTestName,String pTestDescription) : base(pTestName, pTestDescription, null)
        {
            Model = pStandardJournal;
        }

        /// <summary>
        /// Packs a receipt's list index together with its end date and number, so that a message
        /// can point to the exact receipt.
        /// </summary>
        protected DataOriginInfo CreateDataOriginInfo(int pIndexOfReceipt, DateTime pDateOfReceipt, long pReceiptNumber)
        {
            DataOriginInfo ret = new DataOriginInfo
                                     {
                                         IndexReference = pIndexOfReceipt,
                                         ReceiptReference = new ReceiptReference(pDateOfReceipt, pReceiptNumber)
                                     };
            return ret;
        }

        /// <summary>
        /// Records the failure in two places. When a receipt is given, the message is written as a
        /// validation note on that receipt, so it also shows up in a notes search. It is always
        /// added to the test's error messages under the applied test name.
        /// </summary>
        protected void AddValidationError(String pMessage, ValidationDetails pDetails,DataOriginInfo pOrigin,AReceipt pReceipt)
        {
            if (pReceipt != null)
            {
                pReceipt.AddNote(NoteSender.Validation, pMessage);
            }
            
            Messages.AddError(AppliedTestName, pMessage, pDetails, pOrigin);
        }

        
        /// <summary>
        /// Returns 0 when there is no journal or no receipt list, so callers can size progress
        /// without checking for null.
        /// </summary>
        protected int GetReceiptCount()
        {
            if (Model != null && Model.Receipts != null)
            {
                return Model.Receipts.Count;
            }
            return 0;
        }
    }
}
