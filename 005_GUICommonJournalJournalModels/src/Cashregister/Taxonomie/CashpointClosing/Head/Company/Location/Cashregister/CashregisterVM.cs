/*
 * Wraps a taxonomy head Cashregister model for binding and substitutes an empty model for null.
 * Its VAT definitions are exposed both as text in AsString and as a lazily built VatDefinitionsVM.
 * ToDataTransferObject returns the stored model object.
 */
using Common_Journal.JournalModels.Combined.Taxonomie.Current.Head;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.CashpointClosing.Head.Company.Location.Cashregister.VatDefinitions;

namespace GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.CashpointClosing.Head.Company.Location.Cashregister
{
    public class CashregisterVM : ABaseVM, IConvertableViewModel<Common_Journal.JournalModels.Combined.Taxonomie.Current.Head.Cashregister>
    {

        private string mAsString;
        private VatDefinitionsVM mVatDefinitions;
        
        #region model

        public CashregisterVM(Common_Journal.JournalModels.Combined.Taxonomie.Current.Head.Cashregister pCashregister)
        {
            SetValues(pCashregister);
        }

        public VatDefinitionsVM VatDefinitions
        {
            get
            {
                // Created from Model.vat_definitions on first read and cached. Replacing Model
                // through SetValues does not rebuild it.
                if (mVatDefinitions == null)
                    mVatDefinitions = new VatDefinitionsVM(Model.vat_definitions);
                return mVatDefinitions;
            }
            set
            {
                mVatDefinitions = value;
                ThrowPropertyChangedEvent(nameof(VatDefinitions));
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

        #endregion model

        public Common_Journal.JournalModels.Combined.Taxonomie.Current.Head.Cashregister Model { get; set; }

        public void SetValues(Common_Journal.JournalModels.Combined.Taxonomie.Current.Head.Cashregister pModel)
        {
            // A null argument is replaced by a new empty Cashregister, so Model is never null
            // after this call.
            if (pModel == null)
                pModel = new Common_Journal.JournalModels.Combined.Taxonomie.Current.Head.Cashregister();
            Model = pModel;
            // AsString holds whatever the VAT definitions object's ToString returns. It is set
            // only here and is not refreshed when VatDefinitions is reassigned.
            AsString = Model.vat_definitions.ToString();
        }

        public Common_Journal.JournalModels.Combined.Taxonomie.Current.Head.Cashregister ToDataTransferObject()
        {
            return Model;
        }
    }
}
