/*
 * Turns a BSI TAR security journal into time-bucketed data series for charts. Each override
 * fetches the journal model via GetModel, walks its log messages, skips incomplete entries,
 * usually drops entries outside the date filter, then adds a value under a string key and a bucket
 * label from AJournalAnalyzer.CreateDateByInterval. Transaction-based series look only at
 * StartTransaction messages and unwrap CertifiedDataTransaction down to InvoiceProcessData.
 * Counting series add one per message, amount series add payment or gross tax amounts, and the TSE
 * info series store percentages per bucket. The only state the methods share is the inherited
 * Model.
 */
using System;
using System.Collections.Generic;
using CytaNex.LogMessages;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.General;
using CytaNex.LogMessages.ApplicationData.System;
using CytaNex.LogMessages.Helper;
using CytaNex.LogMessages.Meta;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Payment;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Taxes;
using CytaNex.LogMessages.ApplicationData.Transaction;
using CytaNex.LogMessages.ApplicationData;
using Common_Journal.General;
using Common_Journal.JournalModels.General.Analysis;
using Common_Journal.JournalModels.General.Analysis.AnalysisParameter;
using Common_Journal.JournalModels.General.Analysis.AnalysisResult;
using Common_Journal.JournalModels.SecurityData.BSITar.Validator.Tests;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration;

namespace Common_Journal.JournalModels.SecurityData.BSITar.Analysis
{
    public class TarAnalysis : ASecurityJournalAnalyser
    {
        /// <summary>
        /// Builds a series of payment amounts per payment-type key and time bucket from invoice
        /// transactions. It returns an empty list when the model or its messages are missing.
        /// </summary>
        protected override DataPointList<string, string> GetPaymentTypes(AnalyzeParameter pPara)
        {
            DataPointList<string, string> DataPointList = new DataPointList<string, string>();

            BsiTar Model = GetModel();
            if (Model == null || Model.LogMessages == null) { return DataPointList; }

            CytaNex.LogMessages.LogMessages LogMessages = Model.LogMessages.GetLogMessagesByOperationType(OperationType.StartTransaction);
            if (LogMessages == null) { return DataPointList; }

            // A null DateFilter means no date restriction. pPara.InterpretationParameter itself is
            // dereferenced unchecked, so callers must supply it.
            TimeRange Filter = pPara.InterpretationParameter.DateFilter;

            foreach (LogMessage LogMessage in LogMessages)
            {
                // Skips messages missing any part read further down, since LogTime and
                // CertifiedData are dereferenced without further checks.
                if (LogMessage == null || LogMessage.ApplicationData == null || LogMessage.ApplicationData.CertifiedData == null || LogMessage.ProtocolData == null)
                {
                    continue;
                }

                if (Filter != null && !Filter.Contains(LogMessage.ProtocolData.LogTime))
                {
                    continue;
                }

                CertifiedDataTransaction PdTransaction = LogMessage.ApplicationData.CertifiedData as CertifiedDataTransaction;
                if (PdTransaction == null || PdTransaction.ProcessData == null) { continue; }

                // The cast uses as, so transactions whose process data is not invoice data yield
                // null and are skipped.
                InvoiceProcessData InvoicePd = PdTransaction.ProcessData as InvoiceProcessData;
                if (InvoicePd == null) { continue; }

                PaymentAmounts PaymentAmounts = InvoicePd.PaymentAmounts;
                if (PaymentAmounts == null) { continue; }

                // All payments of one message land in the same bucket, derived from its log time
                // and the requested interval.
                string DateString = AJournalAnalyzer.CreateDateByInterval(LogMessage.ProtocolData.LogTime, pPara.AnalysisInterval);

                foreach (PaymentAmount PaymentAmount in PaymentAmounts)
                {
                    // The key is the payment type name, extended by ":" and the currency code when
                    // the currency is not Unknown; a type X paid in currency Y becomes "X:Y", but
                    // with an Unknown currency it stays "X".
                    string PaymentTypeString = PaymentAmount.PaymentType.ToString();
                    if (PaymentAmount.CurrencyCode != CurrencyCodes.Unknown)
                    {
                        PaymentTypeString += ":" + PaymentAmount.CurrencyCode.ToString();
                    }
                    // Payments with the same key in the same bucket, across messages, are
                    // aggregated into one data point rather than stored separately.
                    DataPointList.AddOrAggregateByValueID(PaymentTypeString, DateString, PaymentAmount.Amount);
                }
            }
            
            return DataPointList;
        }

        /// <summary>
        /// Builds a series of gross tax amounts per client and tax classification per time bucket,
        /// over invoice transactions within the date filter.
        /// </summary>
        protected override DataPointList<string, string> GetTaxesByClassificationAndTime(AnalyzeParameter pPara)
        {
            DataPointList<string, string> RetVal = new DataPointList<string, string>("Steuern nach Zeit und Steuersatzklasse");

            BsiTar Model = GetModel();
            if (Model == null || Model.LogMessages == null) { return RetVal; }

            CytaNex.LogMessages.LogMessages LogMessages = Model.LogMessages.GetLogMessagesByOperationType(OperationType.StartTransaction);
            if (LogMessages == null) { return RetVal; }

            TimeRange Filter = pPara.InterpretationParameter.DateFilter;

            foreach (LogMessage LogMessage in LogMessages)
            {
                if (LogMessage == null || LogMessage.ApplicationData == null || LogMessage.ApplicationData.CertifiedData == null || LogMessage.ProtocolData == null)
                {
                    continue;
                }
                if (Filter != null && !Filter.Contains(LogMessage.ProtocolData.LogTime))
                {
                    continue;
                }

                CertifiedDataTransaction PdTransaction = LogMessage.ApplicationData.CertifiedData as CertifiedDataTransaction;
                if (PdTransaction == null || PdTransaction.ProcessData == null) { continue; }

                InvoiceProcessData InvoicePd = PdTransaction.ProcessData as InvoiceProcessData;
                if (InvoicePd == null) { continue; }

                // Converts the invoice's tax list into a TaxrateList. A null Taxes list yields an
                // empty list rather than null, so such transactions contribute nothing.
                TaxrateList Taxrates = TSETaxes2TaxrateList(InvoicePd.Taxes);
                if (Taxrates == null) { continue; }


                string DateString = AJournalAnalyzer.CreateDateByInterval(LogMessage.ProtocolData.LogTime, pPara.AnalysisInterval);
                string ClientId = PdTransaction.ClientID;
                foreach (RegistrationReceiptTaxRate Taxrate in Taxrates)
                {
                    if (Taxrate == null) { continue; }
                    // Combines client and classification, so client "A" with classification X
                    // gives "A_X". A null ClientID concatenates as an empty string, giving "_X".
                    string KeyID =
                        ClientId + "_" + Taxrate.TaxrateClassification.ToString();

                    // Zero gross amounts are skipped so that classes without turnover create no
                    // data points.
                    if (Taxrate.GrossAmount == decimal.Zero) { continue; }

                    RetVal.AddOrAggregateByValueID(KeyID, DateString, Taxrate.GrossAmount);
                }
            }

            return RetVal;
        }

        /// <summary>
        /// Counts invoice transactions per DSFinVKProcessType per time bucket, adding one for each
        /// qualifying message.
        /// </summary>
        protected override DataPointList<string, string> GetByProcessType(AnalyzeParameter pPara)
        {
            DataPointList<string, string> RetVal = new DataPointList<string, string>("Anzahl nach Zeit und Vorgangstyp");

            BsiTar Model = GetModel();
            if (Model == null || Model.LogMessages == null) { return RetVal; }

            CytaNex.LogMessages.LogMessages LogMessages = Model.LogMessages.GetLogMessagesByOperationType(OperationType.StartTransaction);
            if (LogMessages == null) { return RetVal; }

            TimeRange Filter = pPara.InterpretationParameter.DateFilter;

            foreach (LogMessage LogMessage in LogMessages)
            {
                if (LogMessage == null || LogMessage.ApplicationData == null || LogMessage.ApplicationData.CertifiedData == null || LogMessage.ProtocolData == null)
                {
                    continue;
                }

                if (Filter != null && !Filter.Contains(LogMessage.ProtocolData.LogTime))
                {
                    continue;
                }

                CertifiedDataTransaction PdTransaction = LogMessage.ApplicationData.CertifiedData as CertifiedDataTransaction;
                if (PdTransaction == null || PdTransaction.ProcessData == null) { continue; }

                InvoiceProcessData InvoicePd = PdTransaction.ProcessData as InvoiceProcessData;
                if (InvoicePd == null) { continue; }

                DSFinVKProcessType DSProcessType = InvoicePd.DSFinVKProcessType;

                string DateString = AJournalAnalyzer.CreateDateByInterval(LogMessage.ProtocolData.LogTime, pPara.AnalysisInterval);
                // The enum's name serves as the key, so each process type becomes its own series.
                RetVal.AddOrAggregateByValueID(DSProcessType.ToString(), DateString, decimal.One);
            }

            return RetVal;
        }

        /// <summary>
        /// Counts StartTransaction messages per process data type and time bucket.
        /// </summary>
        protected override DataPointList<string, string> GetByProcessDataType(AnalyzeParameter pPara)
        {
            DataPointList<string, string> RetVal = new DataPointList<string, string>("Anzahl nach Zeit und Vorgangs-Datentyp");

            BsiTar Model = GetModel();
            if (Model == null || Model.LogMessages == null) { return RetVal; }

            CytaNex.LogMessages.LogMessages LogMessages = Model.LogMessages.GetLogMessagesByOperationType(OperationType.StartTransaction);
            if (LogMessages == null) { return RetVal; }

            foreach (LogMessage LogMessage in LogMessages)
            {
                if (LogMessage == null || LogMessage.ApplicationData == null || LogMessage.ApplicationData.CertifiedData == null || LogMessage.ProtocolData == null)
                {
                    continue;
                }

                CertifiedDataTransaction PdTransaction = LogMessage.ApplicationData.CertifiedData as CertifiedDataTransaction;
                // Only ProcessDataType is needed here, so transactions count whether or not their
                // process data is invoice data.
                if (PdTransaction == null || PdTransaction.ProcessDataType == null) { continue; }

                AoProcessDataType DataType = PdTransaction.ProcessDataType.AsEnum;

                string DateString = AJournalAnalyzer.CreateDateByInterval(LogMessage.ProtocolData.LogTime, pPara.AnalysisInterval);
                RetVal.AddOrAggregateByValueID(DataType.ToString(), DateString, decimal.One);
            }

            return RetVal;
        }

        /// <summary>
        /// Counts every log message, not only StartTransaction ones, per operation type of its
        /// certified data and time bucket.
        /// </summary>
        protected override DataPointList<string, string> GetByOperationType(AnalyzeParameter pPara)
        {
            DataPointList<string, string> RetVal = new DataPointList<string, string>("Anzahl nach Zeit und Vorgangs-Datentyp");

            BsiTar Model = GetModel();
            if (Model == null || Model.LogMessages == null) { return RetVal; }

            CytaNex.LogMessages.LogMessages LogMessages = Model.LogMessages;
            TimeRange Filter = pPara.InterpretationParameter.DateFilter;

            foreach (LogMessage LogMessage in LogMessages)
            {
                if (LogMessage == null || LogMessage.ProtocolData == null || LogMessage.ApplicationData == null || LogMessage.ApplicationData.CertifiedData == null)
                {
                    continue;
                }

                if (Filter != null && !Filter.Contains(LogMessage.ProtocolData.LogTime))
                {
                    continue;
                }

                DateTime LogTime = LogMessage.ProtocolData.LogTime;
                OperationType OperationType = LogMessage.ApplicationData.CertifiedData.OperationType;

                string DateString = AJournalAnalyzer.CreateDateByInterval(LogTime, pPara.AnalysisInterval);
                RetVal.AddOrAggregateByValueID(OperationType.ToString(), DateString, decimal.One);
            }

            return RetVal;
        }

        /// <summary>
        /// Counts log messages per CertifiedDataType read from ApplicationData, so entries with
        /// null CertifiedData are still counted here.
        /// </summary>
        protected override DataPointList<string, string> GetByCertifiedDataType(AnalyzeParameter pPara)
        {
            DataPointList<string, string> RetVal = new DataPointList<string, string>("Anzahl nach Zeit und Vorgangs-Datentyp");

            BsiTar Model = GetModel();
            if (Model == null || Model.LogMessages == null) { return RetVal; }

            foreach (LogMessage LogMessage in Model.LogMessages)
            {
                if (LogMessage == null || LogMessage.ProtocolData == null || LogMessage.ApplicationData == null)
                {
                    continue;
                }

                DateTime LogTime = LogMessage.ProtocolData.LogTime;
                CertifiedDataType CertifiedDataType = LogMessage.ApplicationData.CertifiedDataType;

                string DateString = AJournalAnalyzer.CreateDateByInterval(LogTime, pPara.AnalysisInterval);
                RetVal.AddOrAggregateByValueID(CertifiedDataType.ToString(), DateString, decimal.One);
            }

            return RetVal;
        }

        /// <summary>
        /// Counts transaction messages of any operation type per client ID and time bucket.
        /// </summary>
        protected override DataPointList<string, string> GetTransactionsByClient(AnalyzeParameter pPara)
        {
            DataPointList<string, string> RetVal = new DataPointList<string, string>();

            BsiTar Model = GetModel();
            if (Model == null || Model.LogMessages == null){ return RetVal; }

            CytaNex.LogMessages.LogMessages LogMessages = Model.LogMessages;
            TimeRange Filter = pPara.InterpretationParameter.DateFilter;

            foreach (LogMessage LogMessage in LogMessages)
            {
                if (LogMessage == null || LogMessage.ProtocolData == null)
                {
                    continue;
                }

                // The date filter runs before the application data check; both only skip entries,
                // so the order does not change the result.
                if (Filter != null && !Filter.Contains(LogMessage.ProtocolData.LogTime))
                {
                    continue;
                }

                if (LogMessage.ApplicationData == null || LogMessage.ApplicationData.CertifiedData == null)
                {
                    continue;
                }

                DateTime LogTime = LogMessage.ProtocolData.LogTime;

                // Certified data of any other type fails the as cast and is not counted.
                CertifiedDataTransaction CertifiedDataTransaction = LogMessage.ApplicationData.CertifiedData as CertifiedDataTransaction;
                if (CertifiedDataTransaction != null)
                {
                    string ClientID = CertifiedDataTransaction.ClientID;

                    string DateString = AJournalAnalyzer.CreateDateByInterval(LogTime, pPara.AnalysisInterval);
                    RetVal.AddOrAggregateByValueID(ClientID, DateString, decimal.One);
                }
            }

            return RetVal;
        }

        /// <summary>
        /// Counts user authentication entries per user ID and time bucket within the date filter.
        /// </summary>
        protected override DataPointList<string, string> GetTSEUserLoginInfo(AnalyzeParameter pPara)
        {
            DataPointList<string, string> RetVal = new DataPointList<string, string>();

            BsiTar Model = GetModel();
            if (Model == null || Model.LogMessages == null) { return RetVal; }

            CytaNex.LogMessages.LogMessages LogMessages = Model.LogMessages;
            TimeRange Filter = pPara.InterpretationParameter.DateFilter;

            foreach (LogMessage LogMessage in LogMessages)
            {
                if (LogMessage == null) { continue; }
                if (LogMessage.ProtocolData == null) { continue; }
                if (LogMessage.ApplicationData == null || LogMessage.ApplicationData.CertifiedData == null) { continue; }

                if (Filter != null && !Filter.Contains(LogMessage.ProtocolData.LogTime)) { continue; }

                AuthenticateUserData AuthenticateUserData = LogMessage.ApplicationData.CertifiedData as AuthenticateUserData;
                if (AuthenticateUserData == null) { continue; }

                DateTime LogTime = LogMessage.ProtocolData.LogTime;
                string UserID = AuthenticateUserData.UserID;

                string DateString = AJournalAnalyzer.CreateDateByInterval(LogTime, pPara.AnalysisInterval);
                RetVal.AddOrAggregateByValueID(UserID, DateString, decimal.One);
            }

            return RetVal;
        }

        /// <summary>
        /// Produces two percentage series per time bucket: signature counter usage and remaining
        /// certificate lifetime.
        /// </summary>
        protected override DataPointList<string, string> GEtTSEInfo(AnalyzeParameter pPara)
        {
            DataPointList<string, string> RetVal = new DataPointList<string, string>();

            BsiTar Model = GetModel();
            if (Model == null){return RetVal;}

            // Stays at DateTime.MinValue when there is no certificate, so the days left become a
            // large negative number.
            DateTime EndOfCertValidation = DateTime.MinValue;
            if (Model.Certificates != null)
            {
                System.Security.Cryptography.X509Certificates.X509Certificate2 Cert = Model.Certificates.GetFirstCertificate();
                if (Cert != null)
                {
                    // GetExpirationDateString returns the expiry as a local-time string, which
                    // DateTime.Parse reads back using the current culture.
                    EndOfCertValidation = DateTime.Parse(Cert.GetExpirationDateString());
                }
            }

            // Serves as the denominator of the signature usage ratio.
            const long MaximumSignatureCount = 20000000L;

            TimeRange Filter = pPara.InterpretationParameter.DateFilter;

            if (Model.PlainTarContainer != null)
            {
                throw new NotImplementedException();
            }
            else if (Model.LogMessages != null)
            {
                CytaNex.LogMessages.LogMessages LogMessages = Model.LogMessages;

                LogMessages.GetOpenTransactions();


                foreach (LogMessage LogMessage in LogMessages)
                {
                    if (LogMessage != null && LogMessage.ProtocolData != null)
                    {
                        // The message's signature counter is divided by the maximum: a counter of
                        // 1,000,000 gives 1,000,000 / 20,000,000 = 0.05.
                        Ratio UsedCountRatio = new Ratio(LogMessage.ProtocolData.SignatureCounter, MaximumSignatureCount);
                        DateTime LogTime = LogMessage.ProtocolData.LogTime;
                        // Messages whose log time falls in the year 1970 feed neither series.
                        if (LogTime.Year != 1970)
                        {
                            // Used Signatures:

                            string DateString = AJournalAnalyzer.CreateDateByInterval(LogTime, pPara.AnalysisInterval);

                            // AddOrUpdateValue is used here instead of AddOrAggregateByValueID, so
                            // a bucket holds a stored value rather than a running sum of all its
                            // messages.
                            RetVal.AddOrUpdateValue("SignaturesUsed %", DateString, UsedCountRatio.GetPercentualValue());



                            // Remaining Cert-Lifetime:
                            Ratio CertRemainingRatio = GetExpirationDateRatio(EndOfCertValidation, LogTime);
                            if (CertRemainingRatio != null)
                            {
                                RetVal.AddOrUpdateValue("CertificateExpiration %", DateString, CertRemainingRatio.GetPercentualValue());
                            }
                        }
                    }
                }
            }
            return RetVal;
        }

        /// <summary>
        /// Measures completeness by running the transaction ID and signature counter progression
        /// tests through RunValidationTestList, with the same parameters as the other series.
        /// </summary>
        protected override DataPointList<string, string> GetCompleteness(AnalyzeParameter pPara)
        {
            List<Type> TestList = new List<Type>()
            {
                typeof (TransactionIDProgressionTest),
                typeof (SignatureCounterProgressionTest)
            };

            return RunValidationTestList(TestList, pPara);
        }

        /// <summary>
        /// Null input yields an empty list and null entries are skipped. Each remaining gross
        /// amount is passed with its classification to AddOrAggregateByTaxClass.
        /// </summary>
        private static TaxrateList TSETaxes2TaxrateList(TaxesList pInvoicePdTaxes)
        {
            TaxrateList TaxrateList = new TaxrateList();

            if (pInvoicePdTaxes != null)
            {
                foreach (TaxAmount TaxAmount in pInvoicePdTaxes)
                {
                    if (TaxAmount == null){continue;}

                    TaxrateList.AddOrAggregateByTaxClass(TaxAmount.GrossAmount, TaxAmount.TaxClassification);
                }
            }
            return TaxrateList;
        }

        /// <summary>
        /// Casts the inherited Model with as, so a model of another type yields null and every
        /// caller returns its empty list.
        /// </summary>
        private BsiTar GetModel()
        {
            return Model as BsiTar;
        }

        /// <summary>
        /// Divides the whole days between the two dates by a fixed 2007.5. TimeSpan.Days truncates
        /// toward zero, so an expiry 10 days and 12 hours ahead gives 10 / 2007.5 ≈ 0.005. After
        /// expiry the days are negative, and so is the ratio.
        /// </summary>
        static Ratio GetExpirationDateRatio(DateTime pCertExpirationDate, DateTime pCurrentDate)
        {
            const decimal DaysOfValidityOfRWCert = 2007.5m;

            decimal DaysLeftTillExppiration = ((pCertExpirationDate - pCurrentDate).Days);

            return new Ratio(DaysLeftTillExppiration, DaysOfValidityOfRWCert);
        }
    }
}
