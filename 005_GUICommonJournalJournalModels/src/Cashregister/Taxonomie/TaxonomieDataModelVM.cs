/*
 * Presents a taxonomy journal data model and exposes its cash point closings as a lazily built
 * list view model. SetValues clears the cached list, so the next read rebuilds it from the new
 * model. A data-origin selection is passed on to that list by its cash point closing reference.
 */
using Common_Journal.JournalModels.Combined.Taxonomie.Current;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.CashpointClosing;
using GUI_Common_Journal.JournalModels.General.Model;
using GUI_Common_Journal.JournalModels.General.Validation.Message.DataOrigin;

namespace GUI_Common_Journal.JournalModels.Cashregister.Taxonomie
{
    public class TaxonomieDataModelVM : AJournalDataModelVM, IConvertableViewModel<TaxonomieJournalDataModel>
    {
        private CashpointClosingListVM mCashpointClosings;

        public TaxonomieDataModelVM(TaxonomieJournalDataModel pModel) : base(pModel)
        {
            SetValues(pModel);
        }

        #region Taxonomy

        public CashpointClosingListVM CashpointClosings
        {
            get {
                if (mCashpointClosings == null)
                {
                    // The list is built from Model on first read, so Model must already be set;
                    // SetValues assigns Model before it clears the cache.
                    mCashpointClosings = new CashpointClosingListVM(Model.CashPointClosings);
                }

                return mCashpointClosings;
            }
            set { mCashpointClosings = value; ThrowPropertyChangedEvent(nameof(CashpointClosings));}
        }

        #endregion

        #region IConvertableViewModel

        public TaxonomieJournalDataModel Model { get; set; }

        public void SetValues(TaxonomieJournalDataModel pModel)
        {
            Model = pModel;
            // Assigning null through the setter drops the list of the old model and raises
            // PropertyChanged. Bound views then read the getter again and receive a list built
            // from the new model.
            CashpointClosings = null;
        }

        public TaxonomieJournalDataModel ToDataTransferObject()
        {
            return Model;
        }

        #endregion

        public override void SelectDataByDataOrigin(DataOriginInfoVM pArgs)
        {
            // Reading CashpointClosings here builds the list first if it was cleared, so the
            // selection always works on the list of the current model.
            var tmpRef = pArgs.Model.CashpointClosingReference;
            CashpointClosings.SelectByCashPointClosingReference(tmpRef);
        }
    }
}
