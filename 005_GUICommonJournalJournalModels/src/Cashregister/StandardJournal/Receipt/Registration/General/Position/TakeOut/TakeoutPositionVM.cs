/*
 * Shows a take-out position, in which an amount moves from one tax rate to another. From the
 * inherited tax rates it picks the first one with a negative gross amount as the source and the
 * first one with a positive gross amount as the target. It then builds a one-line caption from
 * both.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.TakeOut;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position.Abstract.Taxable;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Taxes;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position.TakeOut
{
    public class TakeoutPositionVM : TaxablePositionVM, IConvertableViewModel<TakeOutPosition>
    {
        /// <summary>
        /// Holds the rate picked as the target, even though the field name says amount.
        /// </summary>
        private RegistrationReceiptTaxrateVM mSourceTax;
        private RegistrationReceiptTaxrateVM mTargetTaxAmount;
        private string mValueCaption;

        public string ValueCaption
        {
            get { return mValueCaption; }
            set
            {
                mValueCaption = value;
                ThrowPropertyChangedEvent("ValueCaption");
            }
        }
        public RegistrationReceiptTaxrateVM SourceTax
        {
            get { return mSourceTax; }
            set
            {
                mSourceTax = value;
                ThrowPropertyChangedEvent("SourceTax");
            }
        }
        public RegistrationReceiptTaxrateVM TargetTax
        {
            get { return mTargetTaxAmount; }
            set
            {
                mTargetTaxAmount = value;
                ThrowPropertyChangedEvent("TargetTax");
            }
        }
        public TakeoutPositionVM(TakeOutPosition pModel, ReceiptPositionListVM pOwner)
            : base(pModel, pOwner)
        {
            SetValues(pModel);
        }

        public TakeOutPosition Model { get; set; }

        /// <summary>
        /// SourceTax and TargetTax must be set before SetCaption, because the caption is built from
        /// them. Both are taken from the inherited Taxrates, not from pModel, so a null pModel
        /// still leaves the rates and caption as computed.
        /// </summary>
        public void SetValues(TakeOutPosition pModel)
        {
            if (pModel == null)
            {
                pModel = new TakeOutPosition();
            }

            this.SourceTax = GetLoweredTaxrate();
            this.TargetTax = GetAddedTaxrate();
            this.Model = pModel;
            SetCaption();
        }

        /// <summary>
        /// Never returns null. A missing model is replaced by an empty TakeOutPosition and kept.
        /// </summary>
        public TakeOutPosition ToDataTransferObject()
        {
            if (Model == null)
            {
                Model = new TakeOutPosition();
            }
            return Model;
        }
        /// <summary>
        /// Returns the first rate with a negative gross amount, or null. Rates with a zero amount
        /// are never chosen here or in GetAddedTaxrate.
        /// </summary>
        private RegistrationReceiptTaxrateVM GetLoweredTaxrate()
        {
            if (this.Taxrates != null)
            {
                if (this.Taxrates.Items != null)
                {
                    foreach (RegistrationReceiptTaxrateVM tax in this.Taxrates.Items)
                    {
                        if (tax.Model.GrossAmount < 0)
                        {
                            return tax;
                        }
                    }
                }
            }
            return null;
        }
        private RegistrationReceiptTaxrateVM GetAddedTaxrate()
        {
            if (this.Taxrates != null)
            {
                if (this.Taxrates.Items != null)
                {
                    foreach (RegistrationReceiptTaxrateVM tax in this.Taxrates.Items)
                    {
                        if (tax.Model.GrossAmount > 0)
                        {
                            return tax;
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Example: a source of -5 with TaxID 1 and a target of 5 with TaxID 2 give "-5.00
        /// S1-&gt;5.00 S2". With only a target the result is "-&gt;5.00 S2", and with neither it is
        /// an empty string. N2 follows the current culture's separators.
        /// </summary>
        private void SetCaption()
        {
            string caption = "";
            if (SourceTax != null)
            {
                caption = caption + SourceTax.Model.GrossAmount.ToString("N2") + " S" + SourceTax.TaxID;
            }
            if (TargetTax != null)
            {
                caption = caption + "->" + TargetTax.Model.GrossAmount.ToString("N2") + " S" + TargetTax.TaxID;
            }
            ValueCaption = caption;
        }
    }
}
