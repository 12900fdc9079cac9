/*
 * Base for security data models that can extract the cash register journals they contain, look up
 * log messages by signature counter or client ID, and keep back-references to extracted journals.
 * Extraction runs either directly through ExtractCashregisterJournal or on a lazily created
 * BackgroundWorker. That worker's DoWork handler calls the same method with the base path and
 * stores the returned list in the worker result. The certificate lookup only answers for BsiTar
 * models.
 */
using System.ComponentModel;
using System.Security.Cryptography.X509Certificates;
using CytaNex.LogMessages;
using Common_Journal.Converter;
using Common_Journal.General.Enumerals;
using Common_Journal.JournalModels.BSITar.Element;
using Common_Journal.JournalModels.General.Analysis;
using Common_Journal.JournalModels.General.Searcher;
using Common_Journal.JournalModels.General.Validation;
using Common_Journal.JournalModels.SecurityData.BSITar;

namespace Common_Journal.JournalModels.General.DataModel
{
    public abstract class ASecurityDataModel : AJournalDataModel
    {
        public CashregisterJournalList AvailableCashregisterJournals { get; set; }

        protected ASecurityDataModel(FiscalDataModel pModelName, string pSchemeVersion, AValidator pValidator,
            AJournalModelSearcher pSearcher, AJournalAnalyzer pAnalyzer, JournalConverterList pConverter) : base(pModelName, pSchemeVersion, pValidator, pSearcher, pAnalyzer, pConverter)
        {
            // nop
        }
        private BackgroundWorker mJournalExtractorWorker;

        /// <summary>
        /// Created on first read and wired to JournalExtractionDoWork once, so every later read
        /// returns the same worker; the extracted list arrives as the Result of its
        /// RunWorkerCompleted event.
        /// </summary>
        public BackgroundWorker JournalExtractorWorker
        {
            get
            {
                if (mJournalExtractorWorker == null)
                {
                    mJournalExtractorWorker = new BackgroundWorker();
                    mJournalExtractorWorker.DoWork += JournalExtractionDoWork;
                    mJournalExtractorWorker.WorkerReportsProgress = true;
                }
                return mJournalExtractorWorker;
            }
        }

        protected abstract TransactionRange.TransactionRange GetTotalTransactionIDRange();

        public abstract LogMessage GetLogMessageBySignatureCounter(long pSignatureCounter);

        public abstract LogMessages GetLogMessagesByClientID(string pClientID);

        public abstract CashregisterJournalList ExtractCashregisterJournal(string pExtractionBasePath = "");
        /// <summary>
        /// A call while an extraction is still running is ignored rather than queued, so the second
        /// base path is dropped.
        /// </summary>
        public virtual void ExtractCashregisterJournalAsync(string pExtractionBasePath = "")
        {
            if (!JournalExtractorWorker.IsBusy)
            {
                JournalExtractorWorker.RunWorkerAsync(pExtractionBasePath);
            }
        }

        /// <summary>
        /// An argument that is not a string reaches ExtractCashregisterJournal as null.
        /// </summary>
        protected virtual void JournalExtractionDoWork(object pSender, DoWorkEventArgs pE)
        {
            pE.Result = ExtractCashregisterJournal(pE.Argument as string);
        }

        protected void AddCashregisterJournalReference(ACashregisterJournalModel pModel)
        {
            if (AvailableCashregisterJournals == null)
            {
                AvailableCashregisterJournals = new CashregisterJournalList();
            }
            AvailableCashregisterJournals.Add(pModel);
        }

        /// <summary>
        /// A null list is ignored; each model goes through the single-model overload, which creates
        /// the list when needed and does not check for duplicates.
        /// </summary>
        protected void AddCashregisterJournalReference(CashregisterJournalList pModelList)
        {
            if (pModelList != null)
            {
                foreach (var aCashregisterJournalModel in pModelList)
                {
                    AddCashregisterJournalReference(aCashregisterJournalModel);
                }
            }
        }

        /// <summary>
        /// Non-BsiTar models yield null; for a BsiTar the first certificate of its certificate set
        /// is returned.
        /// </summary>
        public X509Certificate2 GetCertificate()
        {
            if (this is BsiTar)
            {
                var _bsiTar = this as BsiTar;
                if (_bsiTar == null) return null;
                return _bsiTar.GetCertificates().GetFirstCertificate();
            }
            return null;
        }
    }
}
