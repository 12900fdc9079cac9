/*
 * Wraps one business case of a cash statement for display. The constructor hands the model to
 * SetValues, which fills Type and VatsAsString from it. The per-VAT amounts view model is built
 * only when AmountsPerVatId is first read. ToDataTransferObject hands back the same model instance
 * that was given or created.
 */
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.General.AmountsPerVatID;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.BusinessCase;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.General.AmountPerVatId;

namespace GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.CashpointClosing.Cashstatement.BusinessCases
{
    public class BusinessCaseVM : ABaseVM, IConvertableViewModel<Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.BusinessCase.BusinessCase>
    {
        #region Private properties

        /// <summary>
        /// Cache for the lazily built AmountsPerVatId view model; it stays null until the getter
        /// first runs.
        /// </summary>
        private AmountsPerVatIDVM mAmountsPerVatId;

        #endregion

        #region Constructors

        public BusinessCaseVM(Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.BusinessCase.BusinessCase pModel)
        {
            SetValues(pModel);
        }

        public string Type { get; set; }
        public string VatsAsString { get; set; }
        public AmountsPerVatIDVM AmountsPerVatId
        {
            get
            {
                // Built from Model.amounts_per_vat_id on the first read and reused afterwards, so
                // Model must already be assigned by SetValues before this getter is used.
                if (mAmountsPerVatId == null)
                    mAmountsPerVatId = new AmountsPerVatIDVM(Model.amounts_per_vat_id);
                return mAmountsPerVatId;
            }
            set
            {
                mAmountsPerVatId = value;
                ThrowPropertyChangedEvent("AmountsPerVatId");
            }
        }

        #endregion

        #region Public methods

        public Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.BusinessCase.BusinessCase Model { get; set; }

        public void SetValues(Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.BusinessCase.BusinessCase pModel)
        {
            // A null model is swapped for an empty BusinessCase, so Model is never null after
            // construction and the AmountsPerVatId getter can read it.
            if (pModel == null)
                pModel = new Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.BusinessCase.BusinessCase();

            Model = pModel;

            Type = pModel.type;

            // VatsAsString is left untouched when the model carries no per-VAT amounts, so it
            // stays null on a fresh instance.
            if (pModel.amounts_per_vat_id != null)
            {
                VatsAsString = pModel.amounts_per_vat_id.ToString();
            }
        }

        /// <summary>
        /// Returns the held model as is; values shown in Type or VatsAsString are not written back
        /// into it.
        /// </summary>
        public Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.BusinessCase.BusinessCase ToDataTransferObject()
        {
            return Model;
        }

        #endregion
    }
}
