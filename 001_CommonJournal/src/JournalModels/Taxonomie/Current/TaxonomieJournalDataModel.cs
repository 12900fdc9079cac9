/*
 * Holds a journal of cash point closings for the Taxonomie fiscal data model, writes it out as
 * JSON or CSV files, and derives VAT totals for its metadata. SerializeCSV first calls
 * SerializeJson to put one indented JSON file per closing into the target directory, then hands
 * those files to the Taxonomie2CSV converter and returns what the converter produced. SetMetadata
 * builds three tax lists from the same closings: one from each closing's cash statement, one from
 * transaction totals and one from transaction lines. The date and receipt range helpers read the
 * first and last closings, so they give the earliest and latest values only when the list is kept
 * in creation order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Common_Journal.General.ExtensionMethods;
using Common_Journal.General.Helpers;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.General.JournalMetadata;
using Common_Journal.JournalModels.Taxonomie.Current.General.PaymentType;
using Common_Journal.JournalModels.Taxonomie.Current.Head.CashpointClosing;
using Common_Journal.JournalModels.Taxonomie.Current.Helper;
using Newtonsoft.Json;
using Taxonomie2CSVWrapper_BL;

namespace Common_Journal.JournalModels.Taxonomie.Current
{
    [Serializable]
    public class TaxonomieJournalDataModel : AJournalDataModel
    {
        #region properties

        /// <summary>
        /// Title is filled from GetDataModelName in the constructor and Description from the base
        /// metadata; after that both are plain settable strings.
        /// </summary>
        public string Title { get; set; }
        public string Description { get; set; }

        /// <summary>
        /// Returns only the name of SchemaFile, so the schema travels as a file name while the
        /// FileInfo itself is kept out of XML and data-contract output; SchemaFile must be set
        /// before this is read.
        /// </summary>
        public string Schema
        {
            get { return SchemaFile.Name; }
        }

        [System.Xml.Serialization.XmlIgnore]
        [System.Runtime.Serialization.IgnoreDataMember]
        public FileInfo SchemaFile { get; set; }


        /// <summary>
        /// The closings this journal holds, in insertion order; the serializer, the tax builders
        /// and the range helpers below all walk this list, and each of them treats a null list as
        /// empty.
        /// </summary>
        public List<CashPointClosing> CashPointClosings { get; set; }





        #endregion

        #region Constructors

        /// <summary>
        /// Registers the model with the base class as Taxonomie version 1.0.0, together with its
        /// own validator and searcher; the body runs after the base constructor, so
        /// JournalDataModelMetadata is read only once the base has run.
        /// </summary>
        public TaxonomieJournalDataModel(Common_Journal.JournalModels.General.RegisterInfo pInfo)
            : base(Common_Journal.General.Enumerals.FiscalDataModel.Taxonomie, "1.0.0", pInfo, new Validator.Validator(), new Searcher.Searcher(), null)
        {
            this.Title = this.GetDataModelName();
            this.Description = this.JournalDataModelMetadata.Description;
        }

        #endregion

        #region Serialization/Deserialization

        /// <summary>
        /// Produces CSV output by way of JSON: the JSON files must exist on disk before conversion,
        /// which is why SerializeJson runs first and the same directory is given to the converter
        /// as its target.
        /// </summary>
        protected override List<FileInfo> SerializeCSV(string pDir)
        {
            // A null or empty directory is rejected before any file is written.
            if (String.IsNullOrEmpty(pDir))
            {
                throw new ArgumentNullException(pDir);
            }
            List<FileInfo> jsons = this.SerializeJson(pDir);
            Taxonomie2CSVWrapper_BL.Tax2CSVParameter t2cParameter = new Taxonomie2CSVWrapper_BL.Tax2CSVParameter()
                                          {
                                              Files2Convert = jsons,
                                              TargetDirectory = new DirectoryInfo(pDir)
                                          };
            var result = Taxonomie2CSVWrapper_BL.Taxonomie2CSVConverter.Convert(t2cParameter);
            
            // The converter's result may be null, in which case null is returned; otherwise the
            // converter's own ResultFiles are returned, not the intermediate JSON files.
            return result==null?null:result.ResultFiles;
        }

        /// <summary>
        /// Writes one indented JSON file per non-null closing into pDir and returns the files in
        /// the order they were written; a null closing list yields an empty list, not null.
        /// </summary>
        protected override List<FileInfo> SerializeJson(string pDir)
        {
            var createdFiles = new List<FileInfo>();
            JsonSerializerSettings s = new JsonSerializerSettings();
            // Reference loops are skipped rather than raising an error, and null members and
            // members at their default value are left out, so a false training or storno flag or a
            // zero price_per_unit does not appear in the file.
            s.ReferenceLoopHandling = ReferenceLoopHandling.Ignore;
            s.NullValueHandling = NullValueHandling.Ignore;
            s.DefaultValueHandling = DefaultValueHandling.Ignore;

            if (CashPointClosings != null)
                foreach (var cashPointClosing in CashPointClosings)
                {
                    if (cashPointClosing != null)
                    {
                        // Each closing is wrapped so that the JSON root holds a single
                        // cash_point_closing member.
                        var wrapper = new CashpointClosingWrapper() { cash_point_closing = cashPointClosing };
                        string output = JsonConvert.SerializeObject(wrapper, Formatting.Indented, s);

                        // The name depends on the closing's creation date, its register serial
                        // number and its number, and is made unique against the files already in
                        // pDir.
                        var created = CreateFileName(cashPointClosing, pDir);
                        if (created != null)
                        {
                            // WriteAllText would overwrite an existing file, but CreateFileName
                            // has already checked the path, so closings written earlier in this
                            // run are not replaced.
                            File.WriteAllText(created.FullName, output);

                            var f = new FileInfo(created.FullName);
                            createdFiles.Add(f);
                        }
                    }
                }
            return createdFiles;
        }

        /// <summary>
        /// Builds the path from TAX, the creation date, the register serial number and the closing
        /// number joined by underscores, placed in pDir after a backslash, then appends counters
        /// until no existing file has that path.
        /// </summary>
        private static FileInfo CreateFileName(CashPointClosing pClosing, string pDir)
        {
            string name = "TAX";

            var date = pClosing.head.CreationDateAsDateTime;
            // Year, month and day are not zero-padded, so month 5 and day 7 end in _5_7 rather
            // than _05_07.
            var dateStr = date.Year + "_" + date.Month + "_" + date.Day;
            
            name += dateStr.Replace(":","-").Replace(".","-"); 
            name += "_" + pClosing.head.company.location.cash_register.serial_number;
            name += "_" + pClosing.number;

            var f = new FileInfo(pDir + "\\" + name + ".json");

            // Suffixes pile up rather than replace each other: if name.json exists the next try is
            // name_2.json, then name_2_3.json, and so on.
            int i = 2;
            while (f.Exists)
            {
                name += "_" + i;
                f = new FileInfo(pDir + "\\" + name + ".json");
                i++;
            }
            
            return f;
        }

        #endregion

        #region MetaData

        /// <summary>
        /// Replaces JournalMetadata with a new object whose TaxesByYear holds the three tax lists;
        /// any other metadata set earlier is not carried over.
        /// </summary>
        public override void SetMetadata()
        {
            var metadata = new JournalMetadata();
           
            metadata.TaxesByYear = this.CreateTaxesByYear();
            
            this.JournalMetadata = metadata;
        }

        private List<YearTaxesList> CreateTaxesByYear()
        {
            // The order of the lists is fixed: by reports, then by receipts, then by positions.
            var taxesL = new List<YearTaxesList>
                             {
                                 this.CreateTaxesByYearByReports(),
                                 this.CreateTaxesByYearByTransactions(),
                                 this.CreateTaxesByYearByTransactionLines()
                             };
            return taxesL;
        }

        /// <summary>
        /// Sums VAT per year, month and rate from the line-level business case amounts of every
        /// transaction that is neither training nor storno; year and month come from the closing's
        /// creation date, not from the transaction's timestamps.
        /// </summary>
        private YearTaxesList CreateTaxesByYearByTransactionLines()
        {
            var tbyReceipt = new YearTaxesList(YearTaxesCalculationMode.ByPositions);

            if (CashPointClosings != null)
            {
                foreach (var cashPointClosing in CashPointClosings)
                {
                    int year = cashPointClosing.head.CreationDateAsDateTime.Year;
                    int month = cashPointClosing.head.CreationDateAsDateTime.Month;
                    var vatDefinitions = cashPointClosing.head.company.location.cash_register.vat_definitions;
                    foreach (var transaction in cashPointClosing.transactions)
                    {
                        // Transactions without data or lines are skipped, as are training and
                        // storno transactions; single storno lines inside a transaction that is
                        // counted still add to the totals.
                        if (transaction != null && transaction.data != null && transaction.data.lines != null &&
                            !transaction.head.training && !transaction.head.storno)
                        {
                            var agg = transaction.data.lines.GetAggregatedTaxes();
                            if (agg != null)
                            {
                                foreach (var amountsPerVatId in agg)
                                {
                                    var amountsPerVatId1 = amountsPerVatId;
                                    if (amountsPerVatId1 != null)
                                    {
                                        
                                        // Rates are resolved by VAT id from the closing's own
                                        // register definitions, so each closing is looked up
                                        // against its own table.
                                        decimal rate = vatDefinitions.GetRateByID(amountsPerVatId1.id);
                                        tbyReceipt.Add(year, month, rate, amountsPerVatId1.incl_vat,
                                                       amountsPerVatId1.excl_vat, amountsPerVatId1.vat);
                                    }   
                                }
                            }
                        }

                    }
                }
            }
            return tbyReceipt;
        }

        
        /// <summary>
        /// Sums VAT per year, month and rate from the transaction-level amounts_per_vat_id, passing
        /// true so that training and storno receipts are left out.
        /// </summary>
        private YearTaxesList CreateTaxesByYearByTransactions()
        {
            var tbyReceipt = new YearTaxesList(YearTaxesCalculationMode.ByReceipts);

            if (CashPointClosings != null)
            {
                foreach (var cashPointClosing in CashPointClosings)
                {
                    int year = cashPointClosing.head.CreationDateAsDateTime.Year;
                    int month = cashPointClosing.head.CreationDateAsDateTime.Month;
                    var vatDefinitions = cashPointClosing.head.company.location.cash_register.vat_definitions;
                    var agg = cashPointClosing.transactions.GetAggregatedTaxes(true);
                    if (agg != null)
                    {
                        foreach (var amountsPerVatId in agg)
                        {
                            if (amountsPerVatId != null)
                            {
                                decimal rate = vatDefinitions.GetRateByID(amountsPerVatId.id);
                                tbyReceipt.Add(year, month, rate, amountsPerVatId.incl_vat, amountsPerVatId.excl_vat, amountsPerVatId.vat);
                            }
                        }
                    }
                }
            }
            return tbyReceipt;
        }

        /// <summary>
        /// Sums VAT per year, month and rate from each closing's cash statement business cases, the
        /// totals the closing reports itself, instead of recomputing them from transactions.
        /// </summary>
        private YearTaxesList CreateTaxesByYearByReports()
        {
            var tbyReport = new YearTaxesList(YearTaxesCalculationMode.ByReports);

            if (CashPointClosings != null)
            {
                foreach (var cashPointClosing in CashPointClosings)
                {
                    int year = cashPointClosing.head.CreationDateAsDateTime.Year;
                    int month = cashPointClosing.head.CreationDateAsDateTime.Month;
                    var vatDefinitions = cashPointClosing.head.company.location.cash_register.vat_definitions;
                    var agg = cashPointClosing.cash_statement.business_cases.GetAggregatedTaxValues();
                    if (agg != null)
                    {
                        foreach (var vatAmount in agg)
                        {
                            if (vatAmount != null)
                            {
                                decimal rate = vatDefinitions.GetRateByID(vatAmount.id);
                                tbyReport.Add(year, month, rate, vatAmount.incl_vat, vatAmount.excl_vat, vatAmount.vat);
                            }
                        }
                    }
                }
            }
            return tbyReport;
        }
        #endregion




        /// <summary>
        /// Returns the creation date of the first closing in the list, or DateTime.MinValue when
        /// there is none or it has no head.
        /// </summary>
        private DateTime GetStartDate()
        {
            if (CashPointClosings == null || CashPointClosings.Count < 1)
            {
                return DateTime.MinValue;
            }

            var c = CashPointClosings.FirstOrDefault();
            if (c == null || c.head == null)
            {
                return DateTime.MinValue;
            }
            return c.head.CreationDateAsDateTime;
        }

        /// <summary>
        /// Works like GetStartDate, but reads the last closing in the list.
        /// </summary>
        private DateTime GetEndDate()
        {
            if (CashPointClosings == null || CashPointClosings.Count < 1)
            {
                return DateTime.MinValue;
            }

            var c = CashPointClosings.Last();
            if (c == null || c.head == null)
            {
                return DateTime.MinValue;
            }
            return c.head.CreationDateAsDateTime;
        }

        /// <summary>
        /// Smallest transaction number across all closings, or 0 when there are none; for the
        /// numbers 5, 3 and 9 it returns 3.
        /// </summary>
        private long GetStartReceiptID()
        {
            long i = 0;
            var nos = this.GetAllTransactionNumbers();
            if (nos != null && nos.Count > 0)
            {
                i = nos.Min();
            }
            return i;
        }

        /// <summary>
        /// Collects the head number of every transaction that has a head, in list order, passing
        /// over null closings, null transaction lists and null transactions.
        /// </summary>
        private List<long> GetAllTransactionNumbers()
        {
            var l = new List<long>();

            if (CashPointClosings != null)
            {
                foreach (var cashpointColsing in this.CashPointClosings)
                {
                    if (cashpointColsing != null && cashpointColsing.transactions != null)
                    {
                        foreach (var transaction in cashpointColsing.transactions)
                        {
                            if (transaction != null && transaction.head != null)
                            {
                                l.Add(transaction.head.number);
                            }
                        }
                    }
                }
            }
            return l;
        }

        /// <summary>
        /// Largest transaction number, or 0 when there are none; for 5, 3 and 9 it returns 9.
        /// </summary>
        private long GetEndReceiptID()
        {
            long i = 0;
            var nos = this.GetAllTransactionNumbers();
            if (nos != null && nos.Count > 0)
            {
                i = nos.Max();
            }
            return i;
        }

        /// <summary>
        /// Counts list entries, not numbers: null transactions and transactions without a head are
        /// counted as well, so the result can exceed the count from GetAllTransactionNumbers.
        /// </summary>
        private int GetReceiptNumberCount()
        {
            int i = 0;
            if (CashPointClosings != null)
            {
                foreach (var cashpointColsing in CashPointClosings)
                {
                    if (cashpointColsing != null && cashpointColsing.transactions != null)
                    {
                        i += cashpointColsing.transactions.Count;
                    }
                }
            }
            return i;
        }

        /// <summary>
        /// Flattens the transaction lists of all closings into one new list, closing by closing in
        /// order; entries are copied without a null check, so a null transaction stays in the
        /// result.
        /// </summary>
        public List<Transaction.Transaction> GetAllTransactions()
        {
            var l = new List<Transaction.Transaction>();

            if (CashPointClosings != null)
            {
                foreach (CashPointClosing cashPointClosing in CashPointClosings)
                {
                    if (cashPointClosing != null && cashPointClosing.transactions != null)
                    {
                        foreach (var transaction in cashPointClosing.transactions)
                        {
                            l.Add(transaction);
                        }
                    }
                }
            }
            return l;
        }
    }
}
