/*
 * Base view model for P1P2-based cash register journals: it wraps a P1P2BasedModel, exposes its
 * records as a paged list and links record selection to log messages. SetValues stores the model
 * and rebuilds the record list through the RecordList setter, which subscribes to selection
 * changes. When a selected record has content type LogMessageLink, the handler parses a serial and
 * a signature counter from its content and raises the log message link event.
 * SelectDataByDataOrigin moves the selection to a record by index reference or, failing that, by
 * receipt number or date found on header records.
 */
using System;
using System.Linq;
using System.Windows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.ListViewModel;
using GUI_Common_Journal.JournalModels.Cashregister.P1P2Based.Element.Record;
using GUI_Common_Journal.JournalModels.Cashregister.P1P2Based.Record.List;
using GUI_Common_Journal.JournalModels.Cashregister.P1P2Based.Search;
using GUI_Common_Journal.JournalModels.General.Validation.Message.DataOrigin;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using CytaNex.Helper.ByteList;
using CytaNex.IF.LogMessageLink;

namespace GUI_Common_Journal.JournalModels.Cashregister.P1P2Based
{
    public abstract class P1P2BasedJournalModelVM : ACashregisterJournalModelVM,
        IConvertableViewModel<P1P2BasedModel>
    {
        private P1P2BasedSearcherVM mSearch;
        private P1P2BasedRecordListVM mRecordList;
        private Visibility mMonthSelectionVisibility;

        public Visibility MonthSelectionVisibility
        {
            get { return mMonthSelectionVisibility; }
            set
            {
                mMonthSelectionVisibility = value;
                ThrowPropertyChangedEvent("MonthSelectionVisibility");
            }
        }

        public P1P2BasedSearcherVM Search
        {
            // Created on first read, with this view model as its owner.
            get { return mSearch ?? (mSearch = new P1P2BasedSearcherVM(this)); }
            set
            {
                mSearch = value;
                ThrowPropertyChangedEvent("Search");
            }
        }

        public P1P2BasedRecordListVM RecordList
        {
            get
            {
                // A list built on this lazy path bypasses the setter and so has no selection
                // handler. InitRecordList assigns through the setter so that its list gets one.
                if (mRecordList == null && Model != null)
                    mRecordList = new P1P2BasedRecordListVM(Model.RecordList);
                return mRecordList;
            }
            set
            {
                mRecordList = value;
                if (mRecordList != null)
                {
                    // Subscribing here ties every list assigned through the setter to
                    // SelectedRecordChangedHandler.
                    mRecordList.SelectedItemChanged += SelectedRecordChangedHandler;
                }
                ThrowPropertyChangedEvent("RecordList");
            }
        }

        private void SelectedRecordChangedHandler(object pSender, ListVM<P1P2BasedRecordVM>.SelectedItemChangedEventArgs pArgs)
        {
            // Any displayed log message is hidden on every selection change, before checking
            // whether the new record is a link.
            if (SelectedLogMessage != null)
                SelectedLogMessage.SetInvisible();

            if (RecordList == null)
                return;

            var fSelected = RecordList.SelectedItem;
            if (fSelected?.Model?.Classification == null)
                return;

            if (fSelected.Model.Classification.ContentType != (P2ContentType.LogMessageLink))
                return;

            var fContent = fSelected.Model.Content;
            var fLogMessageLink = new LogMessageLink();

            if (fContent == null)
                return;

            // Content field 0 holds the serial as hex text, and field 1 holds the signature
            // counter.
            fLogMessageLink.TSESerial = HexStringToByteList(fContent.GetContentAsString(0));
            fLogMessageLink.SignatureCounter = fContent.GetContentAsLong(1);

            OnLogMessageLinkClicked(this, new ACashregisterJournalModelVM.LogMessageLinkClickedEventArgs(fLogMessageLink));
        }

        /// <summary>
        /// Turns hex text into bytes two characters at a time: "0A1B" gives 0x0A, 0x1B. Null or
        /// empty text returns null. Odd length ("ABC" fails at the last pair) or non-hex characters
        /// are logged and return an empty ByteList.
        /// </summary>
        private static ByteList HexStringToByteList(string pAsString)
        {
            if (string.IsNullOrEmpty(pAsString))
                return null;

            try
            {
                var fAsHex = Enumerable.Range(0, pAsString.Length)
                    .Where(pX => pX % 2 == 0)
                    .Select(pX => Convert.ToByte(pAsString.Substring(pX, 2), 16))
                    .ToArray();
                return new ByteList(fAsHex);
            }
            catch (Exception fEx)
            {
                Log?.Error(fEx);
                return new ByteList();
            }
        }

        protected P1P2BasedJournalModelVM(P1P2BasedModel pModel) : base(pModel)
        {
            SetValues(pModel);

            MonthSelectionVisibility = Visibility.Visible;
        }

        public P1P2BasedModel Model { get; set; }

        /// <summary>
        /// A null model is ignored, and the current Model and RecordList stay as they are.
        /// </summary>
        public void SetValues(P1P2BasedModel pModel)
        {
            if (pModel == null)
                return;
            Model = pModel;

            InitRecordList();
        }

        public P1P2BasedModel ToDataTransferObject()
        {
            return Model;
        }

        /// <summary>
        /// Re-runs SetValues on the current model, replacing RecordList with a freshly paged list
        /// built from its records.
        /// </summary>
        public override void RunAfterInterpretingAction()
        {
            SetValues(Model);
        }

        public override void SelectDataByDataOrigin(DataOriginInfoVM pArgs)
        {
            // A null view model is ignored, but one without a model throws ArgumentException.
            if (pArgs == null)
                return;

            var fDataOrigin = pArgs.Model;
            if (fDataOrigin == null)
                throw new ArgumentException();

            SelectDataByDataOrigin(fDataOrigin);
        }

        public override void SelectDataByDataOrigin(DataOriginInfo pDataOrigin)
        {
            if (pDataOrigin == null)
                throw new ArgumentException();

            if (RecordList == null)
                return;

            // A non-zero IndexReference takes precedence; 0 counts as unset and falls through to
            // the receipt reference.
            if (pDataOrigin.IndexReference != 0)
            {
                RecordList.SelectRecordByIndex(pDataOrigin.IndexReference);
                return;
            }

            var fReceiptReference = pDataOrigin.ReceiptReference;
            if (fReceiptReference != null)
            {
                SelectRowByReceiptReference(fReceiptReference);
            }
        }

        private void InitRecordList()
        {
            if (Model == null)
                return;

            var fRecordList = Model.RecordList;
            RecordList = new P1P2BasedRecordListVM(fRecordList);
        }

        /// <summary>
        /// Scans the records in order and selects the first header that matches; with no match the
        /// selection stays as it was.
        /// </summary>
        private void SelectRowByReceiptReference(Common_Journal.JournalModels.General.OriginInfo.ReceiptReference pReceiptReference)
        {
            if (pReceiptReference == null)
                throw new ArgumentNullException(nameof(pReceiptReference));
            if (!pReceiptReference.AnyInformationSet())
                throw new ArgumentException("not enough information to select a row");

            if (Model == null || Model.RecordList == null || RecordList == null)
                return;

            for (var fI = 0; fI < Model.RecordList.Count; fI++)
            {
                var fRecord = Model.RecordList[fI];
                if (fRecord == null || !fRecord.IsHeader())
                    continue;

                // A set receipt number is the only criterion, even if a date is also set. The
                // date, compared without time, is used only when no number is set.
                if (pReceiptReference.ReceiptNumberSet())
                {
                    if (fRecord.GetReceiptNumber() == pReceiptReference.ReceiptNumber)
                    {
                        RecordList.SelectRecordByIndex(fI);
                        return;
                    }
                }
                else if (pReceiptReference.DateIsSet())
                {
                    var fDate = fRecord.GetDate();
                    if (pReceiptReference.DateWithoutTimeIsEqual(fDate))
                    {
                        RecordList.SelectRecordByIndex(fI);
                        return;
                    }
                }
            }
        }
    }
}
