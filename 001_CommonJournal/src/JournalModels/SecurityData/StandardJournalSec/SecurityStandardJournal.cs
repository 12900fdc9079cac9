/*
 * Describes a security data model for the standard journal that plugs a standard-journal searcher
 * and analysis into the base security data model and otherwise refuses work. The constructor hands
 * the base class the SecurityStandardJournal model type, the version string "1.0.0", fresh
 * searcher and analysis instances, and null for two other slots. Nearly every override throws
 * NotSupportedException, so file setup, interpretation, extraction, upgrade, path lookup and
 * lookups by signature counter or client ID all fail when called.
 */
using Common_Journal.Connect_To_Cloud;
using Common_Journal.General;
using Common_Journal.General.Enumerals;
using Common_Journal.General.PathBuilder;
using Common_Journal.General.StatusReporting.Infrastructure;
using Common_Journal.General.StatusReporting.Infrastructure.BackgroundJobManager;
using Common_Journal.General.ViewModels.Complex;
using Common_Journal.JournalModels.Cloud;
using Common_Journal.JournalModels.Combined.StandardJournal;
using Common_Journal.JournalModels.Combined.StandardJournal.Analysis;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.General.Helper.Analysis;
using Common_Journal.JournalModels.General.Interpreter.FileIndex;
using Common_Journal.JournalModels.General.Publisher;
using Common_Journal.JournalModels.General.TransactionRange;
using Common_Journal.JournalModels.General.VirtualJournalModel;
using Common_Journal.Manager.Business;
using CytaNex.LogMessages;
using log4net;
using Helper_Versioning;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

namespace Common_Journal.JournalModels.SecurityData.StandardJournalSec
{
    public class SecurityStandardJournal : ASecurityDataModel
    {
        public Combined.StandardJournal.Current.StandardJournal StandardJournal { get; set; }

        /// <summary>
        /// Each instance gets its own new searcher and analysis objects; nothing is shared between
        /// instances through these arguments.
        /// </summary>
        public SecurityStandardJournal() :
              base(FiscalDataModel.SecurityStandardJournal, "1.0.0",
                   null, new Combined.StandardJournal.Current.Searcher.StandardJournalSearcher(), new Combined.StandardJournal.Current.Analysis.StandardJournalAnalysis(), null)
        {
        }

        /// <summary>
        /// CSV serialization is refused outright, like the file, range, path and extraction members
        /// further down.
        /// </summary>
        public override List<FileInfo> SerializeCSV(string pDir)
        {
            throw new NotSupportedException();
        }

        protected override JournalIndex CreateIndex()
        {
            JournalIndex tIndex = new JournalIndex(this);
            return null;
        }

        /// <summary>
        /// Both SetFiles overloads throw whatever the filter flag is, so no files can be attached
        /// to this model.
        /// </summary>
        public override void SetFiles(List<FileInfo> pFiles, bool pFilterFiles = true)
        {
            throw new NotSupportedException();
        }

        public override void SetFiles(FileInfo pFile, bool pFilterFiles = true)
        {
            throw new NotSupportedException();
        }

        public override void Interpret(InterpretationParameter pPara)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Builds a default InterpretationParameter and delegates to Interpret; because Interpret
        /// throws NotSupportedException here, this call throws it too.
        /// </summary>
        public override void InterpretAll()
        {
            this.Interpret(new InterpretationParameter());
        }

        public override AJournalDataModel Upgrade()
        {
            throw new NotSupportedException();
        }

        public override bool TimeRangeInterpreted(TimeRange pInterpretationParameterDateFilter)
        {
            throw new NotSupportedException();
        }

        public override DirectoryInfo GetBasePath()
        {
            throw new NotSupportedException();
        }

        protected override TransactionRange GetTotalTransactionIDRange()
        {
            throw new NotSupportedException();
        }

        public override LogMessage GetLogMessageBySignatureCounter(long pSignatureCounter)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Synchronous and asynchronous extraction both throw, and so does the background DoWork
        /// handler.
        /// </summary>
        public override CashregisterJournalList ExtractCashregisterJournal(string pExtractionDirectory = "")
        {
            throw new NotSupportedException();
        }


        public override void ExtractCashregisterJournalAsync(string pExtractionBasePath = "")
        {
            throw new NotSupportedException();
        }

        protected override void JournalExtractionDoWork(object pSender, DoWorkEventArgs pE)
        {
            throw new NotSupportedException();
        }

        public override LogMessages GetLogMessagesByClientID(string pClientID)
        {
            throw new NotSupportedException();
        }
    }

}
