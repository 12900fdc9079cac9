/*
 * Wraps one tax row for display, passing it to the AMDIDEATableRowVM base and keeping it as Model;
 * ToDataTransferObject hands back that same stored reference rather than a rebuilt row.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.ReceiptTaxes;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.EVVAVEX.Tables.Taxes.Rows
{
    public class TaxRowVM : AMDIDEATableRowVM, IConvertableViewModel<TaxRow>
    {
        #region Constructors
        public TaxRowVM(TaxRow pModel) : base(pModel)
        {
            SetValues(pModel);
        }
        #endregion

        #region IConvertableViewModel

        public TaxRow Model { get; set; }

        public void SetValues(TaxRow pModel)
        {
            Model = pModel;
        }

        public TaxRow ToDataTransferObject()
        {
            return Model;
        }

        #endregion
    }
}
