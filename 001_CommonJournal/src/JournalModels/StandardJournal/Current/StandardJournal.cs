/*
 * Holds the receipts of a standard journal and builds them from journal files. SetFiles
 * deserializes each file recognized as a standard journal and takes register and taxpayer info
 * from the last one read. It skips receipts whose end date and number are already recorded in
 * JournalMetadata, then runs DoPostProcessing. That step sorts by date, gives each sales-clear
 * receipt the taxable receipts since the previous clear or interval-1 Z report, links financial
 * reports to their receipts and references table receipts. SetMetadata fills JournalMetadata from
 * the current receipts.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Common_Journal.JournalModels.General.JournalMetadata;
using Common_Journal.JournalModels.StandardJournal.Current.Analysis;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.FinancialReport;
using Common_Journal.JournalModels.StandardJournal.Current.Searcher;
using Common_Journal.JournalModels.StandardJournal.Current.Validation;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Service.SalesClear;

using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.General.Enumerals;
using Common_Journal.JournalModels.General;

namespace Common_Journal.JournalModels.StandardJournal.Current
{
    [System.Serializable]
    public class StandardJournal : AJournalDataModel
    {
        /// <summary>
        /// The getter replaces a null with an empty list, so Receipts never returns null, even
        /// after null is assigned.
        /// </summary>
        ReceiptList mReceipts;
        public ReceiptList Receipts 
        { 
            get 
            {
                if (mReceipts == null) mReceipts = new ReceiptList();
                return mReceipts; 
            }
            set
            {
                mReceipts = value;
            }
        }

        public StandardJournal()
            : base(FiscalDataModel.StandardJournal, "0.1.0", null, new StandardJournalValidator(), new StandardJournalSearcher(), new StandardJournalAnalysis())
        {
        }

        public StandardJournal(RegisterInfo pRegisterInfo)
            :this()
        {
            this.RegisterInfo = pRegisterInfo;
        }

        #region SetMetadata
        /// <summary>
        /// Does nothing for an empty journal. Entries are appended to whatever JournalMetadata
        /// already holds, so each call adds every receipt again, and ReceiptCount counts those
        /// repeats.
        /// </summary>
        public override void SetMetadata()
        {
            if (this.Receipts.Count > 0)
            {
                if (this.JournalMetadata == null) this.JournalMetadata = new JournalMetadata();
                // FileSize comes from GetFileSize below, which here always gives 0.
                this.JournalMetadata.Duration = this.GetDuration();
                this.JournalMetadata.FileSize = this.GetFileSize();

                foreach (var t in Receipts)
                {
                    if (t != null)
                    {
                        var header = t.Header;
                        if (header != null)
                        {
                            this.JournalMetadata.AddReceiptDate(header.EndDateTime);
                            this.JournalMetadata.AddReceiptNumber(header.ReceiptNumber);
                        }
                    }
                }
            }
        }

        protected override long GetFileSize()
        {
            return 0;
        }
        #endregion
        #region SetFiles
        /// <summary>
        /// Sales-clear and report grouping depend on list order, so the receipts are sorted by
        /// date first.
        /// </summary>
        public override void DoPostProcessing()
        {
            this.Receipts.OrderByDate();
            CalculateSalesClear();
            SetContainingReceiptsOfFinaincialReports();
            ReferenceTableReceipts();
        }

        public override void SetFiles(List<FileInfo> pFiles)
        {
            this.FileInfo = new List<FileInfo>();

            this.TrackStart();
            if (pFiles != null)
            {
                    foreach (FileInfo file in pFiles)
                    {
                        // Files the helper does not accept are skipped without notice.
                        if (JournalFileDeterminationHelper.IsMDStandardJournalFile(file))
                        {
                            // A failed or differently typed result becomes null through the as
                            // cast and is skipped.
                            var journal = this.DeserializeXml(file) as StandardJournal;
                            if (journal != null)
                            {
                                // Overwritten for each journal read, so the last accepted file's
                                // info is kept.
                                this.RegisterInfo = journal.RegisterInfo;
                                this.TaxpayerInfo = journal.TaxpayerInfo;

                                foreach (var receipt in journal.Receipts)
                                {
                                    // Existing receipts are not cleared, so repeated calls add to
                                    // them. A receipt is skipped when its number and its date each
                                    // occur already, even if they came from different receipts.
                                    if (receipt != null && receipt.Header != null &&
                                        !this.JournalMetadata.Contains(receipt.Header.EndDateTime,
                                                                  receipt.Header.ReceiptNumber))
                                    {
                                        this.JournalMetadata.AddReceiptDate(receipt.Header.EndDateTime);
                                        this.JournalMetadata.AddReceiptNumber(receipt.Header.ReceiptNumber);
                                        Receipts.Add(receipt);
                                    }
                                }
                            }
                        }
                    }
            }            
            // Post-processing runs even when pFiles is null or no file was accepted.
            DoPostProcessing();
            this.TrackEnd();
        }
        #endregion

        public override string ToString()
        {
            var tString = "Journal (" + this.Receipts.Count + " receipts)\n";
            return tString;
        }

        /// <summary>
        /// Appends without updating JournalMetadata or checking for repeats.
        /// </summary>
        public void Add(AReceipt pReceipt)
        {
            this.Receipts.Add(pReceipt);
        }

        /// <summary>
        /// A null list is ignored; each element goes through the single-receipt Add.
        /// </summary>
        public void Add(List<AReceipt> pReceipt)
        {
            if (pReceipt != null)
            {
                foreach (var receipt in pReceipt)
                {
                    Add(receipt);
                }
            }
        }

        void ReferenceTableReceipts()
        {
            Receipts.ReferenceTableReceipts();
        }

        void SetContainingReceiptsOfFinaincialReports()
        {
            // Each non-null report key receives its grouped receipt list through
            // SetContainingReceipts.
            var tDict = Receipts.GroupByFinancialReport(1, false, true);
            if(tDict != null)
            {
                foreach (var tKeyValuePair in tDict)
                {
                    var tFReport = tKeyValuePair.Key;
                    if (tFReport != null)
                    {
                        var tReceiptList = tKeyValuePair.Value;
                        tFReport.SetContainingReceipts(tReceiptList);
                    }
                }
            }
        }

        /// <summary>
        /// Returns four results in fixed order, by reports, by receipts, by positions and unclosed,
        /// at indexes 0 to 3. Receipts is never null here, so the check always passes.
        /// </summary>
        List<YearTaxesList> GetTaxesByYear()
        {
            var tRst = new List<YearTaxesList>();
            if (Receipts != null)
            {
                var byReports = Receipts.GetTaxesByYear(YearTaxesCalculationMode.ByReports);
                var byReceipts = Receipts.GetTaxesByYear(YearTaxesCalculationMode.ByReceipts);
                var byPositions = Receipts.GetTaxesByYear(YearTaxesCalculationMode.ByPositions);
                var byUnclosed = Receipts.GetTaxesByYear(YearTaxesCalculationMode.Unclosed);

                tRst.Add(byReports);
                tRst.Add(byReceipts);
                tRst.Add(byPositions);
                tRst.Add(byUnclosed);
            }
            return tRst;
        }

        /// <summary>
        /// Walks the date-sorted receipts once. Example: T1, T2, clear A, T3, Z report with
        /// interval 1, T4, clear B gives A the list T1 and T2 and gives B only T4, since the Z
        /// report drops T3. The checks run in this order, so a receipt matching an earlier branch
        /// is never added as taxable.
        /// </summary>
        void CalculateSalesClear()
        {
            ReceiptList tLastTaxedReceiptList = new ReceiptList();
            if (Receipts != null)
            {
                foreach (var tAReceipt in Receipts)
                {
                    if (tAReceipt is SalesClearReceipt)
                    {
                        var tSalesClearReceipt = tAReceipt as SalesClearReceipt;
                        var tAddNote = ("Calculated sales-clear with " + tLastTaxedReceiptList.Count + " taxable receipts");
                        tSalesClearReceipt.AddNote(NoteSender.Transformation, tAddNote);
                        tSalesClearReceipt.ClearedReceipts = tLastTaxedReceiptList;
                        // A new list is started instead of clearing, because the old one now
                        // belongs to the clear receipt and clearing would empty it.
                        tLastTaxedReceiptList = new ReceiptList();
                    }
                    else if (tAReceipt is FinancialReport)
                    {
                        var tFinancialReport = tAReceipt as FinancialReport;
                        // Only Z reports with interval 1 reset the pending list; other reports
                        // leave it unchanged.
                        if (tFinancialReport.ReportMode == Tables.Report.General.ReportMode.Z && tFinancialReport.ReportInterval == 1)
                            tLastTaxedReceiptList = new ReceiptList();
                    }
                    else if (tAReceipt is TaxableReceipt)
                    {
                        tLastTaxedReceiptList.Add(tAReceipt);
                    }
                }
            }  
        }

        /// <summary>
        /// Wraps one file in a list, so the same loading and post-processing apply.
        /// </summary>
        public void SetFiles(FileInfo asFile)
        {
            SetFiles(new System.Collections.Generic.List<FileInfo>() { asFile });
        }
    }
}
