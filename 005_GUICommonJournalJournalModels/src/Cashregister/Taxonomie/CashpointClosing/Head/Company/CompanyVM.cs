/*
 * Wraps a taxonomy head Company model for data binding. The constructor copies the name and tax
 * number into display properties, with German fallback texts, and builds a one-line summary in
 * AsString. The nested location and address view models are created only when first read. The
 * model object itself is kept in Model and returned unchanged by ToDataTransferObject.
 */
using Common_Journal.JournalModels.Combined.Taxonomie.Current.Head;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.CashpointClosing.Head.Company.Adress;
using GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.CashpointClosing.Head.Company.Location;
using GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.Converter;

namespace GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.CashpointClosing.Head.Company
{
    public class CompanyVM : ABaseVM, IConvertableViewModel<Common_Journal.JournalModels.Combined.Taxonomie.Current.Head.Company>
    {
        private AdressVM mAdress;

        private string mAsString;

        private LocationVM mLocation;

        private string mName;

        private string mTaxID;

        #region model

        /// <summary>
        /// pModel must not be null, because SetValues reads its name without a check.
        /// </summary>
        public CompanyVM(Common_Journal.JournalModels.Combined.Taxonomie.Current.Head.Company pModel)
        {
            SetValues(pModel);
        }

        public string TaxID
        {
            get => mTaxID;
            set
            {
                mTaxID = value;
                ThrowPropertyChangedEvent(nameof(TaxID));
            }
        }

        public string Name
        {
            get => mName;
            set
            {
                mName = value;
                ThrowPropertyChangedEvent(nameof(Name));
            }
        }

        public string AsString
        {
            get => mAsString;
            set
            {
                mAsString = value;
                ThrowPropertyChangedEvent(nameof(AsString));
            }
        }

        public LocationVM Location
        {
            get
            {
                // Built from Model.location on first read and then cached. A later SetValues with
                // another model keeps this instance, and creating it raises no change
                // notification.
                if (mLocation == null)
                    mLocation = new LocationVM(Model.location);
                return mLocation;
            }
            set
            {
                mLocation = value;
                ThrowPropertyChangedEvent(nameof(Location));
            }
        }

        public AdressVM Adress
        {
            get
            {
                // Model.address is passed through TaxGUIConverter.TaxoAdress2Adress before
                // wrapping. The result is cached on first read, like Location.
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
        #endregion model

        public Common_Journal.JournalModels.Combined.Taxonomie.Current.Head.Company Model { get; set; }

        public void SetValues(Common_Journal.JournalModels.Combined.Taxonomie.Current.Head.Company pModel)
        {
            Model = pModel;
            // An empty or null name becomes the fallback text. Name and TaxID are copies, so
            // setting them later does not change Model.
            Name = string.IsNullOrEmpty(Model.name) ? "Name nicht bekannt" : Model.name;
            TaxID = string.IsNullOrEmpty(Model.tax_number) ? "Steuernummer nicht bekannt" : Model.tax_number;
            // Appends to the current AsString instead of replacing it. On the first call the null
            // start value concatenates as empty, so a name "Shop" with no tax number gives "Shop(
            // Steuernummer nicht bekannt) \n". A second call adds another such line.
            AsString = AsString + Name + "( " + TaxID + ") \n";
        }

        public Common_Journal.JournalModels.Combined.Taxonomie.Current.Head.Company ToDataTransferObject()
        {
            return Model;
        }
    }
}
