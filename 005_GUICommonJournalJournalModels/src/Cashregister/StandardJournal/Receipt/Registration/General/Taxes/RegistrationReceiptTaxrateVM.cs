/*
 * Presents one tax rate of a registration receipt as preformatted strings for binding. The
 * constructor stores the DTO in Model, then SetValues formats TaxID, the three amounts as
 * current-culture currency and the rate as a two-decimal percentage. The strings are display-only:
 * ToDataTransferObject hands back Model unchanged, so edits to them do not reach the DTO. ToString
 * builds a short label from the formatted gross amount and the tax ID.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax;
using GUI_Common_Journal.Common;
using JetBrains.Annotations;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Taxes
{
    public class RegistrationReceiptTaxrateVM : AConvertableViewModel<RegistrationReceiptTaxRate>
    {
        private string mTaxID;
        private string mTaxAmount;
        private string mGrossAmount;
        private string mNetAmount;
        private string mRate;

        public RegistrationReceiptTaxrateVM(RegistrationReceiptTaxRate pDto) : base(pDto)
        {
            // SetValues reads from Model rather than from its argument, so Model must be assigned
            // before it runs.
            Model = pDto;
            SetValues(pDto);
        }

	    [UsedImplicitly]
        public string NetAmount
        {
            get { return mNetAmount; }
            set
            {
                mNetAmount = value;
                ThrowPropertyChangedEvent(nameof(NetAmount));
            }
        }

	    [UsedImplicitly]
        public string GrossAmount
        {
            get { return mGrossAmount; }
            set
            {
                mGrossAmount = value;
                ThrowPropertyChangedEvent(nameof(GrossAmount));
            }
        }

	    [UsedImplicitly]
        public string TaxAmount
        {
            get { return mTaxAmount; }
            set
            {
                mTaxAmount = value;
                ThrowPropertyChangedEvent(nameof(TaxAmount));
            }
        }

	    [UsedImplicitly]
        public string TaxID
        {
            get { return mTaxID; }
            set
            {
                mTaxID = value;
                ThrowPropertyChangedEvent(nameof(TaxID));
            }
        }

	    [UsedImplicitly]
        public string Rate
        {
            get { return mRate; }
            set
            {
                mRate = value;
                ThrowPropertyChangedEvent(nameof(Rate));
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
	        GrossAmount = Model.GrossAmount.ToString("C");
	        NetAmount = Model.NetAmount.ToString("C");
	        TaxAmount = Model.TaxAmount.ToString("C");
	        // A rate of 7 gives "7.00%", with the decimal separator of the current culture.
	        Rate = Model.Rate.ToString("F2") + "%";
	    }

	    private bool AnyValuesSet()
	    {
	        if (Model == null)
	        {
	            return false;
	        }
	        return Model.GrossAmount != decimal.Zero || Model.NetAmount != decimal.Zero || Model.TaxAmount != decimal.Zero;
	    }

	    [UsedImplicitly]
		public override string ToString()
        {
            var result = GrossAmount;
            // Falls back to zero formatted as currency when GrossAmount has not been set or was
            // set empty.
            if (string.IsNullOrEmpty(result))
            {
                result = 0.ToString("C");
            }
            // A nonzero tax ID is appended as a suffix, so tax ID 2 adds " S2" after the amount.
            if (Model.TaxID != 0)
            {
                result = result + " S" + Model.TaxID;
            }

            return result;
        }
    }
}
