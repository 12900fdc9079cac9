/*
 * Adds a tax ID and tax rate to a tax measure view model, both copied from the model with change
 * notices. The constructor runs the base setup, copies the fields through SetValues and names the
 * measure after its tax ID. Subclasses append to or replace that caption.
 */
using System;

using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure.ByTaxrate;

using GUI_Common_Journal.Common;
namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Tax {
    public class ASingleTaxrateMeasureVM : ATaxMeasureVM, IConvertableViewModel<ASingleTaxrateMeasure> {

        #region Attributes
        private Decimal mTaxrate;
        private Int32 mTaxID;
        #endregion
        #region Constructor
        protected ASingleTaxrateMeasureVM(ASingleTaxrateMeasure pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner) {
            // The model must not be null, because SetValues reads its TaxID and Rate directly.
            SetValues(pModel);

            if (Model != null) {
                // E.g. TaxID 2 gives "Steuer 2", replacing the caption set by the base
                // constructors.
                Caption = "Steuer " + Model.TaxID.ToString();
            }
        }
        #endregion
        #region Propteries
        public Int32 TaxID {
            get {
                return mTaxID;
            }
            set {
                mTaxID = value;
                ThrowPropertyChangedEvent("TaxID");
            }
        }
        public Decimal Taxrate {
            get {
                return mTaxrate;
            }
            set {
                mTaxrate = value;
                ThrowPropertyChangedEvent("Taxrate");
            }
        }
        public ASingleTaxrateMeasure Model { get; set; }       
        #endregion
        #region Methods
        public void SetValues(ASingleTaxrateMeasure pModel) {
            Model = pModel;
            TaxID = pModel.TaxID;
            Taxrate = pModel.Rate;
        }
        public ASingleTaxrateMeasure ToDataTransferObject() {
            return Model;
        }
        #endregion
    }
}
