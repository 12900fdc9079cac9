/*
 * Wraps one business case model for display and stores it as Model, replacing null with a new
 * empty case. SetValues copies the case type and a string form of its per-VAT amounts into plain
 * properties. These properties raise no change notifications and are set once. The detailed
 * amounts are exposed as a lazily built child view model taken from the same model field.
 */
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Taxonomie.General.AmountsPerVatID;

namespace GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Cashstatement.BusinessCases
{
    public class BusinessCaseVM : ABaseVM, IConvertableViewModel<Common_Journal.JournalModels.Taxonomie.Current.CashStatement.BusinessCase.BusinessCase>
    {
        #region Constructor
        public BusinessCaseVM(Common_Journal.JournalModels.Taxonomie.Current.CashStatement.BusinessCase.BusinessCase pModel)
        {
            SetValues(pModel);
        }
        #endregion
        #region Members
        private AmountsPerVatIDVM mAmountsPerVatId;
        #endregion
        #region Property
        /// <summary>
        /// Copied from the model's type in SetValues; later changes to the model do not reach it.
        /// </summary>
        public string Type { get; set; }
        public string VatsAsString { get; set; }

        public AmountsPerVatIDVM AmountsPerVatId
        {
            get
            {
                if (mAmountsPerVatId == null)
                {
                    // Created on first read from amounts_per_vat_id; later reads return this
                    // cached instance until the setter replaces it.
                    mAmountsPerVatId = new AmountsPerVatIDVM(Model.amounts_per_vat_id);                    
                }
                return mAmountsPerVatId;
            }
            set
            {
                mAmountsPerVatId = value;
                ThrowPropertyChangedEvent("AmountsPerVatId");
            }
        }

        #endregion
        #region Interface Overrides
        public Common_Journal.JournalModels.Taxonomie.Current.CashStatement.BusinessCase.BusinessCase Model { get; set; }

        public void SetValues(Common_Journal.JournalModels.Taxonomie.Current.CashStatement.BusinessCase.BusinessCase pModel)
        {
            if (pModel == null)
            {
                pModel = new Common_Journal.JournalModels.Taxonomie.Current.CashStatement.BusinessCase.BusinessCase();
            }
            Model = pModel;
            Type = pModel.type;
            // When amounts_per_vat_id is null, VatsAsString stays null instead of calling ToString
            // on a null reference.
            if (pModel.amounts_per_vat_id != null)
            {
                VatsAsString = pModel.amounts_per_vat_id.ToString();
            }
        }

        public Common_Journal.JournalModels.Taxonomie.Current.CashStatement.BusinessCase.BusinessCase ToDataTransferObject()
        {
            return Model;
        }
        #endregion
    }
}
