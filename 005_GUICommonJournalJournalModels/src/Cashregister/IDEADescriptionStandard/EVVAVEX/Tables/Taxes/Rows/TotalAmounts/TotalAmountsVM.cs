/*
 * Builds a list with one TotalAmountVM per TotalAmount in the model, in the model's order, so each
 * total is shown with its currency formatting. A null model becomes an empty TotalAmounts, leaving
 * the list empty.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.ReceiptTaxes.TotalAmounts;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.ListViewModel;

namespace GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.EVVAVEX.Tables.Taxes.Rows.TotalAmounts
{
    using TotalAmounts = Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.ReceiptTaxes.TotalAmounts.TotalAmounts;
    public class TotalAmountsVM : ListVM<TotalAmountVM>, IConvertableViewModel<TotalAmounts>
    {
        #region Constructor

        public TotalAmountsVM(TotalAmounts pTotalAmounts)
        {
            SetValues(pTotalAmounts);
        }

        #endregion

        #region IConvertableViewModel

        public TotalAmounts Model { get; set; }

        public void SetValues(TotalAmounts pModel)
        {
            if (pModel == null) pModel = new TotalAmounts();

            Model = pModel;

            // Items are appended without clearing, so a second call keeps the items already added.
            foreach (TotalAmount subVM in Model)
            {
                var item = new TotalAmountVM(subVM);

                this.Add(item);
            }
        }

        public TotalAmounts ToDataTransferObject()
        {
            return Model;
        }

        #endregion
    }
}
