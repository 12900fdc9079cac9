/*
 * Presents a department report as a journal receipt, formatting the overall count and amount into
 * strings and lazily building one child view model per department entry. The constructor calls
 * SetValues, which replaces a null model with an empty report and fills both totals, before the
 * caption is set. Items asks the receipt factory for each child and casts the result to
 * SingleDepartmentReportVM.
 */
using System.Collections.ObjectModel;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.DepartmentReport
{
    public class DepartmentReportVM : AReportVM, IConvertableViewModel<Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.DepartmentReport.DepartmentReport>
    {
        private ObservableCollection<SingleDepartmentReportVM> mItems;
        /// <summary>
        /// These hold preformatted totals so the view binds to text. They change only through
        /// SetValues or their setters, not when Model is changed directly.
        /// </summary>
        private string mAmountAllDepartments;
        private string mCountAllDepartments;

        public DepartmentReportVM(Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.DepartmentReport.DepartmentReport pModel, StandardJournalVM pOwner) : base(pModel, pOwner)
        {
            SetValues(pModel);
            SetReceiptCaption("Warengruppenbericht", false);
        }

        public ObservableCollection<SingleDepartmentReportVM> Items
        {
            get
            {
                if (mItems == null)
                {
                    mItems = new ObservableCollection<SingleDepartmentReportVM>();
                    // Relies on Model being non-null, which SetValues ensures by substituting an
                    // empty report. A null Items list on the model gives an empty collection.
                    if (Model.Items != null)
                    {
                        foreach (var departmentReport in Model.Items)
                        {
                            // The cast throws InvalidCastException if the factory returns any
                            // other view model type for a department entry. Each child is tied to
                            // this report's journal.
                            var next = (SingleDepartmentReportVM)ReceiptFactory.BuildReceipt(departmentReport, this.BelongsToJournal);
                            mItems.Add(next);
                        }
                    }
                }
                return mItems;
            }
            set { mItems = value; ThrowPropertyChangedEvent("Items"); }
        }

        public string CountAllDepartments
        {
            get { return mCountAllDepartments; }
            set { mCountAllDepartments = value; ThrowPropertyChangedEvent("CountAllDepartments"); }
        }

        public string AmountAllDepartments
        {
            get { return mAmountAllDepartments; }
            set { mAmountAllDepartments = value; ThrowPropertyChangedEvent("AmountAllDepartments"); }
        }

        #region Implementation of IConvertableViewModel
        /** Accessors for the wrapped instance */
        public Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.DepartmentReport.DepartmentReport Model { get; set; }

        public void SetValues(Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.DepartmentReport.DepartmentReport pModel)
        {
            if (pModel == null)
            {
                pModel = new Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.DepartmentReport.DepartmentReport();
            }

            this.Model = pModel;
            // F2 gives two decimals in the current culture, for example a sum of 12 becomes
            // "12.00", or "12,00" where the comma is the decimal separator.
            this.CountAllDepartments = this.Model.SumCount.ToString("F2");
            // C uses the current culture's currency symbol and decimal places, so 12.5 shows as,
            // for example, "12,50 €" under a German culture.
            this.AmountAllDepartments = this.Model.SumAmount.ToString("C");
        }

        public Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.DepartmentReport.DepartmentReport ToDataTransferObject()
        {
            // Covers Model having been set to null through its setter. The new empty report is
            // stored, so later reads of Items see it too.
            if (this.Model == null)
            {
                this.Model = new Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.DepartmentReport.DepartmentReport();
            }
            return Model;
        }
        #endregion
    }
}
