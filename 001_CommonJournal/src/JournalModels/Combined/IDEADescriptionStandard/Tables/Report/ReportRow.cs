using System;
using System.Runtime.Serialization;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Cashflow;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Report.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.ReceiptTaxes;
namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Report
{
    /// <summary>
    /// Stores all report operations
    /// </summary>
    public class ReportRow : AMDIdeaBaseRow
    {
        private decimal mTurnover;

        /// <summary>
        /// generates a new ReportRow.
        /// </summary>
        /// <param name="pDateTime"></param>
        /// <param name="pDataOrigin"></param>
        /// <param name="pClerk"></param>
        public ReportRow(DateTime pDateTime, string pDataOrigin, Clerk pClerk = null) : base(pDateTime, pDataOrigin, pClerk)
        { }

        /// <summary>
        /// generates a new ReportRow.
        /// </summary>
        public ReportRow() : base(DateTime.MinValue, "", null)
        { }
        
        #region properties

        /// <summary>
        /// Desrcibes the receiptnumber
        /// </summary>
        public long FkReceipt { get; set; }

        /// <summary>
        /// Desrcibes the ID of Report
        /// </summary>
        public long ReportID { get; set; }

        /// <summary>
        /// Desrcibes the financial report type 
        /// </summary>
        public ReportType ReportType { get; set; }
        /// <summary>
        /// Desrcibes the type of the report M or Z
        /// </summary>
        public ReportMode ReportMode { get; set; }

        /// <summary>
        /// Desrcibes the interval in which the Z-Report will be printed out
        /// 0 = never
        /// 1 = daily
        /// 2 = weekly
        /// 3 = montly
        /// 4 = annualy
        /// </summary>
        public int Interval { get; set; } // 0 = never, 1 = daily, 2 = weekly, 3 = montly, 4 = annualy

       

        /// <summary>
        /// The field property sums the gross amounts of the taxes, if no turnover has been set.
        /// </summary>
        public decimal Turnover
        {
            get
            {
                // A stored turnover of zero counts as unset, so an explicit zero is replaced by
                // the summed gross of Taxes once Taxes is assigned. The sum is cached on first
                // read and later changes to Taxes are not picked up unless Turnover is reset to
                // zero.
                if (mTurnover == 0 && Taxes != null)
                {
                    mTurnover = Taxes.GetGrossAmount();
                }
                return mTurnover;
            }
            set
            {
                mTurnover = value;
            }
        }

        /// <summary>
        /// Desrcibes the total tax amount of the taxes
        /// </summary>
        public decimal Taxamount {
            // Computed on each read from Taxes, so it follows later changes to the list; with no
            // Taxes it is 0.
            get {
                if (Taxes != null) {
                    return Taxes.GetTotalTaxamount();
                }
                else {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Desrcibes the cancellation Amount specified in the cancellation reciept.
        /// </summary>
        public decimal CancellationAmount { get; set; }

        public decimal ChargeDiscountAmount {
            get; set;
        }

        /// <summary>
        /// Taxes and Cashflow are excluded from data-contract serialization, so a report
        /// round-tripped that way loses them and Turnover falls back to any stored value.
        /// </summary>
        [IgnoreDataMember]
        public TaxRowList Taxes { get; set; }

       
            [IgnoreDataMember]public CashflowRowList Cashflow  { get;
            set; } 

        /// <summary>
        /// If true, the flag closes the report session
        /// In some countries, reporting must be closed on a daily basis.
        /// Closing the session makes a new combination of cashdesk/report ID possible
        /// </summary>
        public bool IsClosingReport { get; set; }

        /// <summary>
        /// Describes the GrandTotal of a received the specified datasetup
        /// </summary>
        public decimal GrandTotal { get; set; }
        #endregion properties

        /// <summary>
        /// returns a short description of the report
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Example output: "Financial Z 1: 7 turnover: 120.50", using the enum names and the
            // computed Turnover.
            return ReportType.ToString() + " " + ReportMode.ToString() + " " + Interval.ToString() + ": " + ReportID.ToString() + " turnover: " + Turnover.ToString();
        }

        public override void AddCSVLine(string pCSVAsString) {
            throw new NotImplementedException();
        }
    }
}
