/*
 * Represents a whole taxonomy journal as a list of cash point closings, and passes its validator
 * and searcher to the base journal model at construction. SerializeJson exports each non-null
 * closing to its own indented JSON file in a directory. CreateFileName builds that file's name
 * from the closing's creation date, register serial number and closing number, and changes the
 * name until it no longer matches an existing file. GetAllTransactions flattens the transactions
 * of all closings for callers that work across closings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Common_Journal.General.Enumerals;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction;
using Common_Journal.JournalModels.General.DataModel;
using Newtonsoft.Json;

namespace Common_Journal.JournalModels.Combined.Taxonomie.Current
{
    [Serializable]
    public class TaxonomieJournalDataModel : ACashregisterJournalModel
    {

        #region IDeJournalModel

        public string Title { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Derived on each read from SchemaFile, so SchemaFile must be set before this is read or a
        /// NullReferenceException follows.
        /// </summary>
        public string Schema => SchemaFile.Name;

        /// <summary>
        ///     To allow upgrading the complete Thing
        /// </summary>
        [XmlIgnore]
        [IgnoreDataMember]
        public FileInfo SchemaFile { set; get; }

        #endregion

        /// <summary>
        ///     all CashpointClosingen in the Whole Journal, no matter witch CashEnrolmentsystem sent them
        /// </summary>
        public List<CashPointClosing> CashPointClosings { get; set; }

        /// <summary>
        /// The base constructor runs before this body, so the base model kind, validator and
        /// searcher are already in place when Title and Description are filled in.
        /// </summary>
        public TaxonomieJournalDataModel() : base(FiscalDataModel.Taxonomie, "1.0.0",
            new Common_Journal.JournalModels.Combined.Taxonomie.Current.Validator.Validator(),
            new Common_Journal.JournalModels.Combined.Taxonomie.Current.Searcher.Searcher(), null, null)
        {
            Title = GetDataModelName();
            Description = JournalDataModelMetadata.Description;
        }

        /// <summary>
        /// Returns the files actually written, one per non-null closing in list order; null
        /// closings are skipped, and a null CashPointClosings list gives an empty result with
        /// nothing written.
        /// </summary>
        protected override System.Collections.Generic.List<FileInfo> SerializeJson(string pDir)
        {
            var tResult = new System.Collections.Generic.List<FileInfo>();

            // Reference loops are skipped, and null and default-valued properties are left out, so
            // fields holding 0, false or null do not appear in the exported files.
            var tSettings = new JsonSerializerSettings()
            {
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                NullValueHandling = NullValueHandling.Ignore,
                DefaultValueHandling = DefaultValueHandling.Ignore
            };
            if (CashPointClosings != null)
            {
                foreach (var fClosing in CashPointClosings)
                {
                    if (fClosing != null)
                    {
                        // Each closing is wrapped so that the JSON root carries it under
                        // cash_point_closing, the same shape the schema test builds before
                        // validating.
                        var tJsonString = JsonConvert.SerializeObject(new Helper.CashpointClosingWrapper() {cash_point_closing = fClosing}, Formatting.Indented,  tSettings);
                        // The name is chosen before writing, so a file name that already exists in
                        // pDir is not reused.
                        var tFileName = CreateFileName(fClosing, pDir);
                        if (tFileName != null)
                        {
                            File.WriteAllText(tFileName.FullName, tJsonString);
                            var tFileInfo = new FileInfo(tFileName.FullName);
                            tResult.Add(tFileInfo);
                        }
                    }
                }
            }

            return tResult;
        }

        /// <summary>
        /// Builds pDir\TAX&lt;year&gt;_&lt;month&gt;_&lt;day&gt;_&lt;serial&gt;_&lt;number&gt;.json
        /// from the closing head, with month and day not zero-padded, so month 3 and day 5 appear
        /// as _3_5. Head, company, location and cash register are dereferenced without checks, so
        /// all must be set.
        /// </summary>
        private static FileInfo CreateFileName(CashPointClosing pClosing, string pDir)
        {
            var tName = "TAX";
            var tDT = pClosing.head.CreationDateAsDateTime;

            var tR = tDT.Year + "_" + tDT.Month + "_" + tDT.Day;
            tName += tR.Replace(":", "-").Replace(".", "-");
            tName += "_" + pClosing.head.company.location.cash_register.serial_number;
            tName += "_" + pClosing.number;

            var tResult = new FileInfo(pDir + @"\" + tName + ".json");

            // Suffixes accumulate rather than replace: if X.json and X_2.json both exist, the next
            // candidate is X_2_3.json, not X_3.json.
            var tCount = 2;
            while (tResult.Exists)
            {
                tName += "_" + tCount;
                tResult = new FileInfo(pDir + @"\" + tName + ".json");
                tCount++;
            }

            return tResult;
        }

        #region CreateMetaData

        private DateTime GetStartDate()
        {
            if (CashPointClosings == null || CashPointClosings.Count < 1)
            {
                return DateTime.MinValue;
            }

            var tStart = CashPointClosings.FirstOrDefault();
            if (tStart == null || tStart.head == null)
            {
                return DateTime.MinValue;
            }

            return tStart.head.CreationDateAsDateTime;
        }

        private DateTime GetEndDate()
        {
            if (CashPointClosings == null || CashPointClosings.Count < 1)
            {
                return DateTime.MinValue;
            }

            var tEnd = CashPointClosings.Last();
            if (tEnd == null || tEnd.head == null)
            {
                return DateTime.MinValue;
            }

            return tEnd.head.CreationDateAsDateTime;
        }

        private long GetStartReceiptID()
        {
            long tResult = 0;
            var tList = GetAllTransactionNumbers();
            if (tList != null && tList.Count > 0)
            {
                tResult = tList.Min();
            }

            return tResult;
        }

        /// <summary>
        ///     !?! Im Gegensatz zu SEC gibt es hier nur Transactions i.S.v. Receipts
        /// </summary>
        private System.Collections.Generic.List<long> GetAllTransactionNumbers()
        {
            var tResult = new System.Collections.Generic.List<long>();
            
            if (CashPointClosings != null)
            {
                foreach (var fClosing in CashPointClosings)
                {
                    if (fClosing?.transactions != null)
                    {
                        foreach (var fTrans in fClosing.transactions)
                        {
                            if (fTrans?.head != null)
                            {
                                tResult.Add(fTrans.head.number);
                            }
                        }
                    }
                }
            }

            return tResult;
        }

        private long GetEndReceiptID()
        {
            long tResult = 0;
            var tList = GetAllTransactionNumbers();
            if (tList != null && tList.Count > 0)
            {
                tResult = tList.Max();
            }

            return tResult;
        }

        /// <summary>
        ///     the total number of Receipts
        /// </summary>
        private int GetReceiptNumberCount()
        {
            var tResult = 0;
            if (CashPointClosings != null)
            {
                foreach (var tC in CashPointClosings)
                {
                    if (tC?.transactions != null)
                    {
                        tResult += tC.transactions.Count;
                    }
                }
            }

            return tResult;
        }

        #endregion

        /// <summary>
        /// Collects the transactions of every non-null closing in list order into a new list. Null
        /// entries inside a closing's transactions are copied as they are, and an absent
        /// CashPointClosings list gives an empty list.
        /// </summary>
        public List<Transaction.Transaction> GetAllTransactions()
        {
            List<Transaction.Transaction> tResult = new List<Transaction.Transaction>();

            if (CashPointClosings != null)
            {
                foreach (var tClosing in CashPointClosings)
                {
                    if (tClosing != null && tClosing.transactions != null)
                    {
                        foreach (var tTrans in tClosing.transactions)
                        {
                            tResult.Add(tTrans);
                        }
                    }
                }
            }

            return tResult;
        }
    }
}
