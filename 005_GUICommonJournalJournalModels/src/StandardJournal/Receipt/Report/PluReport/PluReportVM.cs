/*
 * Presents a PluReport. SetValues stores the report, replacing null with an empty one, and copies
 * its amount and count totals into notifying properties. The per-item entries are wrapped as
 * PluReportSinglePluVM objects in an observable collection created on first read. Each of those
 * objects is tied to the same owning journal as this report.
 */
using System;
using System.Linq;
using GUI_Common_Journal.Common;
using System.Collections.ObjectModel;

using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Report.PluReport.Single;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Report.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.PluReport;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.FinancialReport;
using Common_Journal.JournalModels.Tables.Report.General;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Report.Receipt.Common;
using GUI_Common_Journal.JournalModels.General.Security.InsikaSpecific.InsikaReportData;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Report.PluReport
{
    /// <summary>
    /// GUI model for PluReportVM
    /// </summary>
    public class PluReportVM : AReportVM, IConvertableViewModel<PluReport>
    {
        #region members

        private ObservableCollection<PluReportSinglePluVM> mReportPlus;
        private Decimal mAmountSum;
        private Decimal mCountSum;
        #endregion

        #region constructor

        /// <summary>
        /// constructor with needed pamameter
        /// </summary>
        /// <param name="pOwner"></param>
        public PluReportVM(PluReport pModel, StandardJournalVM pOwner)
            : base(pModel, pOwner)
        {
            SetValues(pModel);
            SetReceiptCaption("Artikelbericht");
        }

        #endregion

        #region properties


        public decimal CountSum
        {
            get
            {
                return mCountSum;
            }
            set
            {
                mCountSum = value;
                ThrowPropertyChangedEvent("CountSum");
            }
        }

        public decimal AmountSum
        {
            get
            {
                return mAmountSum;
            }
            set
            {
                mAmountSum = value;
                ThrowPropertyChangedEvent("AmountSum");
            }
        }  

        public  ObservableCollection<PluReportSinglePluVM> SinglePluReports
        {
            get
            {
                // The collection is filled only once, on first read. A missing Model or SinglePlus
                // yields an empty collection rather than null, and later changes to Model are not
                // reflected.
                if (mReportPlus == null)
                {
                    mReportPlus = new ObservableCollection<PluReportSinglePluVM>();
                    if(Model != null  && Model.SinglePlus != null)
                    {
                        foreach (var _item in Model.SinglePlus)
                        {
                            // Each entry shares this report's BelongsToJournal, so a report with
                            // three single items yields three wrappers pointing at the same
                            // journal.
                            mReportPlus.Add(new PluReportSinglePluVM(_item, this.BelongsToJournal));
                        }
                    }
                }
                return mReportPlus;
            }
            set
            {
                // Replacing the whole collection raises a change notification; adding to or
                // removing from it is reported by ObservableCollection itself.
                mReportPlus = value;
                ThrowPropertyChangedEvent("SinglePluReports");
            }
        }

        public PluReport Model
        {
            get;
            set;
        }
       
        /// <summary>
        /// fill values from model
        /// </summary>
        /// <param name="Model"></param>
        public void SetValues(PluReport pModel)
        {
            if (pModel == null)
            {
                pModel = new PluReport();
            }
            Model = pModel;

            // The totals are copied once; editing Model afterwards does not update AmountSum or
            // CountSum.
            this.AmountSum = this.Model.SumAmount;
            this.CountSum = this.Model.SumCount;
            
        }

        public PluReport ToDataTransferObject()
        {
            // Model can be set to null through its public setter. An empty report is then created
            // and kept, so the export never returns null.
            if (Model == null)
            {
                Model = new PluReport();
            }
            return Model;
        }

        #endregion
    }
}
