/*
 * Presents a FinancialReport, adding an optional embedded drawer-state report to the measures
 * handled by its base class. The constructor stores the report and builds a caption that is marked
 * when a closing-mode report is flagged as not closing. The drawer-state sub-view model is created
 * on first read, with its own receipt header hidden. DrawerStateVisibility is set at that same
 * moment, so the view can collapse the section when the report carries no drawer state.
 */
using System;
using System.Linq;
using GUI_Common_Journal.Common;
using Common_Journal.JournalModels.Documents;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Report.FinancialReport.Measure;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Report.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.FinancialReport;
using Common_Journal.JournalModels.Tables.Report.General;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Report.Receipt.Common;
using GUI_Common_Journal.JournalModels.General.Security.InsikaSpecific.InsikaReportData;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Report.FinancialReport.Measure.Receipt.Insika;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Report.ActualDrawerState;
using System.Windows;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Report.FinancialReport
{
    /// <summary>
    /// GUI model for FinancialReportVM
    /// </summary>
    public class FinancialReportVM : AReportWithMeasuresVM, IConvertableViewModel<FinancialReport>
    {
        #region members

        private ActualDrawerStateReportVM mDrawer_state;
        private Visibility mDrawer_state_visibility;
        #endregion

        #region constructor

        /// <summary>
        /// constructor with needed pamameter
        /// </summary>
        /// <param name="pOwner"></param>
        public FinancialReportVM(FinancialReport pModel, StandardJournalVM pOwner)
            : base(pModel, pOwner)
        {
            // This Model hides the base AReportWithMeasures Model. The base constructor has
            // already set that one through its own SetValues, and both now refer to pModel.
            Model = pModel;

            if (Model == null)
            {
                // A null report leaves the caption unset; later reads of DrawerState then return
                // null with the section collapsed.
                return;
            }
            
            String _receipt_caption = "Finanzbericht";

            // Both conditions must hold. A CLOSING report with IsNotClosingReport true gets the
            // suffix, while any other mode keeps the plain caption even if the flag is set.
            if (Model.ReportMode == ReportMode.CLOSING && Model.IsNotClosingReport)
            {
                _receipt_caption += " (nicht abschließend!)";
            }

            this.SetReceiptCaption(_receipt_caption);
        }

        #endregion

        #region properties
        public ActualDrawerStateReportVM DrawerState
        {
            get
            {
                // DrawerStateVisibility is assigned only here; until DrawerState is first read, it
                // holds the enum default, Visible. Without drawer data, mDrawer_state stays null,
                // so each read repeats the Collapsed assignment and raises its change event.
                if (mDrawer_state == null)
                {
                    if(Model != null && Model.DrawerState != null)
                    {
                        mDrawer_state = new ActualDrawerStateReportVM(Model.DrawerState, this.BelongsToJournal);
                        DrawerStateVisibility = Visibility.Visible;
                        // The nested report is shown inside this one, so its own receipt header is
                        // hidden.
                        mDrawer_state.ReceiptHeader.SetInvisible();
                    }
                    else
                    {
                        DrawerStateVisibility = Visibility.Collapsed;
                    }
                    
                }
                return mDrawer_state;
            }
            set
            {
                mDrawer_state = value;
                ThrowPropertyChangedEvent("DrawerState");
            }
        }

        public Visibility DrawerStateVisibility
        {
            get
            {
                return mDrawer_state_visibility;
            }
            set
            {
                mDrawer_state_visibility = value;
                ThrowPropertyChangedEvent("DrawerStateVisibility");
            }
        }

        public FinancialReport Model
        {
            get;
            set;
        }
       
        /// <summary>
        /// fill values from model
        /// </summary>
        /// <param name="Model"></param>
        public void SetValues(FinancialReport pModel)
        {
            Model = pModel;
        }
        public FinancialReport ToDataTransferObject()
        {
            return Model;
        }

        #endregion
    }
}
