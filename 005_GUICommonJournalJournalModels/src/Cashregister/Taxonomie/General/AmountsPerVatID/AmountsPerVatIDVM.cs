/*
 * Wraps a per-VAT-ID amounts model and exposes its text form for display. SetValues replaces a
 * null model with an empty one, stores it and copies Model.ToString() into AsString.
 */
using Common_Journal.JournalModels.Combined.Taxonomie.Current.General;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.General.AmountsPerVatID
{
    public class AmountsPerVatIDVM : ABaseVM,
        IConvertableViewModel<Common_Journal.JournalModels.Combined.Taxonomie.Current.General.AmountsPerVatID>
    {
        public AmountsPerVatIDVM(Common_Journal.JournalModels.Combined.Taxonomie.Current.General.AmountsPerVatID pModel) { this.SetValues(pModel); }

        private string mAsString;
        public string AsString
        {
            set
            {
                this.mAsString = value;
                this.ThrowPropertyChangedEvent("AsString");
            }
            get { return this.mAsString; }
        }

        /// <summary>
        /// Reads Model each time, while AsString is a copy taken in SetValues. Assigning Model
        /// directly later changes ToString but leaves AsString as it was.
        /// </summary>
        public override string ToString() { return this.Model.ToString(); }

        public Common_Journal.JournalModels.Combined.Taxonomie.Current.General.AmountsPerVatID Model
        {
            get; set;
        }

        public void SetValues(Common_Journal.JournalModels.Combined.Taxonomie.Current.General.AmountsPerVatID pModel)
        {
            if (pModel == null) { pModel =
                     new Common_Journal.JournalModels.Combined.Taxonomie.Current.General.AmountsPerVatID(); }
            this.Model = pModel;
            this.AsString = this.Model.ToString();
        }

        public Common_Journal.JournalModels.Combined.Taxonomie.Current.General.AmountsPerVatID ToDataTransferObject()
        {
            return this.Model;
        }
    }
}
