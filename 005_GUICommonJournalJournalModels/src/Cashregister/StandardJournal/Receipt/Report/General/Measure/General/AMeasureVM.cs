/*
 * Wraps a journal report measure model for display, keeping a reference to it and copying its
 * value into the change-notifying Amount. The constructor stores the owning report view model,
 * loads the model through SetValues, and then sets a default caption. Subclass constructors run
 * afterwards and can replace that caption. ToDataTransferObject hands back the stored model
 * itself.
 */
using System;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.General {
    public abstract class AMeasureVM : ABaseVM, IConvertableViewModel<AMeasure> {
        #region Attributes
        private Decimal mAmount; 
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        protected AMeasureVM(AMeasure pModel, AReportWithMeasuresVM pOwner) {
            Owner = pOwner;
            SetValues(pModel);
            SetCaption("Allgemeine Kennzahl");
        }
        #endregion
        #region Properties
        public AReportWithMeasuresVM Owner { get; set; }
        public Decimal Amount {
            get {
                return mAmount;
            }
            set {
                mAmount = value;
                ThrowPropertyChangedEvent("Amount");
            }
        }         
        public String AmountAsString {
            get {
                // Formatted on each read with the current culture's currency format, e.g. 12.5
                // becomes "12,50 €" under German culture.
                return mAmount.ToString("C");
            }
        }
        public AMeasure Model { get; set; }

        #endregion

        #region Methods
        public void SetValues(AMeasure pModel) {
            Model = pModel;            
            // A null model is still stored, but Amount keeps its previous value.
            if (Model == null) return;
            Amount = Model.Value;
        }
        public AMeasure ToDataTransferObject() {
            return Model;
        }         
        protected void SetMeasureCaption(String pCaption) {
            Caption = pCaption;
        }

        #endregion
    }
}
