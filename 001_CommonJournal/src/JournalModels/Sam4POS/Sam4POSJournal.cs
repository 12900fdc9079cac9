using System;
using System.Collections.Generic;
using System.IO;
using Common_Journal.General;
using Common_Journal.General.Enumerals;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.General.Searcher;
using Common_Journal.JournalModels.General.Validation;
using Common_Journal.JournalModels.Sam4POS.Entries;
using Common_Journal.JournalModels.Sam4POS.Searcher;
using Common_Journal.JournalModels.Sam4POS.Validator;
using Newtonsoft.Json.Linq;

namespace Common_Journal.JournalModels.Sam4POS
{
    public class Sam4POSJournal : AJournalDataModel
    {
        private Sam4POSJournalEntries mEntries;

        /// <summary>
        /// Wires this model to the Sam4POS validator and searcher.
        /// </summary>
        public Sam4POSJournal(Common_Journal.JournalModels.General.Interpreter.JournalMetadata.Producer.RegisterInfo pRegisterInfo)
            : base(FiscalDataModel.Sam4POSJournal, "0.0.1", new Sam4POSValidator(), new Searcher.Searcher(), null, new Common_Journal.Converter.JournalConverterList { new Common_Journal.Converter.Sam4POS.Sam4POSConverter() })
        {
        }

        /// <summary>
        /// Time range and receipt numbers of the entries read.
        /// </summary>
        public General.Interpreter.JournalMetadata.JournalMetadata JournalMetadata { get; } =
            new General.Interpreter.JournalMetadata.JournalMetadata { TimeRange = new TimeRange(), NumberRanges = new NumberRanges { new NumberRange() } };

        public Sam4POSJournalEntries Entries
        {
            get
            {
                // Created lazily so that Entries is never null to callers.
                if (mEntries == null)
                    mEntries = new Sam4POSJournalEntries();
                return mEntries;
            }
            set { mEntries = value; }
        }

        /// <summary>
        /// Only files recognised as Sam4POS journals are recorded in FileInfo; a file that fails to
        /// read stays recorded but adds no entries, and the error is logged. A record that fails to
        /// parse is logged and skipped by Interprete.
        /// </summary>
        public override void SetFiles(List<FileInfo> pFiles, bool pFilterFiles = true)
        {
            foreach(var file in pFiles)
                if (General.JournalFileDeterminationHelper.IsSam4POSJournal(file))
                {
                    FileInfo.Add(file);
                    try
                    {
                        var plain = DeserializeToJArray(file);
                        var se=Interprete(plain);
                        AddEntries(se);
                    }
                    catch (Exception e)
                    {
                        Log.Error(e);
                    }
                }
        }

        /// <summary>
        /// Metadata and Entries are updated together, one entry at a time, so both stay in step;
        /// Head must not be null here.
        /// </summary>
        private void AddEntries(Sam4POSJournalEntries entries)
        {
            foreach(var e in entries)
            {
                JournalMetadata.TimeRange.Add(e.Head.DateTime);
                JournalMetadata.NumberRanges[0].Add(e.Head.ReceiptNumber);

                Entries.Add(e);
            }
        }

        /// <summary>
        /// Each record should carry one mode key. If several are present, the last one checked
        /// wins, in the order action, program, transactions, report. Records with none are dropped.
        /// A record that fails to parse is logged and skipped, so the file's other records stay.
        /// </summary>
        private Sam4POSJournalEntries Interprete(JArray plain)
        {
            var entries = new Sam4POSJournalEntries();
            foreach (var o in plain)
            {
                try
                {
                    ASam4POSJournalEntry entry =null;
                    var actionMode = o.Value<JObject>("actionMode");
                    if(actionMode!=null)
                        entry = new Entries.ActionMode.ActionModeEntry(actionMode);
                    var programMode = o.Value<JObject>("programMode");
                    if(programMode!= null)
                        entry = new Entries.ProgramMode.ProgramModeEntry(programMode);
                    var transactions = o.Value<JObject>("transactions");
                    if(transactions!=null)
                        entry = new Entries.Transaction.TransactionEntry(transactions);

                    var report = o.Value<JObject>("report");
                    if(report!=null)
                        entry = new Entries.Report.ReportEntry(report);

                    if (entry != null)
                    {
                        // The hash chain comes from the outer record, not from the mode object,
                        // so it is set after the entry is built.
                        entry.HashChain = o.Value<string>("hashChain"); 
                        entries.Add(entry);
                    }
                }
                catch (Exception e)
                {
                    Log.Error(e);
                }
            }

            return entries;
        }
    }
}
