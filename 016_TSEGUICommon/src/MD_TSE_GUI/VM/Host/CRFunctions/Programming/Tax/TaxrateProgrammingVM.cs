/*
 * Holds the programmed tax rates as a TaxrateListVM. The constructor fills it with nine fixed
 * entries, each passing a number, a rate and a tax classification.
 */
using MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.ReceiptComponents.Taxes;
using System.Windows;
using TSE_GUICommon.General;

namespace MD_TSE_GUI.VM.Host.CRFunctions.Programming.Tax
{
    public class TaxrateProgrammingVM : ABaseVM
    {
        private TaxrateListVM mTaxes;

        public TaxrateProgrammingVM()
        {
            // Entries 1 and 2 pair 1 with 19 and 2 with 7. These are the same TaxID and Rate pairs
            // used by the sample positions in PositionCreator.
            Taxes.Add(new TaxrateVM(1, 19m, CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Taxes.TaxClassification.Standard));
            Taxes.Add(new TaxrateVM(2, 7m, CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Taxes.TaxClassification.Lowered));
            Taxes.Add(new TaxrateVM(3, 10.7m, CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Taxes.TaxClassification.AverageOther));
            Taxes.Add(new TaxrateVM(4, 5.5m, CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Taxes.TaxClassification.Average));
            // Entries 5 to 9 all have rate 0 and differ only in classification. Entries 6, 8 and 9
            // share NotTaxable.
            Taxes.Add(new TaxrateVM(5, 0m, CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Taxes.TaxClassification.Taxfree));
            Taxes.Add(new TaxrateVM(6, 0m, CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Taxes.TaxClassification.NotTaxable));
            Taxes.Add(new TaxrateVM(7, 0m, CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Taxes.TaxClassification.TaxrateNotDeterminable));
            Taxes.Add(new TaxrateVM(8, 0m, CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Taxes.TaxClassification.NotTaxable));
            Taxes.Add(new TaxrateVM(9, 0m, CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Taxes.TaxClassification.NotTaxable));
        }

        /// <summary>
        /// Created on first read so the constructor can Add without assigning a list first. Only
        /// the setter raises a change notification.
        /// </summary>
        public TaxrateListVM Taxes
        {
            get
            {
                if (this.mTaxes == null)
                {
                    this.mTaxes = new TaxrateListVM();
                }
                return this.mTaxes;
            }
            set
            {
                this.mTaxes = value;
                ThrowPropertyChangedEvent("Taxes");
            }
        }

    }

}
