/*
 * Holds the search criteria for P1P2-based journal models, adding a record classification to the
 * common search parameters of the base view model. SetValues lets the base take the common fields
 * and copies a provided classification into the view model's own classification.
 * ToDataTransferObject runs the other way: it fills one reused P1P2BasedSearchParameter from the
 * current classification, the receipt type parameter and the base fields SearchBy, ReceiptNumber,
 * date and TableNumber.
 */
using GUI_Common_Journal.JournalModels.General.Search;
using GUI_Common_Journal.Common.ListViewModel;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.General.Search.Para;
using Common_Journal.JournalModels.P1P2BasedModel.Searcher;
using GUI_Common_Journal.JournalModels.P1P2Based.Element.Record;

namespace GUI_Common_Journal.JournalModels.P1P2Based.Search.Para
{
    /// <summary>
    /// ViewModel of P1P2 parameters.
    /// </summary>
    public class P1P2BasedModelSearchParameterVM : JournalModelSearchParameterVM, IConvertableViewModel<P1P2BasedSearchParameter>
    {
        /// <summary>
        /// Backing field for Classification, created lazily by its getter.
        /// </summary>
        private RecordClassificationVM mClassification;

        #region Constructor

        public P1P2BasedModelSearchParameterVM(AJournalModelSearcherVM pAJournalModelSearcherVM) 
            :base(pAJournalModelSearcherVM)
        { }

        #endregion

        #region Properties

        /// <summary>
        /// The getter creates an empty classification from a null model on first access, so reading
        /// it never yields null.
        /// </summary>
        public RecordClassificationVM Classification
        {
            get
            {
                if (mClassification == null)
                {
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

        #region Implementation of IConvertableViewModel<P1P2BasedSearchParameter>

        public P1P2BasedSearchParameter Model { get; set; }

        /// <summary>
        /// Passes pModel to the base and copies its classification, if any; Model keeps its current value.
        /// </summary>
        public void SetValues(P1P2BasedSearchParameter pModel)
        {
            base.SetValues(pModel);
            if (pModel != null && pModel.Classification != null)
            {
                Classification.SetValues(pModel.Classification);
            }
        }

        /// <summary>
        /// Creates Model only on the first call; later calls overwrite the fields of that same
        /// object and return it again.
        /// </summary>
        public P1P2BasedSearchParameter ToDataTransferObject()
        {
            if (Model == null)
            {
                Model = new P1P2BasedSearchParameter();
            }

            // Because the Classification getter always creates a value, this branch always runs.
            if (Classification != null)
            {
                Model.Classification = Classification.ToDataTransferObject();
            }

            if (ReceiptTypeSearchParameter != null)
            {
                Model.ReceiptTypeParameter = ReceiptTypeSearchParameter.ToDataTransferObject();
            }

            #region AJournalModelSearchParameter

            Model.SearchBy = SearchBy;

            //Parameter
            Model.ReceiptNumber = ReceiptNumber;
            Model.Date = GetDate();

            Model.TableNumber = TableNumber;

            #endregion

            return Model;
        }

        #endregion
    }
}
