/*
 * Shows a take-out position as a tax move between two rates. After the taxable-position base has
 * set up Taxrates, SetValues picks the first rate with negative gross as SourceTax and the first
 * with positive gross as TargetTax. SetCaption then joins both into ValueCaption. All three
 * properties raise change notifications for bindings, and the stored TakeOutPosition is what
 * ToDataTransferObject hands back.
 */
using System.Windows;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Position.Abstract.Taxable;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.TakeOut;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Behaviors.UI;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Taxes;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Position.Product;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.Abstract;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Position.TakeOut
{
    public class TakeoutPositionVM : TaxablePositionVM, IConvertableViewModel<TakeOutPosition>
    {
        #region private
        private RegistrationReceiptTaxrateVM mSourceTax;
        private RegistrationReceiptTaxrateVM mTargetTaxAmount;
        /// <summary>
        /// Display text built by SetCaption from SourceTax and TargetTax; it is empty when neither
        /// rate was found.
        /// </summary>
        private string mValueCaption;
        #endregion

        public TakeoutPositionVM(TakeOutPosition pModel, ReceiptPositionListVM pOwner)
            : base(pModel, pOwner)
        {
            this.SetValues(pModel);
        }
        public string ValueCaption
        {
            get { return mValueCaption; }
            set
            {
                mValueCaption = value;
                this.ThrowPropertyChangedEvent("ValueCaption");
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

        #region IConvertableViewModel Members

        public TakeOutPosition Model { get; set; }
        public void SetValues(TakeOutPosition pModel)
        {
            // A null model is replaced by an empty TakeOutPosition, so this method never leaves
            // Model null.
            if(pModel==null)
            {
                pModel = new TakeOutPosition();
            }

            // Both rates must be chosen before SetCaption runs, because it reads SourceTax and
            // TargetTax. The rates come from the base's Taxrates, not from pModel.
            this.SourceTax = this.GetLoweredTaxrate();
            this.TargetTax = this.GetAddedTaxrate();
            this.SetCaption();

            this.Model = pModel;
        }

        public TakeOutPosition ToDataTransferObject()
        {
            // Creates an empty model on demand, so callers never receive null even if Model was
            // cleared through its public setter.
            if (this.Model == null)
            {
                Model = new TakeOutPosition();
            }
            return Model;
        }
        #endregion

        /// <summary>
        /// Linear scan that returns the first rate whose model gross amount is below zero. It
        /// returns null when Taxrates or its Items is missing, or when no rate is negative; rates
        /// with zero gross are skipped.
        /// </summary>
        private RegistrationReceiptTaxrateVM GetLoweredTaxrate()
        {
            if(this.Taxrates!=null && this.Taxrates.Items!=null)
            {
                foreach(var item in this.Taxrates.Items)
                {
                    if(item.Model.GrossAmount <0)
                    {
                        return item;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Mirror of GetLoweredTaxrate that returns the first rate with a gross amount above zero.
        /// </summary>
        private RegistrationReceiptTaxrateVM GetAddedTaxrate()
        {
            if (this.Taxrates != null && this.Taxrates.Items != null)
            {
                foreach (var item in this.Taxrates.Items)
                {
                    if (item.Model.GrossAmount > 0)
                    {
                        return item;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Builds "&lt;source gross&gt; S&lt;id&gt;" and appends "-&gt;&lt;target gross&gt;
        /// S&lt;id&gt;", with amounts in N2 (two decimals, current-culture separators). Example:
        /// source gross -5 with TaxID "1" and target gross 5 with TaxID "2" give "-5.00 S1-&gt;5.00
        /// S2" under en-US. With only a target, the text starts with "-&gt;".
        /// </summary>
        private void SetCaption()
        {
            string valueCaption = "";

            if (this.SourceTax != null)
            {
                valueCaption += this.SourceTax.Model.GrossAmount.ToString("N2") + " S" + this.SourceTax.TaxID;
            }
            if (this.TargetTax != null)
            {
                valueCaption += "->" + this.TargetTax.Model.GrossAmount.ToString("N2") + " S" + this.TargetTax.TaxID;
            }
            this.ValueCaption = valueCaption;
        }

    }
}
