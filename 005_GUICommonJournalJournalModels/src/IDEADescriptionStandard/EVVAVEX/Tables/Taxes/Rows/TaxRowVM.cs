/*
 * Wraps a single tax row for display in the tax row list. The model is handed to the base row view
 * model and also kept in Model. ToDataTransferObject returns that same instance, so the list and
 * its callers share one row object.
 */
using Common_Journal.JournalModels.Tables.ReceiptTaxes;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.ListViewModel;
using System.Windows;

namespace GUI_Common_Journal.JournalModels.IDEADescriptionStandard.EVVAVEX.Tables.Taxes.Rows
{
    public class TaxRowVM : AMDIDEATableRowVM, IConvertableViewModel<Common_Journal.JournalModels.Tables.ReceiptTaxes.TaxRow>
    {
        #region Constructor

        public TaxRowVM(Common_Journal.JournalModels.Tables.ReceiptTaxes.TaxRow pModel)
            : base(pModel)
		{
            SetValues(pModel);
        }
        #endregion

        #region Implementation of IConvertableViewModel<TaxRow>

        public Common_Journal.JournalModels.Tables.ReceiptTaxes.TaxRow Model { get; set; }

        public void SetValues(Common_Journal.JournalModels.Tables.ReceiptTaxes.TaxRow pModel)
        {
            Model = pModel;
        }

        public Common_Journal.JournalModels.Tables.ReceiptTaxes.TaxRow ToDataTransferObject()
        {
            return Model;
        }

        #endregion
                 
    }
}
