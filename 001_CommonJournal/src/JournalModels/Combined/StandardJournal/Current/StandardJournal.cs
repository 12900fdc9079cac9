/*
 * Holds the receipts of a combined standard journal and links them after loading. The constructor
 * hands the base class a fixed validator, searcher, analysis and six export converters.
 * DoPostProcessing is the one pass that links receipts: it sorts them by date, gives each
 * sales-clear receipt the taxable receipts before it, attaches to each financial report the
 * receipts it covers, and fills empty foreign-currency drawer measures from those receipts'
 * payments. Receipts added after that pass stay unlinked unless the pass runs again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Common_Journal.Converter;
using Common_Journal.Converter.General;
using Common_Journal.General;
using Common_Journal.General.Enumerals;
using Common_Journal.Helper.JournalLoader;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Analysis;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Converter.AudiconAKO;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Converter.DSFinVK;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Converter.IDEA;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Converter.Taxonomie._0._9_Insika;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.FinancialReport;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Service.SalesClear;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Searcher;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Validation;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.General.Interpreter.FileIndex;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Report.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Drawer;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current
{
    [Serializable]
    public class StandardJournal : ACashregisterJournalModel
    {
        /// <summary>
        /// Backing list for Receipts. The getter creates it on first read and again whenever it has
        /// been set to null, so reading Receipts never yields null.
        /// </summary>
        private ReceiptList mReceipts;

        public ReceiptList Receipts
        {
            get
            {
                if (mReceipts == null)
                {
                    mReceipts = new ReceiptList();
                }
                return mReceipts;
            }
            set
            {
                mReceipts = value;
            }
        }

        /// <summary>
        /// Registers this model as FiscalDataModel.StandardJournal with model version "0.1.0". The
        /// validator, searcher, analysis and converter list are fixed here, so a new export format
        /// needs its converter added to this list.
        /// </summary>
        public StandardJournal() :
            base(
            FiscalDataModel.StandardJournal,
            "0.1.0",
            new StandardJournalValidator(),
            new StandardJournalSearcher(),
            new StandardJournalAnalysis(),
            new JournalConverterList()
            {
                new StandardJournalToDSFinVK(),
                new StandardJournalToAudiconAKO(),
                new StandardJournalToIDEA(),
                new StandardJournal2Taxonomie(),
                new Common_Journal.Converter.StandardJournal.Insika.StandardJournalToInsika(),
                new Common_Journal.Converter.StandardJournal.Insika.StandardJournal2InsikaDebugInfo()
            })
        {
        }

        public override List<FileInfo> SerializeCSV(string pDir)
        {
            throw new NotImplementedException();
        }

        protected override JournalIndex CreateIndex()
        {
            return null;
        }

        /// <summary>
        /// Order matters here. Sorting comes first because CalculateSalesClear assigns receipts by
        /// their position in the list. The containing receipts must be set before the
        /// foreign-currency step, which reads them and skips any report that has none.
        /// </summary>
        public void DoPostProcessing()
        {
            base.DoPostProcessing();
            if (Receipts != null)
            {
                Receipts.OrderByDate();
            }

            CalculateSalesClear();
            SetContainingReceiptsOfFinaincialReports();
            ReferenceTableReceipts();
            SetForeignCurrencyHomeCurrencyAmountInFinancialReportsByContainingReceipts();
        }

        /// <summary>
        /// Only measures whose Value is still 0 are filled, so a nonzero value already present is
        /// kept. The sum comes from the report's containing receipts, looked up by the currency's
        /// name. When that gives 0, the name is tried again without spaces, so "US Dollar" also
        /// matches payments named "USDollar". An exception ends work on that one report: measures
        /// already filled there keep their values, and the loop goes on with the next report.
        /// </summary>
        private void SetForeignCurrencyHomeCurrencyAmountInFinancialReportsByContainingReceipts()
        {
            foreach (var aBalance in Receipts.GetFinancialReports())
            {
                try
                {
                    if (aBalance.ContainingReceipts == null)
                    {
                        continue;
                    }

                    if (aBalance.Measures == null)
                    {
                        continue;
                    }
                    var lForeignCurrencyMeasures = aBalance.Measures.GetMeasuresByType(
                        typeof(ForeignCurrencyInDrawerMeasure));
                    foreach (var lForeignCurrencyMeasure in lForeignCurrencyMeasures)
                    {
                        if (lForeignCurrencyMeasure.Value != 0.0M)
                        {
                            continue;
                        }

                        if (lForeignCurrencyMeasure is ForeignCurrencyInDrawerMeasure lAsFcMeasure)
                        {
                            string lForeignCurrencyName = lAsFcMeasure.ForeignCurrency.Name;
                            decimal lForeignCurrencyPaymentSum = aBalance.ContainingReceipts.GetPaymentSumByIndividualPaymentName(lForeignCurrencyName);
                            if (lForeignCurrencyPaymentSum == 0.0M)
                            {
                                lForeignCurrencyPaymentSum = aBalance.ContainingReceipts.GetPaymentSumByIndividualPaymentName(lForeignCurrencyName.Replace(" ", ""));
                            }
                            // Assigned even when both lookups gave 0, which leaves the measure at
                            // 0.
                            lForeignCurrencyMeasure.Value = lForeignCurrencyPaymentSum;
                        }
                    }
                }
                catch (Exception)
                {
                    //nothing to do here
                }
            }
        }

        public override void SetFiles(List<FileInfo> pFiles, bool pFilterFiles = true)
        {
            if (!pFilterFiles)
            {
                throw new NotImplementedException();
            }
            FileInfo = new JournalFiles(pFiles);

            Interpret();
        }

        public override void SetFiles(FileInfo pFile, bool pFilterFiles = true)
        {
            throw new NotImplementedException();
        }

        public override void Interpret(InterpretationParameter pDateFilter = null)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Ends with a newline, e.g. "Journal (42 receipts)\n".
        /// </summary>
        public override string ToString()
        {
            return "Journal (" + Receipts.Count + " receipts)\n";
        }

        public override AJournalDataModel Upgrade()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Answers from the receipts already held, through ReceiptList.ContainsTimeRange.
        /// </summary>
        public override bool TimeRangeInterpreted(TimeRange pTimeRange)
        {
            if (Receipts == null)
            {
                return false;
            }
            return Receipts.ContainsTimeRange(pTimeRange);
        }

        public override DirectoryInfo GetBasePath()
        {
            throw new NotImplementedException();
        }


        /// <summary>
        /// Appends without sorting or linking; DoPostProcessing does both later.
        /// </summary>
        public void Add(AReceipt pReceipt)
        {
            if (Receipts == null)
            {
                Receipts = new ReceiptList();
            }
            Receipts.Add(pReceipt);
        }

        /// <summary>
        /// A null list is ignored. Each element, null included, goes through Add(AReceipt).
        /// </summary>
        public void Add(List<AReceipt> pReceipt)
        {
            if (pReceipt != null)
            {
                foreach (var r in pReceipt)
                {
                    Add(r);
                }
            }
        }

        private void ReferenceTableReceipts()
        {
            if (Receipts != null)
            {
                Receipts.ReferenceTableReceipts();
            }
        }

        /// <summary>
        /// Groups the receipts by financial report and hands each report its group. Groups whose
        /// report key is null are dropped.
        /// </summary>
        private void SetContainingReceiptsOfFinaincialReports()
        {
            if (Receipts == null)
            {
                return;
            }

            var lBalancing = Receipts.GroupByFinancialReport(1, false, true);
            if (lBalancing != null)
            {
                foreach (var entry in lBalancing)
                {
                    var lBalance = entry.Key;
                    if (lBalance != null)
                    {
                        ReceiptList lBalanceableReceipts = entry.Value;
                        lBalance.SetContainingReceipts(lBalanceableReceipts);
                    }
                }
            }
        }

        /// <summary>
        /// Walks the date-sorted receipts once, collecting taxable receipts. A sales-clear receipt
        /// takes the collected list as its ClearedReceipts, plus a note with the count, and then
        /// collection restarts. A Z report with interval 1 discards what was collected, so those
        /// receipts reach no sales-clear. Example: T1, T2, Z(1), T3, T4, SC gives SC the list [T3,
        /// T4] and the note "Calculated sales-clear with 2 taxable receipts". Other financial
        /// reports and other receipt kinds are passed over.
        /// </summary>
        private void CalculateSalesClear()
        {

            ReceiptList lNotClearedReceipts = new ReceiptList();
            if (Receipts != null)
            {
                foreach (var thisReceipt in Receipts)
                {
                    if (thisReceipt is SalesClearReceipt salesClear)
                    {
                        string lNote =
                            "Calculated sales-clear with " + lNotClearedReceipts.Count + " taxable receipts";
                        salesClear.AddNote(NoteSender.Transformation, lNote);
                        salesClear.ClearedReceipts = lNotClearedReceipts;
                        // A fresh list, so the list just handed over is not filled further by
                        // later receipts.
                        lNotClearedReceipts = new ReceiptList();
                        continue;
                    }

                    if (thisReceipt is FinancialReport lAsFinancialReport)
                    {
                        if (lAsFinancialReport.ReportMode == ReportMode.Z && lAsFinancialReport.ReportInterval == 1)
                        {
                            lNotClearedReceipts = new ReceiptList();
                        }
                        continue;
                    }

                    if (thisReceipt is TaxableReceipt lNotClearedReceipt)
                    {
                        lNotClearedReceipts.Add(thisReceipt);
                        continue;
                    }
                }
            }
        }

        /// <summary>
        /// Wraps the single file in a list and calls the list overload with its default filter flag
        /// of true.
        /// </summary>
        public void SetFiles(FileInfo pAsFile)
        {
            SetFiles(new List<FileInfo>() { pAsFile });
        }
    }
}
