/*
 * Wraps the files of a Swissbit TSE drive and hands all reading to a BsiTar built from them.
 * ToBsiTar builds that model on first use by converting the files, sorted by name, into one new
 * uniquely named TAR below the temp folder, and caches it until SetFiles adds another file. Index,
 * interpretation, time and transaction ranges, lookups and extraction all go through the cached
 * BsiTar, so Interpret fills that model's log messages and nothing on this object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Common_Journal.General;
using Common_Journal.General.Enumerals;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.General.Interpreter.FileIndex;
using Common_Journal.JournalModels.SecurityData.BSITar;
using Common_Journal.JournalModels.SecurityData.SwissbitTSEData.Helper;
using CytaNex.LogMessages;

namespace Common_Journal.JournalModels.SecurityData.SwissbitTSEData
{
    /// <summary>
    /// The files of a Swissbit TSE drive (TSE_INFO.DAT, TSE_TAR.00n). Its TAR parts are joined into
    /// one BSI TAR export in the temp folder, which answers all reading.
    /// </summary>
    public class SwissbitTSEData : ASecurityDataModel
    {
        /// <summary>
        /// Null until ToBsiTar runs; SetFiles resets it so the next read joins all parts again.
        /// </summary>
        private BsiTar mTar;

        public SwissbitTSEData() : base(FiscalDataModel.SwissbitTSE, "", null, null, null, null)
        {
        }

        public BsiTar ToBsiTar()
        {
            if (mTar == null)
            {
                // A fresh GUID per build, so a rebuild after adding a file writes a new TAR
                // instead of overwriting an earlier one.
                var target = new FileInfo(Path.Combine(Path.GetTempPath(), "SwissbitTSEData", Guid.NewGuid() + ".tar"));
                var converter = new SwissbitTSETar2BsiTarConverter();
                converter.StatusChanged += (s, e) => OnStatusChanged(this, e, false);
                // The joined file is set with filtering off, so its GUID name is not put through
                // the TAR file name check.
                var tar = new BsiTar();
                // the TAR parts in their order, TSE_TAR.001 first
                tar.SetFiles(converter.Convert(new FileInfoList(FileInfo.OrderBy(f => f.Name).ToList()), target), false);
                mTar = tar;
            }
            return mTar;
        }

        public override void SetFiles(FileInfo pFile, bool pFilterFiles = true)
        {
            if (pFile == null || (pFilterFiles && !JournalFileDeterminationHelper.IsSwissbitTSEFile(pFile)))
            {
                return;
            }
            FileInfo.Add(pFile);
            BasePath = pFile.Directory;
            // Drops the joined TAR so the next read includes the new part.
            mTar = null;
        }

        protected override JournalIndex CreateIndex()
        {
            var tar = ToBsiTar();
            // The index is built on the joined TAR and returned as it is, so its entries point at
            // the temp TAR rather than the drive files.
            tar.CreateIndex_Sync();
            return tar.JournalIndex;
        }

        public override void Interpret(InterpretationParameter pPara)
        {
            ToBsiTar().Interpret(pPara);
        }

        public override DirectoryInfo GetBasePath()
        {
            return BasePath;
        }

        /// <summary>
        /// Upgrading yields the joined BsiTar itself, the same instance this model keeps using.
        /// </summary>
        public override AJournalDataModel Upgrade()
        {
            return ToBsiTar();
        }

        public override bool TimeRangeInterpreted(TimeRange pTimeRange)
        {
            return ToBsiTar().TimeRangeInterpreted(pTimeRange);
        }

        protected override General.TransactionRange.TransactionRange GetTotalTransactionIDRange()
        {
            return ToBsiTar().GetTransactionIDRange();
        }

        public override LogMessage GetLogMessageBySignatureCounter(long pSignatureCounter)
        {
            return ToBsiTar().GetLogMessageBySignatureCounter(pSignatureCounter);
        }

        public override LogMessages GetLogMessagesByClientID(string pClientID)
        {
            return ToBsiTar().GetLogMessagesByClientID(pClientID);
        }

        public override CashregisterJournalList ExtractCashregisterJournal(string pExtractionBasePath = "")
        {
            // The BsiTar has already handed the list to AddCashregisterJournalReference; it is
            // handed over again here so that this model keeps the references as well.
            var ret = ToBsiTar().ExtractCashregisterJournal(pExtractionBasePath);
            AddCashregisterJournalReference(ret);
            return ret;
        }
    }
}
