/*
 * Keeps the cash point closings of a taxonomy journal and writes them out. SerializeJson writes
 * each non-null closing to its own indented JSON file, wrapped under a cash_point_closing key.
 * CreateFileName derives each file's name from the closing's creation time and number and from the
 * model version. SerializeCSV first runs SerializeJson into the target directory, then hands the
 * created files to a converter that writes CSV tables into that same directory. GetAllTransactions
 * flattens the transactions of all closings into one list for the validation tests.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Common_Journal.JournalModels.General;
using System;
using Common_Journal.General;
using Common_Journal.General.Enumerals;
using Common_Journal.General.ISO;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Head;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Schema;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Searcher;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Transaction;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Transaction.TransactionData.Line;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Transaction.TransactionData.Line.AmountInfo;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Validator;
using Common_Journal.JournalModels.General.Analysis.AnalysisResult;
using Common_Journal.JournalModels.General.AttributeInformation.Enumerals;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.General.Interpreter.FileIndex;
using Common_Journal.Mathematic;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Taxes;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Schema;

namespace Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN
{
    [Serializable]
    public class TaxonomieJournalDataModel : ACashregisterJournalModel
    {
        public string Title { get; set; }
        public string Description { get; set; }

        /// <summary>
        /// Reads the name of SchemaFile, so SchemaFile must be assigned before this property is
        /// read, including by any serializer that writes it.
        /// </summary>
        public string Schema
        {
            get { return SchemaFile.Name; }
        }

        /// <summary>
        /// Left out of XML and data-contract output; only the file name appears there, through
        /// Schema.
        /// </summary>
        [XmlIgnore]
        [IgnoreDataMember]
        public FileInfo SchemaFile { get; set; }

        /// <summary>
        /// May be null; every loop in this class treats null as empty and skips null entries.
        /// </summary>
        public List<CashPointClosing> CashPointClosings { get; set; }

        /// <summary>
        /// Builds a path in pDir that does not exist yet:
        /// "&lt;date&gt;_CPC_&lt;number&gt;_&lt;model&gt;_&lt;version&gt;[_&lt;postfix&gt;].json".
        /// Date parts have no zero padding, so month 3, day 5, hour 9, minute 7 give
        /// "&lt;year&gt;_3_5-9-7". pClosing.head must be set, since its creation date is read
        /// first.
        /// </summary>
        private FileInfo CreateFileName(CashPointClosing pClosing, string pDir)
        {
            string FileName = "";

            DateTime dtCreationDate = pClosing.head.CreationDateAsDateTime;
            string date = dtCreationDate.Year.ToString() + "_" + dtCreationDate.Month.ToString() + "_" + dtCreationDate.Day.ToString() + "-" +
                          dtCreationDate.Hour.ToString() + "-" + dtCreationDate.Minute.ToString();
            FileName += date.Replace(":", "-").Replace(".", "-");
            FileName += "_CPC_" + pClosing.number.ToString();
            FileName += "_" + GetDataModelName() + "_" + GetVersionAsString();

            // The postfix and its separator are added only when VersionPostFix holds text.
            if (!string.IsNullOrEmpty(JournalDataModelMetadata.VersionPostFix))
            {
                FileName += "_" + JournalDataModelMetadata.VersionPostFix;
            }

            FileInfo FileInfo = new FileInfo(pDir + "\\" + FileName + ".json");
            int count = 2;
            // Suffixes pile up rather than replace each other: if "x.json" and "x_2.json" both
            // exist, the next try is "x_2_3.json", not "x_3.json".
            while (FileInfo.Exists)
            {
                FileName += "_" + count;
                FileInfo = new FileInfo(pDir + "\\" + FileName + ".json");
                count += 1;
            }
            return FileInfo;
        }

        protected override List<FileInfo> SerializeJson(string pDir)
        {
            List<FileInfo> createdFiles = new List<FileInfo>();

            // These settings match the schema test's, so the files match the JSON that test
            // checks. Objects reached again through a reference loop are skipped instead of
            // throwing, null properties are omitted and default values are kept.
            var serializerSettings = new JsonSerializerSettings
            {
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                NullValueHandling = NullValueHandling.Ignore,
                DefaultValueHandling =  DefaultValueHandling.Include
            };

            if (CashPointClosings != null)
            {
                //Write cashpointclosings as Json
                foreach (var CPC in CashPointClosings)
                {
                    if (CPC != null)
                    {
                        // The wrapper puts the closing under a cash_point_closing root property,
                        // so each file holds one top-level object.
                        var wrappedCPC = new Helper.CashpointClosingWrapper
                        {
                            cash_point_closing = CPC
                        };
                        var data = JsonConvert.SerializeObject(wrappedCPC, Newtonsoft.Json.Formatting.Indented, serializerSettings);
                        // The name is chosen just before writing, so files written earlier in this
                        // loop already count as existing. Two closings with the same timestamp and
                        // number therefore get different names.
                        var fileName = CreateFileName(CPC, pDir);
                        if (fileName != null)
                        {
                            File.WriteAllText(fileName.FullName, data);
                            var createdFile = new FileInfo(fileName.FullName);
                            createdFiles.Add(createdFile);
                        }
                    }
                }
            }

            // Empty, not null, when there are no closings.
            return createdFiles;
        }

        /// <summary>
        /// CSV comes from the JSON files: they are written into pDir, and the taxonomie_to_csv script turns
        /// them into CSV tables there (the folder is refilled with the tables).
        /// </summary>
        public override List<FileInfo> SerializeCSV(string pDir)
        {
            if (String.IsNullOrEmpty(pDir))
            {
                // A null and an empty directory both end here as ArgumentNullException.
                throw new ArgumentNullException(nameof(pDir));
            }
            // SerializeJson runs while the parameter object is built, so the JSON files exist in
            // pDir before Convert reads them.
            var result = Taxonomie2CSVWrapper_BL.Taxonomie2CSVConverter.Convert(new Taxonomie2CSVWrapper_BL.Tax2CSVParameter
            {
                Files2Convert = SerializeJson(pDir),
                TargetDirectory = new DirectoryInfo(pDir)
            });
            return result?.ResultFiles;
        }

        /// <summary>
        /// Collects head numbers in closing order, then in transaction order. Duplicates are kept,
        /// and transactions without a head are left out.
        /// </summary>
        private List<long> GetAllTransactionNumbers()
        {
            List<long> transactionNumbers = new List<long>();

            if (CashPointClosings != null)
            {
                foreach (var cashpointClosing in CashPointClosings)
                {
                    if (cashpointClosing != null && cashpointClosing.transactions != null)
                    {
                        foreach (var transaction in cashpointClosing.transactions)
                        {
                            if (transaction != null && transaction.head != null)
                                transactionNumbers.Add(transaction.head.number);
                        }
                    }
                }
            }

            return transactionNumbers;
        }

        /// <summary>
        /// Unlike GetAllTransactionNumbers, null transactions go into the list as they are, so
        /// callers must check each entry. The list is empty, never null, when there are no
        /// closings.
        /// </summary>
        public List<Transaction.Transaction> GetAllTransactions()
        {
            List<Transaction.Transaction> transactions = new List<Transaction.Transaction>();

            if (CashPointClosings != null)
            {
                foreach (var cashpointClosing in CashPointClosings)
                {
                    if (cashpointClosing != null && cashpointClosing.transactions != null)
                    {
                        foreach (var transaction in cashpointClosing.transactions)
                        {
                            transactions.Add(transaction);
                        }
                    }
                }
            }

            return transactions;
        }

        public TaxonomieJournalDataModel() : base(FiscalDataModel.Taxonomie, "0.9.0", new Validator.Validator(), new Searcher.Searcher(), null , null)
        {
            // Runs after the base constructor has received the model kind, the version string, the
            // validator and the searcher.
            Title = GetDataModelName();
        }
    }
}
