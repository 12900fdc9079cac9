/*
 * Turns one TotalAmount into display values: the calculation origin is copied as it is, and the
 * tax, net and gross totals become currency strings behind a fixed label. The strings are built
 * once in SetValues, and editing them does not change Model.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.ReceiptTaxes;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.ReceiptTaxes.TotalAmounts;
using Common_Journal.JournalModels.Combined.Interfaces;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.EVVAVEX.Tables.Taxes.Rows.TotalAmounts
{
    public class TotalAmountVM : ABaseVM, IConvertableViewModel<TotalAmount>
    {
        #region Constructor

        public TotalAmountVM(TotalAmount pModel)
        {
            SetValues(pModel);
        }

        #endregion

        #region TotalAmountCalculatedBy

        public TaxRowOriginType TotalAmountCalculatedBy { get; set; }

        #endregion
        #region TotalTaxAmount

        public string TotalTaxAmount { get; set; }

        #endregion
        #region TotalNetAmount

        public string TotalNetAmount { get; set; }

        #endregion
        #region TotalGrossAmount
        public string TotalGrossAmount { get; set; }
        #endregion

        #region IConvertableViewModel

        public TotalAmount Model { get; set; }

        public void SetValues(TotalAmount pModel)
        {
            // A null model is replaced by a new TotalAmount so the formatting below always has
            // values to read.
            if (pModel == null) pModel = new TotalAmount();

            Model = pModel;

            this.TotalAmountCalculatedBy = pModel.TotalAmountCalculatedBy;

            // The "C" format uses the current culture's currency, so under en-US a tax amount of
            // 19.5 reads "TaxAmount: $19.50".
            this.TotalTaxAmount = "TaxAmount: " + pModel.TotalTaxAmount.ToString("C");
            this.TotalGrossAmount = "GrossAmount: " + pModel.TotalGrossAmount.ToString("C");
            this.TotalNetAmount = "NetAmount: " + pModel.TotalNetAmount.ToString("C");
        }

        public TotalAmount ToDataTransferObject()
        {
            return Model;
        }

        #endregion
    }
}
