/*
 * Search-parameter view model for P1P2-based journals that adds a record classification to the
 * base journal search fields. ToDataTransferObject writes the current view-model values into one
 * Model instance, created on the first call and reused after that, and returns it. SetValues goes
 * the other way for the base fields and the classification.
 */
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.General.Search;
using GUI_Common_Journal.JournalModels.General.Search.Para;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Searcher;
using GUI_Common_Journal.JournalModels.Cashregister.P1P2Based.Element.Record;

namespace GUI_Common_Journal.JournalModels.Cashregister.P1P2Based.Search.Para
{
    public class P1P2BasedModelSearchParameterVM : JournalModelSearchParameterVM, IConvertableViewModel<P1P2BasedSearchParameter>
    {
        /// <summary>
        /// Created on first read of Classification.
        /// </summary>
        private RecordClassificationVM mClassification;

        #region [...ctor...]

        public P1P2BasedModelSearchParameterVM(AJournalModelSearcherVM pAJournalModelSearcherVM) : base(pAJournalModelSearcherVM)
        {
        }
        
        public RecordClassificationVM Classification
        {
            get
            {
                if (mClassification == null)
                {
                    // Created without a model, so there is a classification to edit even when none
                    // was ever set.
                    mClassification = new RecordClassificationVM(null);
                }
                return mClassification;
            }
            set
            {
                mClassification = value;
            }
        }

        #endregion

        #region IConvertableViewModel<P1P2BasedSearchParameter> Members

        public P1P2BasedSearchParameter Model
        {
            get;
            set;
        }

        /// <summary>
        /// Sets the base fields and copies the classification, if any; Model stays as it was.
        /// </summary>
        public void SetValues(P1P2BasedSearchParameter pModel)
        {
            base.SetValues(pModel);
            // A parameter without a classification leaves the current one in place instead of
            // clearing it.
            if (pModel != null && pModel.Classification != null)
            {
                Classification.SetValues(pModel.Classification);
            }
        }

        public P1P2BasedSearchParameter ToDataTransferObject()
        {
            // Later calls overwrite the fields of the same object, so a caller still holding an
            // earlier result sees it change.
            if (Model == null)
            {
                Model = new P1P2BasedSearchParameter();
            }

            // Reading Classification creates it when it is missing, so a classification is written
            // to the model here.
            if (Classification != null)
            {
                Model.Classification = Classification.ToDataTransferObject();
            }

            // If the receipt-type parameter is null, the model keeps whatever ReceiptTypeParameter
            // it already had.
            if (ReceiptTypeSearchParameter != null)
            {
                Model.ReceiptTypeParameter = ReceiptTypeSearchParameter.ToDataTransferObject();
            }

            // SearchBy, ReceiptNumber, the date and TableNumber are copied on every call, whether
            // or not they are set.
            Model.SearchBy = SearchBy;
            Model.ReceiptNumber = ReceiptNumber;
            Model.Date = GetDate();
            Model.TableNumber = TableNumber;

            return Model;
        }
        #endregion
        
    }
}
