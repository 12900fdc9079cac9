/*
 * Wraps a taxonomy head Location for binding. SetValues copies the name, with a German fallback,
 * and the VAT id into plain properties. The address and the cash register become view models only
 * when first read. Model keeps the original object for ToDataTransferObject.
 */
using Common_Journal.JournalModels.Combined.Taxonomie.Current.Head;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.CashpointClosing.Head.Company.Location.Cashregister;
using GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.CashpointClosing.Head.Company.Adress;
using GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.Converter;

namespace GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.CashpointClosing.Head.Company.Location
{
    public class LocationVM : ABaseVM, IConvertableViewModel<Common_Journal.JournalModels.Combined.Taxonomie.Current.Head.Location>
    {
        private CashregisterVM mCashregister;
        private AdressVM mAdress;

        #region model

        public LocationVM(Common_Journal.JournalModels.Combined.Taxonomie.Current.Head.Location pModel)
        {
            SetValues(pModel);
        }

        /// <summary>
        /// A plain auto-property with no change notification, unlike Adress and Cashregister.
        /// </summary>
        public string Name { get; set; }

        public AdressVM Adress
        {
            get
            {
                if (mAdress == null)
                    mAdress = new AdressVM(TaxGUIConverter.TaxoAdress2Adress(Model.address));
                return mAdress;
            }
            set
            {
                mAdress = value;
                ThrowPropertyChangedEvent(nameof(Adress));
            }
        }

        public string VatID { get; set; }

        public CashregisterVM Cashregister
        {
            get
            {
                // Model.cash_register is passed as is. A null there still yields a view model,
                // because CashregisterVM substitutes an empty model.
                if (mCashregister == null)
                    mCashregister = new CashregisterVM(Model.cash_register);
                return mCashregister;
            }
            set
            {
                mCashregister = value;
                ThrowPropertyChangedEvent(nameof(Cashregister));
            }
        }

        #endregion model

        public Common_Journal.JournalModels.Combined.Taxonomie.Current.Head.Location Model { get; set; }

        public void SetValues(Common_Journal.JournalModels.Combined.Taxonomie.Current.Head.Location pModel)
        {
            // Null input becomes a new empty Location, so the lazy getters can always read Model.
            if (pModel == null)
                pModel = new Common_Journal.JournalModels.Combined.Taxonomie.Current.Head.Location();
            Model = pModel;
            // pModel and Model are the same object here. An empty or null name gives the fallback
            // text, and any other name is copied.
            Name = string.IsNullOrEmpty(pModel.name) ? "Unbekannter Name" : Model.name;
            // The VAT id is copied without a fallback and may be null.
            VatID = Model.vat_id_number;
        }

        public Common_Journal.JournalModels.Combined.Taxonomie.Current.Head.Location ToDataTransferObject()
        {
            return Model;
        }
    }
}
