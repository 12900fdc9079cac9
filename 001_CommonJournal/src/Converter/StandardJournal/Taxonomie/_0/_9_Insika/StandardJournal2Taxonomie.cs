/*
 * Converts a standard journal into the taxonomy data model, producing one cash point closing per
 * financial report. Convert checks the parameter. Convert2Json then gathers taxpayer and register
 * info, orders the receipts and builds one Company that every closing head shares. ReceiptsToTaxo
 * groups the receipts by financial report. For each group it fills in the head, the INSIKA
 * security block from the report, and the transactions from TransactionConverter plus one for the
 * report itself. It adds a cash statement aggregated from those transactions. Before each group's
 * transactions are built, VatDefinitions is set to the shared cash register's definitions.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Common_Journal.Converter.General;
using Common_Journal.Converter.ResultParameter;
using Common_Journal.Converter.StandardJournal.Taxonomie._0._9_Insika.Transactions;
using Common_Journal.General.ISO;
using Common_Journal.General.Enumerals;
using Common_Journal.General.FileAccessTools;
using Common_Journal.General.General_ValueObjects.Journal;
using Common_Journal.General.TaxpayerInfo;
using Common_Journal.JournalModels;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.Security.InsikaSpecific;
using Common_Journal.JournalModels.General.Security.InsikaSpecific.Container.ThirdParty;
using Common_Journal.JournalModels.General.Security.InsikaSpecific.Info.Taxpayer;
using Common_Journal.JournalModels.StandardJournal.Current;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.FinancialReport;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.General.Adress;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Head;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Head.VatDefinition;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Security;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Transaction;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Verfahrensdokumentation;
using Ionic.Zip;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.General.Filter;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.General.Person;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Security.TIM;
using Common_Journal.General.Security;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.CashStatement;

namespace Common_Journal.Converter.StandardJournal.Taxonomie._0._9_Insika
{
    public class StandardJournal2Taxonomie : AJournalConverter
    {
        #region constructor

        /// <summary>
        /// The base receives the taxonomy 0.0.9 metadata as target and the standard-journal
        /// metadata as source. BaseMessage is then built from the resulting TargetModel and is
        /// later handed to InitMainProcess.
        /// </summary>
        public StandardJournal2Taxonomie()
            : base(
                Common_Journal.General.SingletonBase<DatamodelFactory>.Instance.GetMetadataByType(
                    FiscalDataModel.Taxonomie, "0.0.9"),
                Common_Journal.General.SingletonBase<DatamodelFactory>.Instance.GetMetadataByType(
                    FiscalDataModel.StandardJournal, ""))
        {
            BaseMessage = "Converting to " + TargetModel;
        }

        #endregion


        public string BaseMessage { get; set; }
        /// <summary>
        /// Set for each closing in ReceiptsToTaxo and passed on to TransactionConverter along with
        /// the receipts.
        /// </summary>
        private VatDefinitions VatDefinitions { get; set; }

        /// <summary>
        /// Rejects a missing source or a source that is not a StandardJournal before converting.
        /// ReportProcessEnded runs only after Convert2Json returns, so an exception there skips it.
        /// </summary>
        public override ConversionResult Convert(
            ConversionParameter pParameter)
        {
            if(pParameter == null)
                throw new ArgumentNullException("pParameter");
            if(pParameter.SourceModel == null)
                throw new ArgumentException("SourceModel is not set");
            if(!(pParameter.SourceModel is JournalModels.StandardJournal.Current.StandardJournal))
                throw new ArgumentException("SourceModel is from wrong datatype");

            ConversionResult ret = Convert2Json(pParameter);

            ReportProcessEnded();

            return ret;
        }

        private ConversionResult Convert2Json(ConversionParameter pParameter)
        {
            var standardJournal =
                pParameter.SourceModel as
                JournalModels.StandardJournal.Current.StandardJournal;

            if(standardJournal == null)
                return null;

            // A missing taxpayer info is replaced by an empty TaxpayerInfo, so the company builder
            // always gets an object. A missing register info, by contrast, aborts the conversion.
            TaxpayerInfo taxpayerInfo = null;

            if(standardJournal.TaxpayerInfo != null)
                taxpayerInfo = standardJournal.TaxpayerInfo;

            if(taxpayerInfo == null)
                taxpayerInfo = new TaxpayerInfo();

            RegisterInfo registerInfo = null;

            if(standardJournal.RegisterInfo != null)
                registerInfo = standardJournal.RegisterInfo;

            if(registerInfo == null)
                throw new ArgumentException("registerInfo is not set");

            ReceiptList receipts = standardJournal.Receipts;

            // The receipt count goes to InitMainProcess before the emptiness check. A journal with
            // no receipts therefore raises its exception after that call.
            InitMainProcess(BaseMessage, receipts.Count);

            if(receipts == null || receipts.Count < 1)
                throw new Exception("there are no receipts to export");

            // Receipts are ordered by date before the company info and the grouping are built from
            // them.
            receipts.OrderByDate();

            // Built once and shared by every closing head created in ReceiptsToTaxo.
            Company companyInfo = CreateCompanyInfo(taxpayerInfo,
                                                    pParameter.SourceModel.
                                                        RegisterInfo);

            TaxonomieJournalDataModel tax = ReceiptsToTaxo(receipts,
                                                           companyInfo,
                                                           pParameter.
                                                               SourceModel.
                                                               RegisterInfo);


            // ConversionTime captures Duration at this point, before SetMetadata runs.
            var retParam = new ConversionResult(pParameter)
                           {
                               ConversionTime = Duration,
                               Result = tax,
                               SourceModel = standardJournal
                           };

            // SetMetadata acts on the same model object already stored in retParam.Result, so its
            // changes show up in the returned result.
            if(tax != null)
                tax.SetMetadata();

            return retParam;
        }

        /// <summary>
        /// Copies only non-empty taxpayer fields, so an empty string leaves the company field
        /// untouched. The location's vat_id_number is different: it is copied from the taxpayer as
        /// is, whether empty or not. A location is created only when register info is present,
        /// which Convert2Json requires.
        /// </summary>
        private static Company CreateCompanyInfo(
            TaxpayerInfo pTaxPayerInfo,
            RegisterInfo pRegisterInfo)
        {
            var ret = new Company();
            if(pTaxPayerInfo != null)
            {
                if(pTaxPayerInfo.Adress != null)
                    ret.address = Adress2TaxoAdress(pTaxPayerInfo.Adress);
                if(!String.IsNullOrEmpty(pTaxPayerInfo.Name))
                    ret.name = pTaxPayerInfo.Name;
                if(!String.IsNullOrEmpty(pTaxPayerInfo.TaxpayerID))
                    ret.tax_number = pTaxPayerInfo.TaxpayerID;
                if(!String.IsNullOrEmpty(pTaxPayerInfo.VatID))
                    ret.vat_id_number = pTaxPayerInfo.VatID;
            }

            if(pRegisterInfo != null)
            {
                ret.location = CreateLocation(pRegisterInfo, pTaxPayerInfo);
                if(pTaxPayerInfo != null)
                    ret.location.vat_id_number = pTaxPayerInfo.VatID;
            }


            return ret;
        }

        /// <summary>
        /// The country is always DEU whatever the source address says. adress must be non-null,
        /// which both callers check before calling.
        /// </summary>
        private static Common_Journal.JournalModels.Taxonomie._0._BELREVAN.General.Adress.Adress Adress2TaxoAdress(Common_Journal.General.TaxpayerInfo.Adress adress)
        {
            var ret = new JournalModels.Taxonomie._0._BELREVAN.General.Adress.Adress()
                      {
                          CountryCodeAsEnum = CountryCode.DEU,
                          city = adress.City,
                          postal_code = adress.PostalCode,
                          street = adress.Street
                      };
            return ret;
        }

        /// <summary>
        /// The register name becomes the location name only when non-empty. A missing taxpayer
        /// address leaves address null.
        /// </summary>
        private static Location CreateLocation(
            RegisterInfo pCashregister,
            TaxpayerInfo pTaxPayerInfo)
        {
            var ret = new Location()
                      {
                          address = pTaxPayerInfo != null && pTaxPayerInfo.Adress != null
                                        ? Adress2TaxoAdress(pTaxPayerInfo.Adress)
                                        : null,
                          cash_register = RegisterInfo2Cashregister(pCashregister)
                      };
            if(!String.IsNullOrEmpty(pCashregister.Name))
                ret.name = pCashregister.Name;
            return ret;
        }

        /// <summary>
        /// Copies the non-empty register fields, then forms the id from the copied brand and serial
        /// joined by a space. For example, brand B and serial 42 give "B 42". vat_definitions
        /// starts empty here; this is the object ReceiptsToTaxo later hands to the transaction
        /// converter.
        /// </summary>
        private static Cashregister RegisterInfo2Cashregister(RegisterInfo pCashregister)
        {
            var ret = new Cashregister();
            if(!String.IsNullOrEmpty(pCashregister.CashregisterModel))
                ret.model = pCashregister.CashregisterModel;

            if(!String.IsNullOrEmpty(pCashregister.Brand))
                ret.brand = pCashregister.Brand;

            if(!String.IsNullOrEmpty(pCashregister.Serial))
                ret.serial_number = pCashregister.Serial;

            ret.id = ret.brand + " " + ret.serial_number;

            ret.software = new Software();
            if(!String.IsNullOrEmpty(pCashregister.SoftwareVersion))
                ret.software.version = pCashregister.SoftwareVersion;

            ret.vat_definitions = new VatDefinitions();

            return ret;
        }

        /// <summary>
        /// Throws with an empty parameter name when company info or receipts are missing. Each
        /// entry of the grouping yields one CashPointClosing, added in the dictionary's iteration
        /// order. A null grouping leaves CashPointClosings empty.
        /// </summary>
        private TaxonomieJournalDataModel ReceiptsToTaxo(
            ReceiptList pReceipts,
            Company pCompanyInfo,
            RegisterInfo pRegisterInfo)
        {
            if(pCompanyInfo == null || pReceipts == null)
            {
                throw new ArgumentNullException("");
            }

            var ret = new TaxonomieJournalDataModel(pRegisterInfo)
                      {
                          CashPointClosings = new List<CashPointClosing>()
                      };

            Dictionary<FinancialReport, ReceiptList> grouped =
                pReceipts.GroupByFinancialReport(1, true, true);

            if(grouped != null)
            {
                foreach(var entry in grouped)
                {
                    FinancialReport report = entry.Key;
                    ReceiptList receiptList = entry.Value;

                    // The closing number is the report's ReportID. taxonomy_version joins the
                    // metadata version's Major and Minor with a dot, for example 1 and 2 give
                    // "1.2".
                    var cashpointclosing = new CashPointClosing()
                                           {
                                               head =
                                                   CreateCashPointClosingHead
                                                   (
                                                   report,
                                                   pCompanyInfo),
                                               number = report.ReportID,
                                               taxonomy_version =
                                                   ret.
                                                   JournalDataModelMetadata.
                                                   Version.Major + "." +
                                                   ret.
                                                   JournalDataModelMetadata.
                                                   Version.Minor
                                           };


                    // The security block is taken from the report alone; the receipts in the group
                    // do not contribute to it.
                    cashpointclosing.security = ReportToSecurityElement(report);

                    // Every head holds the same pCompanyInfo, so this resolves to the same cash
                    // register, and so the same definitions object, for every closing. location is
                    // non-null because register info is required further up.
                    VatDefinitions =
                        cashpointclosing.head.company.location.
                            cash_register.vat_definitions;
                   
                    // The report's own transaction is appended after the receipt transactions, so
                    // the cash statement built next also aggregates it.
                    var transactions = TransactionConverter.CreateTransactionFromReceipts(receiptList, VatDefinitions, cashpointclosing);
                    transactions.Add(Report2Transaction(report, cashpointclosing));
                    cashpointclosing.transactions = transactions;
                    cashpointclosing.cash_statement = GenerateCashstatementFromTransactions(transactions);

                    ret.CashPointClosings.Add(cashpointclosing);
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns an empty Security when the report's security is not InsikaReportData. Otherwise
        /// it fills the TIM report from the INSIKA data, with date and time taken from the report
        /// header's end time. life_cycle and item_profile are fixed values here.
        /// </summary>
        private static Security ReportToSecurityElement(FinancialReport report)
        {
            var ret = new Security();
            var insikaSpecific = report.Security as InsikaReportData;
            
            if (insikaSpecific == null)
                return ret;

            ret = new Security()
                  {
                      SecurityTypeEnum = insikaSpecific.Type,
                      tim_params = new TimParams(),
                      tim_report = new TimReport()
                                   {
                                       tim_seq_no_transaction_first =
                                           insikaSpecific.
                                           StartTransactionNumber,
                                       tim_seq_no_transaction_last =
                                           insikaSpecific.
                                           EndTransactionNumber,
                                       life_cycle = 3,
                                       tim_seq_no_report =
                                           insikaSpecific.
                                           ReportSequenceNumber,
                                       tim_signatur =
                                           insikaSpecific.Signature != null
                                               ? insikaSpecific.Signature.
                                                     SignatureAsHexadecimalString
                                               : null,
                                       date =
                                           DateTime2TIMDate
                                           (report.Header.EndDateTime),
                                       time =
                                           DateTime2TimTime
                                           (report.Header.EndDateTime)
                                   }
                  };

            ret.tim_params.item_profile = 1;

            if(insikaSpecific.TIMInformation != null)
            {
                TimTaxpayerInformation taxpayerInformation =
                    insikaSpecific.TIMInformation.TaxpayerInformation;
                if(taxpayerInformation != null)
                {
                    ret.tim_params.tim_tp_id = taxpayerInformation.TIMTpID;
                    ret.tim_params.tim_tp_id_no =
                        taxpayerInformation.TIMIdentificationNumber;
                }
            }

            if(insikaSpecific.TIMInformation != null)
            {
                ret.tim_vat_addon = insikaSpecific.TIMInformation.VatAddon;

                if(insikaSpecific.TIMInformation.Certificate != null)
                    ret.tim_params.certificate =
                        insikaSpecific.TIMInformation.Certificate.
                            AsBase64String;
                ret.tim_params.tim_version = insikaSpecific.TIMInformation.
                                                 TIMVersionNumber.ToString();

                if(insikaSpecific.TIMInformation.Currency != null)
                    ret.tim_currency = insikaSpecific.TIMInformation.Currency.
                                           CurrencyCodeAsInt;
            }
            if(insikaSpecific.DeliveryNotes != null)
                ret.tim_report.tim_container_deliverynote =
                    insikaSpecific.DeliveryNotes;
            // A missing third-party container is replaced by an empty one, whereas missing
            // delivery notes leave that field unset.
            if(insikaSpecific.ThirdParty != null)
                ret.tim_report.tim_container_thirdparty =
                    insikaSpecific.ThirdParty;
            else
            {
                ret.tim_report.tim_container_thirdparty =
                    new ThirdPartyContainer();
            }

            // Each VAT container becomes integer fields. Both turnovers are multiplied by 100 and
            // truncated by the long cast, and the negative turnover then has its sign flipped. For
            // example, tim_turnover 12.345 gives 1234, and tim_turnover_negative 5.5 gives -550.
            // Flags become 1 or 0, and the rate is truncated to a long.
            if(insikaSpecific.Vats != null)
            {
                ret.tim_report.tim_container_vats =
                    new TimVatContainerList();
                foreach(
                    JournalModels.General.Security.InsikaSpecific.Container.
                        VatContainer.VATContainer vatContainer in insikaSpecific.Vats)
                {
                    var timVatContainer = new TimVatContainer()
                                          {
                                              id = vatContainer.id,
                                              tim_turnover =
                                                  (long)(vatContainer.tim_turnover *
                                                  100),
                                              tim_turnover_negative =
                                                  (long) (vatContainer.tim_turnover_negative * 100) * -1,
                                              tim_overflow =
                                                  vatContainer.tim_overflow
                                                      ? 1
                                                      : 0,
                                              tim_rate = (long) vatContainer.tim_rate,
                                              tim_vat_changed =
                                                  vatContainer.tim_vat_changed
                                                      ? 1
                                                      : 0
                                          };
                    ret.tim_report.tim_container_vats.Add(timVatContainer);
                }
            }

            if(insikaSpecific.Signature != null)
            {
                ret.tim_report.tim_signatur = insikaSpecific.Signature.
                    SignatureAsHexadecimalString;
            }

            return ret;
        }

        /// <summary>
        /// Formats hour and minute as four digits with leading zeros, for example 9:05 gives
        /// "0905". Seconds are dropped.
        /// </summary>
        private static string DateTime2TimTime(DateTime headerDateTime)
        {
            string hours = headerDateTime.Hour.ToString(CultureInfo.InvariantCulture);
            string minutes = headerDateTime.Minute.ToString(CultureInfo.InvariantCulture);
            if(hours.Length < 2)
            {
                hours = "0" + hours;
            }
            if(minutes.Length < 2)
            {
                minutes = "0" + minutes;
            }

            return hours + minutes;
        }

        /// <summary>
        /// Joins the year, a two-digit month and a two-digit day with no separators, so month 3 and
        /// day 7 add "0307" after the year. The year itself is not padded.
        /// </summary>
        private static string DateTime2TIMDate(DateTime headerDateTime)
        {
            string month = headerDateTime.Month.ToString(CultureInfo.InvariantCulture);
            if(month.Length < 2)
            {
                month = "0" + month;
            }
            string day = headerDateTime.Day.ToString(CultureInfo.InvariantCulture);
            if(day.Length < 2)
            {
                day = "0" + day;
            }
            string date = headerDateTime.Year + month + day;
            return date;
        }

        /// <summary>
        /// Aggregates business cases and payments over all transactions of the closing, including
        /// the transaction made from the report.
        /// </summary>
        private static JournalModels.Taxonomie._0._BELREVAN.CashStatement.CashStatement GenerateCashstatementFromTransactions(JournalModels.Taxonomie._0._BELREVAN.Transaction.Transactions pTransactions)
        {
            var ret = new JournalModels.Taxonomie._0._BELREVAN.CashStatement.CashStatement()
                      {
                          business_cases = pTransactions.GetAllAgreggatedBusinessCases(true),
                          payment = pTransactions.GetAllAggregatedPayments(true)
                      };
            return ret;
        }


        /// <summary>
        /// Turns the report into a transaction whose head TransactionConverter builds from the
        /// report's header and the closing's shared cash register.
        /// </summary>
        private static Transaction Report2Transaction(FinancialReport pReport, CashPointClosing pAsCashPointClosing)
        {
            Cashregister pCashregister = pAsCashPointClosing.head.company.location.cash_register;
            var ret = new Transaction(pAsCashPointClosing)
                      {
                          head =
                              TransactionConverter.
                              ReceiptHeader2TransactionHead(
                                  pReport, pCashregister)
                      };
            return ret;
        }






        /// <summary>
        /// With contained receipts, the range runs from their ReceiptNumberFrom to the report's own
        /// receipt number. For example, receipts from 101 and a report numbered 111 give 101 to
        /// 111. Without contained receipts, both ends are the report's number. The creation time is
        /// the report header's end time.
        /// </summary>
        private static Head CreateCashPointClosingHead(
            FinancialReport pReport,
            Company pCompanyInfo)
        {
            if(pReport == null)
                throw new ArgumentNullException("pReport");

            long startNumber = 0;
            long endNumber = 0;

            if(pReport.ContainingReceipts != null &&
               pReport.ContainingReceipts.Count > 0)
            {
                startNumber = pReport.ContainingReceipts.ReceiptNumberFrom;
                endNumber = pReport.Header.ReceiptNumber;
            }
            else
            {
                startNumber = pReport.Header.ReceiptNumber;
                endNumber = pReport.Header.ReceiptNumber;
            }

            var ret = new Head()
                      {
                          company = pCompanyInfo,
                          CreationDateAsDateTime = pReport.Header.EndDateTime,
                          start_sequence_number = startNumber,
                          end_sequence_number = endNumber
                      };

            return ret;
        }
    }
}
