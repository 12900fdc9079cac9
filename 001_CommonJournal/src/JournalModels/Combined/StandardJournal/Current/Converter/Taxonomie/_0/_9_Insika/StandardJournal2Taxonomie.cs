/*
 * Converts a StandardJournal into the taxonomy data model looked up as "0.0.9", producing one cash
 * point closing per financial report. Convert checks the parameter and hands off to Convert2Json.
 * Convert2Json requires register info and at least one receipt, builds a single Company from
 * taxpayer and register data, and passes it to ReceiptsToTaxo. For each report group,
 * ReceiptsToTaxo builds the closing head, the Insika security block, the transactions (the
 * receipts plus one transaction for the report itself) and a cash statement aggregated from those
 * transactions. The VatDefinitions property holds the cash register's definitions, and that object
 * is what TransactionConverter receives.
 */
using Common_Journal.Converter.General;
using Common_Journal.Converter.ResultParameter;
using Common_Journal.General.Enumerals;
using Common_Journal.General.ISO;
using Common_Journal.General.TaxpayerInfo;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.FinancialReport;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.General.Adress;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Head;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Head.VatDefinition;
using System;
using Common_Journal.JournalModels.General.Interpreter.JournalMetadata.Producer;
using System.Collections.Generic;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Converter.Taxonomie._0._9_Insika.Transactions;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Security;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Security.TIM;
using Common_Journal.JournalModels.General.Security;
using Common_Journal.JournalModels.General.Security.InsikaSpecific;
using Common_Journal.JournalModels.General.Security.InsikaSpecific.Container.ThirdParty;
using Common_Journal.JournalModels.General.Security.InsikaSpecific.Container.VatContainer;
using Common_Journal.JournalModels.General.Security.InsikaSpecific.Info.Taxpayer;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Transaction;
using System.Linq;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.CashStatement;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Converter.Taxonomie._0._9_Insika
{
    public class StandardJournal2Taxonomie : AJournalConverter
    {
        /// <summary>
        /// Set in ReceiptsToTaxo from the cash register of each closing. Every closing shares one
        /// Company, so it refers to the same instance on every iteration.
        /// </summary>
        private VatDefinitions VatDefinitions { get; set; }

        /// <summary>
        /// Source and target metadata are fixed at construction, so an instance only converts in
        /// this one direction.
        /// </summary>
        public StandardJournal2Taxonomie() : base(
            DatamodelFactory.GetMetadataByType(FiscalDataModel.Taxonomie, "0.0.9"),
            DatamodelFactory.GetMetadataByType(FiscalDataModel.StandardJournal, ""))
        {
            // TargetModel is read after the base constructor has run. If the metadata lookup found
            // nothing, the null-conditional prevents a throw and the message is left as just the
            // prefix.
            BaseMessage = "Converting to " + TargetModel?.ToString();
        }

        /// <summary>
        /// Used by InitMainProcess as the progress caption; it can be replaced before Convert is
        /// called.
        /// </summary>
        public string BaseMessage { get; set; }

        /// <summary>
        /// Validates the parameter, runs the conversion, then tells the base class the process has
        /// ended. An exception from Convert2Json propagates without ReportProcessEnded being
        /// called.
        /// </summary>
        public override ConversionResult Convert(ConversionParameter pParameter)
        {
            if (pParameter == null)
                throw new ArgumentNullException(nameof(pParameter));
            if (pParameter.SourceModel == null)
                throw new ArgumentException("SourceModel is not set");
            if (!(pParameter.SourceModel is StandardJournal))
                throw new ArgumentException("SourceModel is from wrong datatype");

            ConversionResult retValues = Convert2Json(pParameter);

            ReportProcessEnded();

            return retValues;
        }

        private ConversionResult Convert2Json(ConversionParameter pParameter)
        {
            if (pParameter == null)
                return null;

            Common_Journal.JournalModels.Combined.StandardJournal.Current.StandardJournal
                journal = pParameter.SourceModel as Common_Journal.JournalModels.Combined.StandardJournal.Current.StandardJournal;

            if (journal == null)
                return null;

            TaxpayerInfo taxPayerInfo = null;

            if (journal.TaxpayerInfo != null)
                taxPayerInfo = journal.TaxpayerInfo;

            // A missing taxpayer is replaced by an empty one so the company and location are still
            // built; later only filled fields are copied.
            if (taxPayerInfo == null)
                taxPayerInfo = new TaxpayerInfo();

            //Seltsamerweise darf das nicht null sein
            RegisterInfo cashregister = journal.GetDataProducer() as RegisterInfo;

            // Register data has no fallback, unlike taxpayer data. Without it the cash register
            // element of the closings could not be built.
            if (cashregister == null)
                throw new ArgumentException("registerInfo is not set");

            ReceiptList receipts = journal.Receipts;

            // Progress is initialised with the receipt count before the empty check. A journal
            // without receipts therefore starts a process of size 0 and then throws.
            InitMainProcess(BaseMessage, receipts?.Count ?? 0);

            if (receipts == null || receipts.Count < 1)
                throw new Exception("there are no receipts to export");

            // Receipts are ordered by date in the same list that ReceiptsToTaxo then groups by
            // financial report.
            receipts.OrderByDate();

            // One Company instance is built here and shared by the heads of all closings.
            Company companyInfo = CreateCompanyInfo(taxPayerInfo, cashregister);

            TaxonomieJournalDataModel taxoData = ReceiptsToTaxo(receipts, companyInfo);

            // Duration is read at this point, so the post-processing below is not counted in
            // ConversionTime. ConvertedData is the same object that is post-processed afterwards.
            ConversionResult retValues = new ConversionResult(pParameter)
            {
                ConversionTime = Duration,
                ConvertedData = taxoData,
                SourceModel = journal
            };

            if (taxoData != null)
            {
                taxoData.DoPostProcessing();
            }

            return retValues;
        }

        /// <summary>
        /// Copies only non-empty taxpayer fields, so absent values keep the Company defaults. The
        /// location, and with it the cash register, exists only when register info is given;
        /// ReceiptsToTaxo depends on it being set.
        /// </summary>
        private static Company CreateCompanyInfo(TaxpayerInfo pTaxPayerInfo, RegisterInfo pRegisterInfo)
        {
            Company company = new Company();

            if (pTaxPayerInfo != null)
            {
                if (pTaxPayerInfo.Adress != null)
                    company.address = Adress2TaxoAdress(pTaxPayerInfo.Adress);

                if (!string.IsNullOrEmpty(pTaxPayerInfo.Name))
                    company.name = pTaxPayerInfo.Name;

                if (!string.IsNullOrEmpty(pTaxPayerInfo.TaxpayerID))
                    company.tax_number = pTaxPayerInfo.TaxpayerID;

                if (!string.IsNullOrEmpty(pTaxPayerInfo.VatID))
                    company.vat_id_number = pTaxPayerInfo.VatID;
            }

            if (pRegisterInfo != null)
            {
                company.location = CreateLocation(pRegisterInfo, pTaxPayerInfo);

                if (pTaxPayerInfo != null)
                {
                    // The location takes the VAT ID without the non-empty check used for
                    // company.vat_id_number above.
                    company.location.vat_id_number = pTaxPayerInfo.VatID;
                }
            }

            return company;
        }

        /// <summary>
        ///     Creates the Adress in TAXO.
        ///     The country is always set to germany.
        /// </summary>
        private static Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.General.Adress.Adress Adress2TaxoAdress(Common_Journal.General.TaxpayerInfo.Adress adress)
        {
            // The argument is dereferenced without a check; both callers test the address for null
            // first.
            Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.General.Adress.Adress returnValue = new Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.General.Adress.Adress
            {
                CountryCodeAsEnum = CountryCode.DEU,
                city = adress.City,
                postal_code = adress.PostalCode,
                street = adress.Street
            };

            return returnValue;
        }

        private static Location CreateLocation(RegisterInfo pCashregister, TaxpayerInfo pTaxPayerInfo)
        {
            Location location = new Location
            {
                cash_register = RegisterInfo2Cashregister(pCashregister)
            };

            // The location gets its own address object, built from the taxpayer address, separate
            // from company.address.
            if (pTaxPayerInfo != null && pTaxPayerInfo.Adress != null)
                location.address = Adress2TaxoAdress(pTaxPayerInfo.Adress);

            return location;
        }

        /// <summary>
        ///     Converts the cashregister metadata (from the Info.json) into the TAXO format
        /// </summary>
        private static Cashregister RegisterInfo2Cashregister(RegisterInfo pCashregister)
        {
            Cashregister returnValue = new Cashregister();

            if (!string.IsNullOrEmpty(pCashregister.CashregisterModel))
                returnValue.model = pCashregister.CashregisterModel;

            // Brand always comes from the manufacturer value, so it is set even when model and
            // serial are empty.
            returnValue.brand = pCashregister.Manufacturer.ToString();

            if (!string.IsNullOrEmpty(pCashregister.Serial))
                returnValue.serial_number = pCashregister.Serial;

            // The id joins brand and serial with a space, e.g. brand "B" and serial "42" give "B
            // 42".
            returnValue.id = returnValue.brand + " " + returnValue.serial_number;

            returnValue.software = new Software();

            if (pCashregister.SoftwareVersion != null)
                returnValue.software.version = pCashregister.SoftwareVersion.ToString();
            // Starts empty. ReceiptsToTaxo passes this instance to TransactionConverter together
            // with the receipts of each closing.
            returnValue.vat_definitions = new VatDefinitions();

            return returnValue;
        }

        /// <summary>
        /// Each financial report becomes one CashPointClosing, in the order the grouping yields
        /// them. A null grouping gives a model with an empty closing list.
        /// </summary>
        private TaxonomieJournalDataModel ReceiptsToTaxo(ReceiptList pReceipts, Company pCompanyInfo)
        {
            if (pCompanyInfo == null || pReceipts == null)
                throw new ArgumentNullException("");

            TaxonomieJournalDataModel returnValue = new TaxonomieJournalDataModel
            {
                CashPointClosings = new List<CashPointClosing>()
            };

            //Diese Zeile gruppiert die Rechnungen nach ihren FINANCIAL REPORTS. Man bekommt ein Dictionary finReport (Key) Receiptliste (value)
            var recByRepo = pReceipts.GroupByFinancialReport(1, true, true);

            if (recByRepo != null)
                foreach (KeyValuePair<FinancialReport, ReceiptList> perRepo in recByRepo)
                {
                    FinancialReport report = perRepo.Key;
                    ReceiptList receipts = perRepo.Value;

                    // The head must be built first, because the cash register used below is read
                    // through head.company.location.
                    CashPointClosing asCashPointClosing = new CashPointClosing
                    {
                        head = CreateCashPointClosingHead(report, pCompanyInfo),
                        number = report.ReportID,
                        taxonomy_version = returnValue.JournalDataModelMetadata.Version.Major.ToString() + "." + returnValue.JournalDataModelMetadata.Version.Minor.ToString(),
                        security = ReportToSecurityElement(report)
                    };

                    var cashregister = asCashPointClosing.head.company.location.cash_register;

                    // Since all heads share pCompanyInfo, this is the same VatDefinitions object
                    // for every report. Any definitions added while converting one group remain
                    // for the next.
                    VatDefinitions = cashregister.vat_definitions;

                    var transactionsWithoutReports = TransactionConverter.CreateTransactionFromReceipts(receipts, VatDefinitions, asCashPointClosing);

                    //Report soll jetzt auch als Transaction angezeigt werden
                    var transactionsWithReport = transactionsWithoutReports;
                    // transactionsWithReport is the same list as transactionsWithoutReports; the
                    // report transaction is appended after the receipt transactions.
                    transactionsWithReport.Add(Report2Transaction(report, asCashPointClosing));

                    asCashPointClosing.transactions = transactionsWithReport;

                    // The cash statement is computed after the report transaction is added, so it
                    // aggregates over receipts and report alike.
                    asCashPointClosing.cash_statement = GenerateCashstatementFromTransactions(transactionsWithReport);

                    returnValue.CashPointClosings.Add(asCashPointClosing);
                }

            return returnValue;
        }

        /// <summary>
        /// A report whose security is not InsikaReportData gets an empty Security. Otherwise the
        /// TIM report takes the sequence numbers, signature and the header's date and time. The
        /// parameters, VAT add-on, certificate, version and currency come from TIMInformation when
        /// it is present.
        /// </summary>
        private static Security ReportToSecurityElement(FinancialReport report)
        {
            Security returnValue = new Security();

            InsikaReportData insikaSecurity = report.Security as InsikaReportData;
            if(insikaSecurity == null)
            {
                return returnValue;
            }

            returnValue = new Security
            {
                SecurityTypeEnum = insikaSecurity.Type,
                tim_params = new TimParams(),
                tim_report = new TimReport
                {
                    tim_seq_no_transaction_first = insikaSecurity.StartTransactionNumber,
                    tim_seq_no_transaction_last = insikaSecurity.EndTransactionNumber,
                    life_cycle = 3,
                    tim_seq_no_report = insikaSecurity.ReportSequenceNumber,
                    tim_signatur = insikaSecurity.Signature?.SignatureAsHexadecimalString,
                    date = DateTime2TIMDate(report.Header.DateTime),
                    time = DateTime2TimTime(report.Header.DateTime)
                }
            };

            returnValue.tim_params.item_profile = 1;


            if (insikaSecurity.TIMInformation != null)
            {
                TimTaxpayerInformation timTaxpayerInfo = insikaSecurity.TIMInformation.TaxpayerInformation;
                if (timTaxpayerInfo != null)
                {
                    returnValue.tim_params.tim_tp_id = timTaxpayerInfo.TIMTpID;
                    returnValue.tim_params.tim_tp_id_no = timTaxpayerInfo.TIMIdentificationNumber;
                }
            }

            if (insikaSecurity.TIMInformation != null)
            {
                returnValue.tim_vat_addon = insikaSecurity.TIMInformation.VatAddon;

                if (insikaSecurity.TIMInformation.Certificate != null)
                    returnValue.tim_params.certificate = insikaSecurity.TIMInformation.Certificate.AsBase64String;

                returnValue.tim_params.tim_version = insikaSecurity.TIMInformation.TIMVersionNumber.ToString();

                if (insikaSecurity.TIMInformation.Currency != null)
                    returnValue.tim_currency = insikaSecurity.TIMInformation.Currency.CurrencyCodeAsInt;
            }

            if (insikaSecurity.DeliveryNotes != null)
                returnValue.tim_report.tim_container_deliverynote = insikaSecurity.DeliveryNotes;

            // The third-party container is never null in the output, because a missing one becomes
            // an empty container. The VAT container list, by contrast, stays unset when Vats is
            // null.
            if (insikaSecurity.ThirdParty != null)
                returnValue.tim_report.tim_container_thirdparty = insikaSecurity.ThirdParty;
            else
                returnValue.tim_report.tim_container_thirdparty = new ThirdPartyContainer();

            if (insikaSecurity.Vats != null)
            {
                returnValue.tim_report.tim_container_vats = new TimVatContainerList();

                foreach (VATContainer vatContainer in insikaSecurity.Vats)
                {
                    // Turnovers are converted to hundredths and truncated by the cast, e.g. 12.345
                    // becomes 1234. The negative turnover is also sign-flipped, so 5.50 becomes
                    // -550. Booleans become 1 or 0, and the cast drops any fractional part of the
                    // rate.
                    TimVatContainer tempConti = new TimVatContainer
                    {
                        id = vatContainer.id,
                        tim_turnover = (long)(vatContainer.tim_turnover * 100),
                        tim_turnover_negative = ((long)(vatContainer.tim_turnover_negative * 100)) * -1,
                        tim_overflow = vatContainer.tim_overflow ? 1 : 0,
                        tim_rate = (long)vatContainer.tim_rate,
                        tim_vat_changed = vatContainer.tim_vat_changed ? 1 : 0
                    };

                    returnValue.tim_report.tim_container_vats.Add(tempConti);
                }
            }

            if (insikaSecurity.Signature != null)
            {
                returnValue.tim_report.tim_signatur = insikaSecurity.Signature.SignatureAsHexadecimalString;
            }

            return returnValue;
        }

        /// <summary>
        /// Formats hour and minute as two digits each with no separator, e.g. 9:05 gives "0905".
        /// </summary>
        private static string DateTime2TimTime(DateTime headerDateTime)
        {
            string hhstr = headerDateTime.Hour.ToString(System.Globalization.CultureInfo.InvariantCulture);
            string mmstr = headerDateTime.Minute.ToString(System.Globalization.CultureInfo.InvariantCulture);

            if (hhstr.Length < 2) hhstr = '0' + hhstr;
            if (mmstr.Length < 2) mmstr = '0' + mmstr;

            return hhstr + mmstr;
        }

        /// <summary>
        /// Formats the date as the year followed by a two-digit month and day, e.g. month 3 and day
        /// 7 append "03" and "07" after the year digits.
        /// </summary>
        private static string DateTime2TIMDate(DateTime headerDateTime)
        {
            string MMstr = headerDateTime.Month.ToString(System.Globalization.CultureInfo.InvariantCulture);

            if (MMstr.Length < 2) MMstr = '0' + MMstr;

            string ddstr = headerDateTime.Day.ToString(System.Globalization.CultureInfo.InvariantCulture);

            if (ddstr.Length < 2) ddstr = '0' + ddstr;

            return headerDateTime.Year.ToString() + MMstr + ddstr;
        }

        /// <summary>
        /// Business cases and payments are aggregated from the closing's transactions rather than
        /// taken from the report, so they match exactly what the closing lists.
        /// </summary>
        private static Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.CashStatement.CashStatement GenerateCashstatementFromTransactions(
            Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Transaction.Transactions pTransactions)
        {
            Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.CashStatement.CashStatement returnValue = new Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.CashStatement.CashStatement
            {
                business_cases = pTransactions.GetAllAgreggatedBusinessCases(true),
                payment = pTransactions.GetAllAggregatedPayments(true),
            };

            return returnValue;
        }

        /// <summary>
        ///     This converts a FinancialReport into a transaction that will be shown as report on the receipt
        /// </summary>
        private static Transaction Report2Transaction(
            FinancialReport pReport, CashPointClosing pAsCashPointClosing)
        {
            // Requires the closing head, with company, location and cash register, to be built
            // already, as ReceiptsToTaxo does before calling this.
            Cashregister cashregister = pAsCashPointClosing.head.company.location.cash_register;

            // The transaction gets only a head here, with no lines or payments of its own.
            Transaction retValue = new Transaction(pAsCashPointClosing);

            var transactionHead = TransactionConverter.ReceiptHeader2TransactionHead(pReport, cashregister);

            retValue.head = transactionHead;

            return retValue;
        }

        /// <summary>
        ///     gets the header information for a kasseabschluss Element from Company and Report
        /// </summary>
        private static Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Head.Head CreateCashPointClosingHead(FinancialReport pReport, Company pCompanyInfo)
        {
            if (pReport == null)
                throw new ArgumentNullException(nameof(pReport));

            long tempGetReceiptNumberFirst, tempGetReceiptNumberSecond;

            // With containing receipts, the range runs from the first contained receipt number to
            // the report's own number, e.g. receipts 101 to 150 under report 151 give 101 and 151.
            // Without them, both ends are the report's number.
            if (pReport.ContainingReceipts != null && pReport.ContainingReceipts.Count > 0)
            {
                tempGetReceiptNumberFirst = pReport.ContainingReceipts.ReceiptNumberFrom;
                tempGetReceiptNumberSecond = pReport.Header.ReceiptNumber;
            }
            else
            {
                tempGetReceiptNumberFirst = pReport.Header.ReceiptNumber;
                tempGetReceiptNumberSecond = pReport.Header.ReceiptNumber;
            }

            Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Head.Head returnValue = new Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Head.Head
            {
                company = pCompanyInfo,
                CreationDateAsDateTime = pReport.Header.DateTime,
                start_sequence_number = tempGetReceiptNumberFirst,
                end_sequence_number = tempGetReceiptNumberSecond
            };

            return returnValue;
        }
    }
}
