/*
 * Builds the tax-related parts of a taxable receipt position. TaxrateListVM wraps each tax rate of
 * a model list in its own view model and keeps the list as Model. TaxablePositionVM adds a lazily
 * created TaxrateListVM for the position's rates and a visibility for the tax-switched flag.
 * During construction the position, amount and taxable levels run in turn, each storing the same
 * model in its own Model property.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax;
using Common_Journal.Log4Net;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.ListViewModel;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position.Abstract.Amount;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Taxes;
using System.Windows;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position.Abstract.Taxable
{
    public class TaxrateListVM : ListVM<RegistrationReceiptTaxrateVM>, IConvertableViewModel<TaxrateList>
    {
        public TaxrateListVM(TaxrateList pModel)
        {
            SetValues(pModel);
        }

        #region Model

        private string mTaxValuesAsString;

        public string TaxValuesAsString
        {
            get { return mTaxValuesAsString; }
            set
            {
                mTaxValuesAsString = value;
                ThrowPropertyChangedEvent("TaxValuesAsString");
            }
        }

        public TaxrateList Model { get; set; }

        /// <summary>
        /// A null list becomes an empty one. Items are appended without clearing earlier ones, so
        /// calling this again on the same instance adds the rates a second time.
        /// </summary>
        public void SetValues(TaxrateList pModel)
        {
            if (pModel == null)
            {
                pModel = new TaxrateList();
            }

            foreach (var p in pModel)
            {
                RegistrationReceiptTaxrateVM tTaxrateVM = new RegistrationReceiptTaxrateVM(p);
                Add(tTaxrateVM);
            }

            Model = pModel;
        }

        public TaxrateList ToDataTransferObject()
        {
            if (Model == null)
            {
                Model = new TaxrateList();
            }
            return Model;
        }

        #endregion Model
    }

    /// <summary>
    /// Its constructor runs after the amount and position constructors have already stored the
    /// model.
    /// </summary>
    public abstract class TaxablePositionVM : RegistrationReceiptAmountPositionVM, IConvertableViewModel<ATaxablePosition>
    {
        protected TaxablePositionVM(ATaxablePosition pModel, ReceiptPositionListVM pOwner) : base(pModel, pOwner)
        {
            SetValues(pModel);

            TaxSwitchedVisibility = BoolToVisibility(Model.TaxSwitched);
        }

        #region Model

        private TaxrateListVM mTaxrates;

        /// <summary>
        /// Created from Model.Taxrates on first read only. Replacing Model later through SetValues
        /// does not rebuild it.
        /// </summary>
        public TaxrateListVM Taxrates
        {
            get
            {
                if (mTaxrates == null)
                {
                    mTaxrates = new TaxrateListVM(Model.Taxrates);
                }
                return mTaxrates;
            }
            set
            {
                mTaxrates = value;
                ThrowPropertyChangedEvent("Taxrates");
            }
        }

        private Visibility mTaxSwitchedVisibility;

        public Visibility TaxSwitchedVisibility
        {
            get { return mTaxSwitchedVisibility; }
            set
            {
                mTaxSwitchedVisibility = value;
                ThrowPropertyChangedEvent("TaxSwitchedVisibility");
            }
        }

        public ATaxablePosition Model { get; set; }

        /// <summary>
        /// Reads Model.TaxSwitched straight away, so the argument must not be null, unlike in the
        /// null-tolerant position base.
        /// </summary>
        public void SetValues(ATaxablePosition pModel)
        {
            Model = pModel;

            TaxSwitchedVisibility = BoolToVisibility(Model.TaxSwitched);
        }

        public ATaxablePosition ToDataTransferObject()
        {
            return Model;
        }

        #endregion Model
    }
}
