/*
 * Shared base view model for P1P2-format journals. It holds the model, a lazily created searcher
 * and a record list that stays null until a load succeeds. LoadDataCommand starts a
 * BackgroundWorker, optionally with a one-month date filter. The worker calls Model.Interprete
 * while the view model is disabled, and on completion without error RecordList is rebuilt from
 * Model.GetAllRecords before the view model is re-enabled. SelectDataByDataOrigin turns an index
 * reference, a table row or a receipt reference into a record selection on that list, and it does
 * nothing until a load has completed.
 */
using System;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.P1P2BasedModel;
using Common_Journal.JournalModels.P1P2BasedModel.Record;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.General.Model;
using GUI_Common_Journal.JournalModels.General.Validation.Message.DataOrigin;
using GUI_Common_Journal.JournalModels.P1P2Based.Element.Record.List;
using GUI_Common_Journal.JournalModels.P1P2Based.Search;
using System.ComponentModel;
using Common_Journal.JournalModels.StandardJournal.Current.JournalFilter.DateFilter;

namespace GUI_Common_Journal.JournalModels.P1P2Based
{
    public abstract class P1P2BasedJournalModelVM : AJournalDataModelVM, IConvertableViewModel<P1P2BasedModel>
    {
        #region attributes

        private RelayCommand mLoadDataCommand;
        private P1P2BasedSearcherVM mSearch;
        /// <summary>
        /// Replaced as a whole after each successful load, and null before the first one.
        /// </summary>
        private P1P2BasedRecordListVM mRecordList;
        private BackgroundWorker mLoadWorker;

        #endregion
        #region properties

        public P1P2BasedSearcherVM Search
        {
            get
            {
                if (mSearch == null)
                {
                    // Created on first read with this journal as its owner.
                    mSearch = new P1P2BasedSearcherVM(this);
                }
                return mSearch;
            }
            set
            {
                mSearch = value;
                ThrowPropertyChangedEvent("Search");
            }
        }

        public P1P2BasedRecordListVM RecordList
        {
            get { return mRecordList; }
            // Writes go through the setter, so each rebuilt list notifies bound views.
            set
            {
                mRecordList = value;
                ThrowPropertyChangedEvent("RecordList");
            }
        }

        #endregion
        #region constructors

        protected P1P2BasedJournalModelVM(P1P2BasedModel pModel)
            : base(pModel)
        {
            SetValues(pModel);
        }

        #endregion

        #region IConvertable

        public P1P2BasedModel Model { get; set; }

        /// <summary>
        /// A null model is ignored, so any previous Model is kept; when called from the
        /// constructor, Model stays null in that case.
        /// </summary>
        public void SetValues(P1P2BasedModel pModel)
        {
            if (pModel == null)
            {
                return;
            }

            Model = pModel;
        }

        public P1P2BasedModel ToDataTransferObject()
        {
            return Model;
        }

        #endregion
        #region Data Origin

        public override void SelectDataByDataOrigin(DataOriginInfoVM pDataOrigin)
        {
            // A null view model returns silently, but a view model without a model throws
            // ArgumentException.
            if (pDataOrigin == null)
            {
                return;
            }

            DataOriginInfo info = pDataOrigin.Model;
            if (info == null)
            {
                throw new ArgumentException();
            }

            SelectDataByDataOrigin(info);
        }

        /// <summary>
        /// Checks run in a fixed order: a null argument throws, a missing record list returns, then
        /// a non-zero index reference wins, then a table reference with an original file, then a
        /// receipt reference. If none of these applies, nothing is selected.
        /// </summary>
        public override void SelectDataByDataOrigin(DataOriginInfo pDataOrigin)
        {
            if (pDataOrigin == null)
            {
                throw new ArgumentException();
            }

            if (RecordList == null)
            {
                return;
            }

            if (pDataOrigin.IndexReference != 0)
            { // EJ Journal
                // The record ID is taken as one more than the index reference; for example, an
                // index reference of 4 selects record ID 5.
                RecordList.SelectItemByRecordID(pDataOrigin.IndexReference + 1);
                return;
            }

            if (pDataOrigin.TableReference != null && pDataOrigin.OriginalFile != null)
            { // P1P2
                // The table reference's Row is used directly as the record ID.
                RecordList.SelectItemByRecordID(pDataOrigin.TableReference.Row);
                return;
            }

            if (pDataOrigin.ReceiptReference != null)
            { // try with figure out the row using date and/or receipt number
                // This can throw ArgumentException if the receipt reference has no information
                // set.
                SelectRowByReceiptReference(pDataOrigin.ReceiptReference);
            }
        }

        #endregion

        #region init

        private void InitRecordList()
        {
            // This reads the records produced by the last Interprete call; only the worker's
            // completed handler calls it.
            P1P2BasedRecordList items = Model.GetAllRecords();
            RecordList = new P1P2BasedRecordListVM(items);
        }

        /// <summary>
        /// returns nothing if no target row could be deducted.
        /// </summary>
        /// <param name="pReceiptReference"></param>
        private void SelectRowByReceiptReference(ReceiptReference pReceiptReference)
        {
            if (pReceiptReference == null)
            {
                throw new ArgumentNullException("pReceiptReference");
            }
            if (pReceiptReference.AnyInformationSet() == false)
            {
                throw new ArgumentException("not enough information to select a row");
            }

            P1P2BasedRecordList allRecords = Model.GetAllRecords();
            if (allRecords == null)
            {
                return;
            }

            foreach (P1P2BasedRecord record in allRecords)
            {
                if (record == null)
                {
                    continue;
                }
                if(record.IsHeader() == false)
                {
                    continue;
                }

                if (pReceiptReference.ReceiptNumberSet())
                {
                    long receiptNumber = record.GetReceiptNumber();
                    if(receiptNumber != pReceiptReference.ReceiptNumber)
                    {
                        continue;
                    }

                    long rowID = record.RecordNumber;
                    RecordList.SelectItemByRecordID(rowID);

                    return;
                }

                if (pReceiptReference.DateIsSet())
                {
                    // The dates are compared without their time part, so any header on the same
                    // day matches.
                    DateTime dateTime = record.GetDate();
                    if (pReceiptReference.DateWithoutTimeIsEqual(dateTime) == false)
                    {
                        continue;
                    }

                    long rowID = record.RecordNumber;
                    RecordList.SelectItemByRecordID(rowID);

                    return;
                }
            }
        }

        #endregion
        #region BackGroundWorker

        public BackgroundWorker LoadWorker
        {
            get
            {
                // The worker is created once on first access, so each handler is attached only
                // once.
                if (mLoadWorker == null)
                {
                    mLoadWorker = new BackgroundWorker();
                    mLoadWorker.DoWork += LoadWorkerDoWork;
                    mLoadWorker.RunWorkerCompleted += LoadWorkerCompleted;
                }

                return mLoadWorker;
            }
        }

        private void LoadWorkerDoWork(object pSender, DoWorkEventArgs pE)
        {
            // Runs on the worker thread and keeps the view model disabled until
            // LoadWorkerCompleted re-enables it. A null argument means Interprete receives no
            // filter.
            IsEnabled = false;

            DateFilterDTO dateFilter = pE.Argument as DateFilterDTO;

            if(Model != null)
            {
                Model.Interprete(dateFilter); 
            }
        }

        private void LoadWorkerCompleted(object pSender, RunWorkerCompletedEventArgs pE)
        {
            // If the worker raised an error, the old record list is kept; IsEnabled is restored in
            // either case.
            if (pE.Error == null)
            {
                InitRecordList();
            }

            IsEnabled = true;
        }

        #endregion
        #region Loading Data

        public RelayCommand LoadDataCommand
        {
            get
            {
                if (mLoadDataCommand == null)
                {
                    mLoadDataCommand = new RelayCommand(LoadDataCommandExecute, LoadDataCommandCanExecute);
                }

                return mLoadDataCommand;
            }
        }

        private void LoadDataCommandExecute(object pObj)
        {
            DateFilterDTO dtp = null;
            // A parameter whose ToString is "All" loads without a filter. Null or any other value
            // uses the selected month, and if no month is selected GetDateFilter returns null,
            // which also loads without a filter. While the worker is busy, the request is dropped.
            if(pObj == null
                || pObj.ToString() != "All")
            {
                dtp = GetDateFilter();               
            }


            if (LoadWorker.IsBusy)
            {
                return;
            }
            LoadWorker.RunWorkerAsync(dtp);
        }

        private DateFilterDTO GetDateFilter()
        {
            // The filter covers the selected month from day 1 to its last day, taken from
            // DaysInMonth: February ends on day 28, or on day 29 in a leap year. With no metadata,
            // month list or selected month, it returns null.
            if (JournalMetadata != null
                && JournalMetadata.AvailableMonths != null
                && JournalMetadata.AvailableMonths.SelectedItem != null
                )
            {
                MonthDTO month = JournalMetadata.AvailableMonths.SelectedItem.ToDataTransferObject();

                DateFilterDTO result = new DateFilterDTO
                                           {
                                               DateFrom = new DateTime(month.Year, month.Month, 1),
                                               DateTo =
                                                   new DateTime(month.Year, month.Month,
                                                                DateTime.DaysInMonth(month.Year, month.Month))
                                           };
                return result;
            }

            return null;
        }

        private bool LoadDataCommandCanExecute(object pObj)
        {
            // The command is disabled while a load is running.
            return !LoadWorker.IsBusy;
        }

        #endregion
    }
}
