/*
 * Presents a financial report, with its measures, as a journal receipt and can embed the drawer
 * state as a nested report. The constructor assigns Model directly instead of going through
 * SetValues, and it sets the caption only when the model is present. The nested drawer view model
 * and its visibility flag are both produced on the first read of DrawerState, so a view should
 * read DrawerState before relying on DrawerStateVisibility.
 */
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.ActualDrawerState;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General;
using System.Windows;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.FinancialReport
{
    public class FinancialReportVM : AReportWithMeasuresVM, IConvertableViewModel<Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.FinancialReport.FinancialReport>
    {
        private ActualDrawerStateReportVM mDrawer_state;
        private Visibility mDrawer_state_visibility;

        public FinancialReportVM(Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.FinancialReport.FinancialReport pModel, StandardJournalVM pOwner) : base(pModel, pOwner)
        {
            this.Model = pModel;

            // With a null model the constructor stops here and leaves the caption unset. Model
            // stays null, and DrawerState later reports Collapsed.
            if (this.Model == null)
            {
                return;
            }

            var addOn = "Finanzbericht";

            // Example: a Z-mode report flagged as not closing gets the caption "Finanzbericht
            // (nicht abschließend!)". Any other mode, or a closing Z report, keeps the plain
            // caption.
            if (this.Model.ReportMode == Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Report.General.ReportMode.Z && this.Model.IsNotClosingReport)
            {
                addOn += " (nicht abschließend!)";
            }

            SetReceiptCaption(addOn, false);


            if (this.SecurityElement != null && this.SecurityElement is GUI_Common_Journal.JournalModels.General.Security.InsikaSpecific.InsikaReportData.InsikaReportDataVM)
            {
                var asInsikaData = (GUI_Common_Journal.JournalModels.General.Security.InsikaSpecific.InsikaReportData.InsikaReportDataVM)SecurityElement;
            }
        }

        public ActualDrawerStateReportVM DrawerState
        {
            get
            {
                // The nested view model is created only once. When no drawer state exists the
                // field stays null, so every read repeats the check, sets Collapsed again and
                // raises the change event each time.
                if (mDrawer_state == null)
                {
                    if (Model != null && Model.DrawerState != null)
                    {
                        this.mDrawer_state = new ActualDrawerStateReportVM(Model.DrawerState, this.BelongsToJournal);
                        this.DrawerStateVisibility = Visibility.Visible;
                        // Hides the nested report's own header so it renders as part of this
                        // receipt rather than as a separate receipt.
                        this.mDrawer_state.ReceiptHeader.SetInvisible();
                    }
                    else
                    {
                        this.DrawerStateVisibility = Visibility.Collapsed;
                    }
                }
                return mDrawer_state;
            }
            set
            {
                // Assigning here leaves DrawerStateVisibility as it was, so a caller that sets a
                // new value or null must also set the visibility.
                mDrawer_state = value;
                ThrowPropertyChangedEvent("DrawerState");
            }

        }


        /// <summary>
        /// Until DrawerState is first read, this returns default(Visibility), which is Visible,
        /// even when there is no drawer state.
        /// </summary>
        public Visibility DrawerStateVisibility
        {
            get { return mDrawer_state_visibility; }
            set { mDrawer_state_visibility = value; ThrowPropertyChangedEvent("DrawerStateVisibility"); }
        }



        #region Implementation of IConvertableViewModel
        /** Accessors for the wrapped instance */
        public Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.FinancialReport.FinancialReport Model { get; set; }

        /// <summary>
        /// Only replaces Model. The caption and any DrawerState already built still reflect the
        /// earlier model.
        /// </summary>
        public void SetValues(Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.FinancialReport.FinancialReport pModel)
        {
            this.Model = pModel;
        }

        public Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.FinancialReport.FinancialReport ToDataTransferObject()
        {
            return this.Model;
        }
        #endregion
    }
}
