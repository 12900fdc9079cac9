/*
 * Holds the input of one journal search: the criterion, receipt number, date, table number and a
 * receipt main type selection. Each of these raises a change event when set. SetValues copies them
 * from a model parameter, and SetSearchByFromString maps a criterion name onto SearchBy. The
 * searcher view model passed in is only stored.
 */
using System;
using Common_Journal.JournalModels.General.ReceiptTypeEnum;
using Common_Journal.JournalModels.General.Searcher.Para;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.General.Search.Para
{
    /// <summary>
    /// The input of a journal search: what to search by and the value for it.
    /// </summary>
    public class JournalModelSearchParameterVM : ABaseVM
    {
        private SearchBy mSearchBy;
        private long mReceiptNumber;
        /// <summary>
        /// Defaults to midnight of the day the instance is created.
        /// </summary>
        private DateTime mDate = DateTime.Today;
        private long mTableNumber;
        private ReceiptTypeSearchParameterVM mReceiptTypeSearchParameter;

        public JournalModelSearchParameterVM(AJournalModelSearcherVM pSearcher)
        {
            Searcher = pSearcher;
        }

        public AJournalModelSearcherVM Searcher { get; set; }

        public SearchBy SearchBy
        {
            get => mSearchBy;
            set { mSearchBy = value; ThrowPropertyChangedEvent(); }
        }

        public long ReceiptNumber
        {
            get => mReceiptNumber;
            set { mReceiptNumber = value; ThrowPropertyChangedEvent(); }
        }

        public DateTime Date
        {
            get => mDate;
            set { mDate = value; ThrowPropertyChangedEvent(); }
        }

        public long TableNumber
        {
            get => mTableNumber;
            set { mTableNumber = value; ThrowPropertyChangedEvent(); }
        }

        public ReceiptTypeSearchParameterVM ReceiptTypeSearchParameter
        {
            // Created on first read with the parameterless constructor; a set replaces it and
            // raises a change event.
            get => mReceiptTypeSearchParameter ?? (mReceiptTypeSearchParameter = new ReceiptTypeSearchParameterVM());
            set { mReceiptTypeSearchParameter = value; ThrowPropertyChangedEvent(); }
        }

        /// <summary>
        /// Takes a SearchBy name (case ignored); anything else searches by Unknown.
        /// </summary>
        public void SetSearchByFromString(string pSearchBy)
        {
            // Case is ignored, so "unknown" gives Unknown; null or an unmatched name also gives
            // Unknown. Enum.TryParse also accepts numeric text, so "7" yields value 7 even if no
            // member has it.
            SearchBy = Enum.TryParse(pSearchBy, true, out SearchBy searchBy) ? searchBy : SearchBy.Unknown;
        }

        public DateTime GetDate()
        {
            return Date;
        }

        public void SetValues(AJournalModelSearchParameter pModel)
        {
            // A null model leaves every current value untouched.
            if (pModel == null)
            {
                return;
            }
            SearchBy = pModel.SearchBy;
            ReceiptNumber = pModel.ReceiptNumber;
            Date = pModel.Date;
            TableNumber = pModel.TableNumber;
            // Without a receipt type parameter, the current receipt type selection is kept.
            if (pModel.ReceiptTypeParameter != null)
            {
                // A new selection object replaces the old one, so bindings get a change event
                // rather than a changed object.
                ReceiptTypeSearchParameter = new ReceiptTypeSearchParameterVM(pModel.ReceiptTypeParameter.ReceiptMainType);
            }
        }
    }

    /// <summary>
    /// The receipt main type to search for.
    /// </summary>
    public class ReceiptTypeSearchParameterVM : EnumSelectionVM<ReceiptMainType>
    {
        public ReceiptTypeSearchParameterVM()
        {
        }

        public ReceiptTypeSearchParameterVM(ReceiptMainType pSelected) : base(pSelected)
        {
        }

        public new ReceiptTypeSearchParameter ToDataTransferObject()
        {
            // A new transfer object is built on each call from the current selection; the new
            // modifier hides the base method of the same name.
            return new ReceiptTypeSearchParameter { ReceiptMainType = GetEnum() };
        }
    }
}
