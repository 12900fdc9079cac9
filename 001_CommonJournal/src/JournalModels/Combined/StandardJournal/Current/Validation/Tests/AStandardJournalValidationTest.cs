/*
 * Base class for standard-journal tests. It holds the journal under test in Model and gives
 * derived tests shared helpers. One helper builds a DataOriginInfo that points at a receipt by its
 * position in Model.Receipts, its date and its receipt number, with the test itself as sender.
 * Another records an error both as a validation note on the receipt and in Messages under the
 * applied test name. A third counts receipts without failing on a missing model. Derived tests
 * pass their name and description straight through to AValidationTest.
 */
using System;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.General.Validation;
using Common_Journal.JournalModels.General.Validation.Details;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Validation.Tests
{
    public abstract class AStandardJournalValidationTest : AValidationTest
    {
        #region Public Properties

        /// <summary>
        /// Set once from the constructor; derived tests read their receipts from here.
        /// </summary>
        protected StandardJournal Model { get; set; }

        #endregion Public Properties

        #region Constructors

        protected AStandardJournalValidationTest(StandardJournal pStandardJournal, string pTestName, string pTestDescription) :base(pTestName,pTestDescription)
        {
            Model = pStandardJournal;
        }

        #endregion Constructors

        #region Protected Methods




        /// <summary>
        /// Returns null when the model, its receipt list, the receipt or the receipt header is
        /// missing. Otherwise the index comes from IndexOf on Model.Receipts, and date and number
        /// come from the header.
        /// </summary>
        protected DataOriginInfo CreateDataOriginInfo(AReceipt pReceipt)
        {
            if(Model == null || Model.Receipts == null)
            {
                return null;
            }

            if(pReceipt == null || pReceipt.Header == null)
            {
                return null;
            }

            return CreateDataOriginInfo(Model.Receipts.IndexOf(pReceipt), pReceipt.Header.DateTime, pReceipt.Header.ReceiptNumber);
        }

        /// <summary>
        /// Sender is set to this test instance, so the origin of a message identifies which test
        /// produced it.
        /// </summary>
        protected DataOriginInfo CreateDataOriginInfo(int pIndexOfReceipt, DateTime pDateOfReceipt, long pReceiptNumber)
        {
            return new DataOriginInfo()
            {
                IndexReference = pIndexOfReceipt,
                ReceiptReference = new ReceiptReference(pDateOfReceipt,pReceiptNumber),
                Sender = this,
            };
        }

        /// <summary>
        /// The note is attached only when a receipt is given, but the error is always added to
        /// Messages under AppliedTestName, with the supplied details and origin.
        /// </summary>
        protected void AddValidationError(string pMessage, ValidationDetails pDetails, DataOriginInfo pOrigin, AReceipt pReceipt)
        {
            if(pReceipt != null)
            {
                pReceipt.AddNote(NoteSender.Validation, pMessage);
            }

            Messages.AddError(AppliedTestName, pMessage, pDetails,pOrigin);

        }

        /// <summary>
        /// Returns 0 instead of throwing when either Model or its receipt list is null.
        /// </summary>
        protected int GetReceiptCount()
        {
            if(Model != null && Model.Receipts != null)
            {
                return Model.Receipts.Count;
            }
            return 0;
        }

        #endregion Protected Methods
    }
}
