/*
 * Turns one tax-rate model into display strings. The constructor stores the model first and then
 * calls SetValues. SetValues formats the model's TaxID, gross, net and tax amounts as currency and
 * the rate as a percentage, writing them into notifying string properties. ToDataTransferObject
 * returns the stored model, and ToString builds a short label from the formatted gross and the tax
 * ID.
 */
using System;
using System.Windows;
using GUI_Common_Journal.Common;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Tax;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Position.Product;
using GUI_Common_Journal.Behaviors.UI;
using GUI_Common_Journal.Interfaces;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Taxes
{
    public class RegistrationReceiptTaxrateVM : AConvertableViewModel<RegistrationReceiptTaxRate>
    {
        #region private
        /// <summary>
        /// All five fields hold already formatted text for binding, not numeric values.
        /// </summary>
        private string mTaxID;
        private string mTaxAmount;
        private string mGrossAmount;
        private string mNetAmount;
        private string mRate;
        #endregion

        public RegistrationReceiptTaxrateVM(RegistrationReceiptTaxRate pDto)
            : base(pDto)
        {
            // Model must be assigned before SetValues, because SetValues reads Model rather than
            // its argument. With a null Model it would throw NullReferenceException.
            Model = pDto;
            SetValues(pDto);
        }

        public string NetAmount
        {
            get { return mNetAmount; }
            set
            {
                mNetAmount = value;
                ThrowPropertyChangedEvent("NetAmount");
            }
        }
        public string GrossAmount
        {
            get { return mGrossAmount; }
            set
            {
                mGrossAmount = value;
                ThrowPropertyChangedEvent("GrossAmount");
            }
        }
        public string TaxAmount
        {
            get { return mTaxAmount; }
            set
            {
                mTaxAmount = value;
                ThrowPropertyChangedEvent("TaxAmount");
            }
        }
        public string TaxID
        {
            get { return mTaxID; }
            set
            {
                mTaxID = value;
                ThrowPropertyChangedEvent("TaxID");
            }
        }

        public string Rate
        {
            get { return mRate; }
            set
            {
                mRate = value;
                ThrowPropertyChangedEvent("Rate");
            }
        }
        public RegistrationReceiptTaxRate Model { get; set; }

        public override RegistrationReceiptTaxRate ToDataTransferObject()
        {
            return Model;
        }

        public sealed override void SetValues(RegistrationReceiptTaxRate pModel)
        {
            TaxID = Model.TaxID.ToString();
            // The "C" format applies the current culture's currency symbol and decimal places.
            GrossAmount = Model.GrossAmount.ToString("C");
            NetAmount = Model.NetAmount.ToString("C");
            TaxAmount = Model.TaxAmount.ToString("C");
            // F2 gives two fixed decimals, so a rate of 19 becomes "19.00%" under en-US.
            Rate = Model.Rate.ToString("F2") + "%";
        }

        #region AConvertableViewModel Members



        /// <summary>
        /// True when the model has a non-zero gross, net or tax amount; false for a null model.
        /// </summary>
        private Boolean AnyValuesSet()
        {
            if (this.Model == null) { return false; }
            return this.Model.GrossAmount != 0 || this.Model.NetAmount != 0 || this.Model.TaxAmount != 0;
        }


        #endregion
        #region object
        public override string ToString()
        {
            String s = this.GrossAmount;
            // Falls back to zero formatted as currency when no gross text has been set.
            if (String.IsNullOrEmpty(s)) { s = 0.ToString("C"); }

            // A TaxID of zero adds no suffix; otherwise TaxID 2, for example, yields "<gross> S2".
            if (this.Model.TaxID != 0)
            {
                s += " S" + this.Model.TaxID;
            }
            return s;
        }
        #endregion
    }
}
