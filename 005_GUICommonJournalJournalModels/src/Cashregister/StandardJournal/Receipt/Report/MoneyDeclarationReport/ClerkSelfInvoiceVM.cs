/*
 * Presents a clerk self-invoice: the invoice model is stored as given, and its clerk report and
 * drawer-state report are wrapped in child view models only when first read. Reading
 * DrawerStateReport also decides whether the drawer section is shown, so DrawerStateVisibility
 * stays Collapsed from the constructor until a binding or caller reads that property. SetValues
 * only swaps Model; child view models already built stay cached and keep showing the earlier
 * model.
 */
using System.Windows;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.MoneyDeclarationReport;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.ActualDrawerState;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.ClerkReport;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.MoneyDeclarationReport
{
    public class ClerkSelfInvoiceVM : AReportVM, IConvertableViewModel<ClerkSelfInvoice>
    {
        /// <summary>
        /// Cached child view model; null means not built yet or the invoice has no clerk report.
        /// </summary>
        private SingleClerkReportVM mClerk_report;
        private ActualDrawerStateReportVM mDrawer_state_report;
        private Visibility mDrawer_state_visibility;

        public ClerkSelfInvoiceVM(ClerkSelfInvoice pModel, StandardJournalVM pOwner) : base(pModel, pOwner)
        {
            this.SetValues(pModel);
            this.SetReceiptCaption("Bediener-Abrechnung", false);
            // Starts hidden; only the first read of DrawerStateReport can switch this to Visible.
            DrawerStateVisibility = Visibility.Collapsed;
        }

        public SingleClerkReportVM ClerkReport
        {
            get
            {
                // Built once; if the model has no clerk report, null is returned and a later read
                // tries again.
                if (mClerk_report == null && Model.ClerkReport != null)
                {
                    mClerk_report = new SingleClerkReportVM(Model.ClerkReport, BelongsToJournal);
                    // Hides the nested report's own header inside this invoice.
                    if(mClerk_report.ReceiptHeader != null)
                        mClerk_report.ReceiptHeader.SetInvisible();
                }
                return mClerk_report;
            }
            set
            {
                // A replacement set here is used as is; its header is not hidden.
                mClerk_report = value;
                ThrowPropertyChangedEvent(nameof(ClerkReport));
            }
        }

        public Visibility DrawerStateVisibility
        {
            get { return mDrawer_state_visibility; }
            set
            {
                mDrawer_state_visibility = value;
                ThrowPropertyChangedEvent(nameof(DrawerStateVisibility));
            }
        }

        public ActualDrawerStateReportVM DrawerStateReport
        {
            get
            {
                // Visibility follows whether the drawer report holds any counted values: none
                // counted keeps the section Collapsed, any counted makes it Visible.
                if (mDrawer_state_report == null && Model.DrawerStateReport != null)
                {
                    mDrawer_state_report = new ActualDrawerStateReportVM(Model.DrawerStateReport, BelongsToJournal);
                    if (Model.DrawerStateReport.ContainsAnyCountedValues())
                        DrawerStateVisibility = Visibility.Visible;
                    else
                        DrawerStateVisibility = Visibility.Collapsed;

                }
                return mDrawer_state_report;
            }
            set
            {
                // Setting the report directly leaves DrawerStateVisibility unchanged.
                mDrawer_state_report = value;
                ThrowPropertyChangedEvent(nameof(DrawerStateReport));
            }
        }

        public ClerkSelfInvoice Model { get; set; }
        public void SetValues(ClerkSelfInvoice pModel)
        {
            
            this.Model = pModel;
        }

        public ClerkSelfInvoice ToDataTransferObject()
        {
            return Model;
        }
    }
}
