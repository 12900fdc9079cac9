/*
 * Table view model for a ReportTable that exposes the table's rows as a paged ReportRowListVM,
 * created on first access. Selecting a row by number is forwarded to that list, which turns the
 * one-based number into an index.
 */
using GUI_Common_Journal.Common;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Report;
using GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.General.Table;
using GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.EVVAVEX.Tables.Report.Rows;

namespace GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.EVVAVEX.Tables.Report
{
    public class ReportTableVM : AIDEADescriptionTableVM, IConvertableViewModel<ReportTable>
    {
        /// <summary>
        /// Stays null until Rows is first read.
        /// </summary>
        private ReportRowListVM mRows;

        #region [...ctor...]

        public ReportTableVM(ReportTable pModel, IDEADescriptionTableListVM pOwner) : base(pModel, pOwner)
        {
            SetValues(pModel);
        }

        #endregion

        /// <summary>
        /// pRowNumber is one-based: ReportRowListVM.SelectRowByID subtracts one, so row 1 selects
        /// the item at index 0.
        /// </summary>
        public override void SelectRowByRowNumber(long pRowNumber)
        {
            Rows.SelectRowByID(pRowNumber);
        }

        #region [... Properties ...]

        public ReportRowListVM Rows
        {
            get
            {
                if (mRows == null)
                {
                    // Built from Model.Rows as they are at the first read; a later SetValues call
                    // replaces Model but does not rebuild this list.
                    mRows = new ReportRowListVM(Model.Rows, this);
                }
                return mRows;
            }
            set
            {
                mRows = value;
                // Only assignment raises the change notice; the lazy creation in the getter raises
                // none.
                ThrowPropertyChangedEvent("Rows");
            }
	}
        #endregion

        #region IConvertableViewModel<ReportTable> Members

        public ReportTable Model
        {
            get;
            set;
        }

        public void SetValues(ReportTable pModel)
        {
            Model = pModel;
        }

        public ReportTable ToDataTransferObject()
        {
            return Model;
        }

        #endregion
    }
}
