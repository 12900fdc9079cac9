/*
 * Turns one department line of a department report into display strings: the count with two
 * decimals, the amount as currency, and the department as text. SetValues runs from the
 * constructor, substitutes an empty entry for null and computes all three strings once.
 * ToDataTransferObject returns the stored entry and creates an empty one if Model has been set to
 * null.
 */
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.DepartmentReport
{
    public class SingleDepartmentReportVM : AReportVM, IConvertableViewModel<Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.DepartmentReport.SingleDepartmentReport>
    {
        public SingleDepartmentReportVM(Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.DepartmentReport.SingleDepartmentReport pModel, StandardJournalVM pOwner) : base(pModel, pOwner)
        {
            SetValues(pModel);
        }

        /// <summary>
        /// These three are plain auto-properties with no change notification, so bound views show
        /// the values SetValues produced at construction.
        /// </summary>
        public string DepartmentName { get; set; }

        public string Count { get; set; }

        public string Amount { get; set; }

        #region Implementation of IConvertableViewModel
        /** Accessors for the wrapped instance */
        public Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.DepartmentReport.SingleDepartmentReport Model { get; set; }

        public void SetValues(Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.DepartmentReport.SingleDepartmentReport pModel)
        {
			if (pModel == null)
            {
                pModel = new Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.DepartmentReport.SingleDepartmentReport();
            }

			this.Model = pModel;
			// A count of 2 becomes "2.00", and an amount of 3.5 becomes the current culture's
			// currency text for 3.50.
			this.Count = this.Model.Count.ToString("F2");
			this.Amount = this.Model.Amount.ToString("C");
            // Without a department, DepartmentName keeps its previous value, which is null on a
            // fresh instance. Otherwise it takes the department's ToString result.
            if (this.Model.Department != null)
            {
                this.DepartmentName = this.Model.Department.ToString();
            }
        }

        public Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.DepartmentReport.SingleDepartmentReport ToDataTransferObject()
        {
            if (this.Model == null)
            {
                this.Model = new Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.DepartmentReport.SingleDepartmentReport();
            }
            return Model;
        }
        #endregion
    }
}
