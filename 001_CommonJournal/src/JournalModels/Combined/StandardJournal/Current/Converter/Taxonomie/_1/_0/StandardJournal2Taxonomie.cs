/*
 * Converts a StandardJournal into a TaxonomieJournalDataModel with one CashPointClosing per
 * financial report. Convert checks the parameter. Convert2Json builds one Company from the
 * taxpayer and register info and hands the date-ordered receipts to ReceiptsToTaxo. For each
 * report group, ReceiptsToTaxo builds a head, a TIM security block, the receipt transactions plus
 * one transaction for the report itself, and a cash statement aggregated from those transactions.
 * Every closing references the same Company, so the cash register's VatDefinitions object is the
 * one stored in the VatDefinitions property and passed to the transaction converter on each pass.
 * Post-processing runs on the finished model before it is returned.
 */
using System;
using System.Collections.Generic;
using Common_Journal.Converter.General;
using Common_Journal.Converter.ResultParameter;
using Common_Journal.General.ISO;
using Common_Journal.General.TaxpayerInfo;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.FinancialReport;
using Common_Journal.JournalModels.Combined.Taxonomie.Current;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.General.Adress;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.Head;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.Head.VatDefinition;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.Helper;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.Security;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.Security.TIM;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction;
using Common_Journal.JournalModels.General.Interpreter.JournalMetadata.Producer;
using Common_Journal.JournalModels.General.Security.InsikaSpecific;
using Common_Journal.JournalModels.General.Security.InsikaSpecific.Container.DeliveryNote;
using Common_Journal.JournalModels.General.Security.InsikaSpecific.Container.ThirdParty;
using Common_Journal.JournalModels.General.Security.InsikaSpecific.Container.VatContainer;
using Common_Journal.JournalModels.General.Security.InsikaSpecific.Info;
using Adress = Common_Journal.JournalModels.Combined.Taxonomie.Current.General.Adress.Adress;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Converter.Taxonomie._1._0
{
    /// <summary>
    /// Converts from StandardJournal to Taxonomie 1.0.0; the work is driven through Convert, with
    /// progress reported through the base class's InitMainProcess and ReportProcessEnded.
    /// </summary>
    public class StandardJournal2Taxonomie : AJournalConverter
    {
        #region ctor

        /// <summary>
        /// Target metadata is Taxonomie "1.0.0" and source metadata is the StandardJournal entry;
        /// BaseMessage is built after the base constructor has run, so TargetModel is already
        /// available to it.
        /// </summary>
        public StandardJournal2Taxonomie() : base(
            DatamodelFactory.GetMetadataByType(Common_Journal.General.Enumerals.FiscalDataModel.Taxonomie, "1.0.0"),
            DatamodelFactory.GetMetadataByType(Common_Journal.General.Enumerals.FiscalDataModel.StandardJournal, ""))
        {
            BaseMessage = "Converting to " + TargetModel;
        }

        #endregion

        #region props

        /// <summary>
        /// Holds the VatDefinitions of the cash register for the closing being built; it is set in
        /// ReceiptsToTaxo and passed to the transaction converter.
        /// </summary>
        private VatDefinitions VatDefinitions { get; set; }
        public string BaseMessage { get; set; }

        #endregion

        /// <summary>
        /// The guards run in this order: null parameter, missing source, wrong source type; only a
        /// Current.StandardJournal passes. ReportProcessEnded is reached only when Convert2Json
        /// returns normally, because any exception skips it.
        /// </summary>
        public override ConversionResult Convert(ConversionParameter pParameter)
        {
            if (pParameter == null)
            {
                throw new ArgumentNullException(nameof(pParameter));
            }

            if (pParameter.SourceModel == null)
            {
                throw new ArgumentException("SourceModel is not set");
            }

            if (!(pParameter.SourceModel is Current.StandardJournal))
            {
                throw new ArgumentException("SourceModel is from wrong datatype");
            }

            ConversionResult result = Convert2Json(pParameter);
            ReportProcessEnded();
            return result;
        }

        private ConversionResult Convert2Json(ConversionParameter pParameter)
        {
            if (pParameter == null)
            {
                return null;
            }
            Current.StandardJournal standardJournal = pParameter.SourceModel as Current.StandardJournal;
            if (standardJournal == null)
            {
                throw new ArgumentException("Source model cannot be null");
            }
            
            // A missing TaxpayerInfo is replaced by an empty one, so CreateCompanyInfo still runs
            // and the company gets little beyond what the register info supplies.
            TaxpayerInfo taxpayer = null;
            if(standardJournal.TaxpayerInfo != null)
            {
                
                taxpayer = standardJournal.TaxpayerInfo;
            }

            if (taxpayer == null)
            {
                taxpayer = new TaxpayerInfo();
            }
            // The data producer must be a RegisterInfo, because the cash register block depends on
            // it; any other producer type, or none, aborts the conversion.
            RegisterInfo registerInfo = standardJournal.GetDataProducer() as RegisterInfo;
            if (registerInfo == null)
            {
                throw new ArgumentException("registerInfo is not set");
            }
            var list = standardJournal.Receipts;

            // Progress is initialised with the receipt count; an empty list then throws, and
            // ReportProcessEnded is never called.
            this.InitMainProcess(this.BaseMessage, list.Count);

            if (list == null || list.Count < 1)
            {
                throw new Exception("there are no receipts to export");
            }
            // Receipts are ordered by date before the grouping below, and the call's return value
            // is not kept, so the grouping works on the list as OrderByDate leaves it.
            list.OrderByDate();
            // The Company is built once and is shared by every cash point closing head.
            Company companyInfo = CreateCompanyInfo(taxpayer, registerInfo);
            TaxonomieJournalDataModel taxonomieJournal = ReceiptsToTaxo(list, companyInfo, registerInfo);
            ConversionResult conversionResult = new ConversionResult(pParameter)
            {
                ConversionTime = Duration,
                ConvertedData = taxonomieJournal,
                SourceModel = standardJournal
            };
            // Post-processing runs after the result object is built; ConvertedData refers to the
            // same model, so the returned result carries the post-processed data.
            if (taxonomieJournal != null)
            {
                taxonomieJournal.DoPostProcessing();
            }
            return conversionResult;
        }

        /// <summary>
        /// Only non-empty taxpayer strings are copied onto the company, but the location's
        /// vat_id_number is copied as is, so an empty VatID reaches the location and not the
        /// company. A location exists only when register info is given, and its address always
        /// comes from CreateStandardAdress, never from the taxpayer address.
        /// </summary>
        private static Company CreateCompanyInfo(TaxpayerInfo pTaxPayerInfo, RegisterInfo pRegisterInfo)
        {
            Company companyInfo = new Company();
            if (pTaxPayerInfo != null)
            {
                if (pTaxPayerInfo.Adress != null)
                {
                    companyInfo.address = Adress2TaxoAdress(pTaxPayerInfo.Adress);
                }

                if (!string.IsNullOrEmpty(pTaxPayerInfo.Name))
                {
                    companyInfo.name = pTaxPayerInfo.Name;
                }

                if (!string.IsNullOrEmpty(pTaxPayerInfo.TaxpayerID))
                {
                    companyInfo.tax_number = pTaxPayerInfo.TaxpayerID;
                }

                if (!string.IsNullOrEmpty(pTaxPayerInfo.VatID))
                {
                    companyInfo.vat_id_number = pTaxPayerInfo.VatID;
                }
            }
            if (pRegisterInfo != null)
            {
                companyInfo.location = CreateLocation(pRegisterInfo);
                if (pTaxPayerInfo != null)
                {
                    companyInfo.location.vat_id_number = pTaxPayerInfo.VatID;
                }
            }

            return companyInfo;
        }

        /// <summary>
        /// Copies the taxpayer address into the taxonomy address type field by field; the caller
        /// has already checked that pAdress is not null.
        /// </summary>
        private static Adress Adress2TaxoAdress(Common_Journal.General.TaxpayerInfo.Adress pAdress)
        {
            return new Adress()
            {
                CountryCodeAsEnum = pAdress.CountryCodeAsEnum,
                city = pAdress.City,
                postal_code = pAdress.PostalCode,
                street = pAdress.Street
            };
        }

        private static Location CreateLocation(RegisterInfo pCashregister)
        {
            return new Location()
            {
                address = CreateStandardAdress(),
                cash_register = RegisterInfo2Cashregister(pCashregister)
            };
        }

        /// <summary>
        /// Model and serial are set only when non-empty. The register id copies serial_number after
        /// that step. The software brand reuses the manufacturer string, so brand and
        /// software.brand always match. A fresh, empty VatDefinitions is attached here, and
        /// ReceiptsToTaxo later hands this same instance to the transaction converter.
        /// </summary>
        private static Cashregister RegisterInfo2Cashregister(RegisterInfo pCashregister)
        {
            Cashregister retval = new Cashregister();
            if (!string.IsNullOrEmpty(pCashregister.CashregisterModel))
            {
                retval.model = pCashregister.CashregisterModel;
            }

            retval.brand = pCashregister.Manufacturer.ToString();
            if (!string.IsNullOrEmpty(pCashregister.Serial))
            {
                retval.serial_number = pCashregister.Serial;
            }

            retval.id = retval.serial_number;
            retval.software = new Software()
            {
                brand = retval.brand
            };

            if (pCashregister.SoftwareVersion != null)
            {
                retval.software.version = pCashregister.SoftwareVersion.ToString();
            }

            retval.vat_definitions = new VatDefinitions();

            return retval;
        }

        /// <summary>
        /// Returns a new address with fixed values on each call, so every location gets this
        /// content whatever the taxpayer data says.
        /// </summary>
        private static Adress CreateStandardAdress()
        {
            return new Adress
            {
                CountryCodeAsEnum = CountryCode.DEU,
                postal_code = "12344",
                street = "Beispielstraße 1",
                city = "BeispielStadt"
            };
        }

        /// <summary>
        /// Each report from GroupByFinancialReport becomes one CashPointClosing, in dictionary
        /// enumeration order; a null grouping yields a model with an empty closing list.
        /// </summary>
        private TaxonomieJournalDataModel ReceiptsToTaxo(ReceiptList pReceipts, Company pCompanyInfo,
            RegisterInfo pRegisterInfo)
        {
            if (pCompanyInfo == null || pReceipts == null)
            {
                throw new ArgumentNullException("");
            }

            TaxonomieJournalDataModel taxonomieJournalDataModel = new TaxonomieJournalDataModel
            {
                CashPointClosings = new List<CashPointClosing>()
            };

            Dictionary<FinancialReport, ReceiptList> reportSortedIntoList =
                pReceipts.GroupByFinancialReport(1, true, true);
            if (reportSortedIntoList != null)
            {
                foreach (KeyValuePair<FinancialReport, ReceiptList> pair in reportSortedIntoList)
                {
                    FinancialReport report = pair.Key;
                    ReceiptList receiptList = pair.Value;
                    
                    CashPointClosing cashPointClosing = new CashPointClosing()
                    {
                        head = CreateCashPointClosingHead(report, pRegisterInfo, pCompanyInfo),
                        number = report.ReportID,
                        taxonomy_version = taxonomieJournalDataModel.JournalDataModelMetadata.GetVersionAsString()
                    };
                    // This replaces the version string set in the initializer above, so the stored
                    // taxonomy_version is the formatter's conversion of the metadata version.
                    cashPointClosing.taxonomy_version =
                        TaxonomieFormatter.SoftwareVersion2TaxonomyVersion(taxonomieJournalDataModel.JournalDataModelMetadata
                            .Version);
                    cashPointClosing.security = ReportToSecurityElement(report);

                    // Every head references the one shared Company, so this is the same
                    // VatDefinitions instance on every pass.
                    VatDefinitions = cashPointClosing.head.company.location.cash_register.vat_definitions;
                    cashPointClosing.transactions = new Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.Transactions();
                    // The converter receives the closing itself and the shared VatDefinitions; the
                    // collection it returns replaces the empty one assigned just before.
                    Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.Transactions transactions = Transactions.TransactionConverter.CreateTransactionFromReceipts(receiptList, VatDefinitions, cashPointClosing);
                    // The report is appended after the receipt transactions as a transaction of
                    // its own, so the cash statement below covers it too.
                    transactions.Add(Report2Transaction(report, cashPointClosing));
                    cashPointClosing.transactions = transactions;

                    cashPointClosing.cash_statement = GenerateCashstatementFromTransactions(transactions);
                    
                    taxonomieJournalDataModel.CashPointClosings.Add(cashPointClosing);
                }
            }

            return taxonomieJournalDataModel;
        }


        /// <summary>
        /// Only reports whose Security is InsikaReportData get a security element; any other or
        /// missing security gives null. The element always holds exactly one TIM module and one TIM
        /// report.
        /// </summary>
        private static Security ReportToSecurityElement(FinancialReport pReport)
        {

            InsikaReportData timReportdata = pReport.Security as InsikaReportData;

            if (timReportdata == null)
            {
                return null;
            } 
            Security security = new Security
            {
                SecurityTypeEnum = GeneralSecurityType2TaxoSecurityType(timReportdata.Type),
                tim_modules = new List<TimModule>(),
                tim_reports = new List<TimReport>(),
                version = 1
                
            };
            TimModule timModule = TimInformation2TimModule(timReportdata.TIMInformation);
            TimReport timReport = InsikaReportData2TIMReport(timReportdata, pReport.Header.DateTime);
            security.tim_modules.Add(timModule);
            security.tim_reports.Add(timReport);
            security.tim_currency = 978;
            return security;

        }

        /// <summary>
        /// TIM is the only supported type; any other value throws ArgumentOutOfRangeException,
        /// which aborts the whole conversion.
        /// </summary>
        private static SecurityType GeneralSecurityType2TaxoSecurityType(Common_Journal.JournalModels.General.Security.SecurityType type)
        {
            switch (type)
            {
                case JournalModels.General.Security.SecurityType.TIM:
                    return SecurityType.insika;
                default:
                    throw new ArgumentOutOfRangeException(nameof(type));
            }
            
        }

       

        /// <summary>
        /// Transaction range, report sequence number, signature and timestamp come straight from
        /// the report data and the report date. Delivery-note, third-party and VAT containers are
        /// added only when the source has them.
        /// </summary>
        private static TimReport InsikaReportData2TIMReport(InsikaReportData pTimReportData, DateTime pDateOfReport)
        {
            TimReport timReport = new TimReport
            {
                tim_seq_no_transaction_first = pTimReportData.StartTransactionNumber,
                tim_seq_no_transaction_last = pTimReportData.EndTransactionNumber,
                //isn't specified
                tim_life_cycle = 3,
                tim_seq_no_report = pTimReportData.ReportSequenceNumber,
                tim_signature = pTimReportData.Signature?.ToBase64String(),
                timestamp = DateTimeToTimeStamp(pDateOfReport)
            };
           
            if (pTimReportData.DeliveryNotes != null)
            {
                timReport.tim_container_deliverynote =
                    Convert2DeliveryNoteContainer(pTimReportData.DeliveryNotes);
            }
            if (pTimReportData.ThirdParty != null)
            {
                timReport.tim_container_thirdparty =
                    Convert2ThirdPartyContainer(pTimReportData.ThirdParty);
            }

            if (pTimReportData.Vats != null)
            {
                timReport.tim_container_vats = new TimVatContainerList();
                foreach (VATContainer vatContainer in pTimReportData.Vats)
                {

                    TimVatContainer taxoVatContainer = new TimVatContainer
                    {
                        id = vatContainer.id,
                        tim_turnover = vatContainer.tim_turnover,
                        tim_turnover_negative = vatContainer.tim_turnover_negative * (-1),
                        tim_turnover_overflow = vatContainer.tim_overflow,
                        tim_turnover_vat_rate = vatContainer.tim_rate,
                        tim_turnover_vat_changed = vatContainer.tim_vat_changed
                    };
                    timReport.tim_container_vats.Add(taxoVatContainer);
                }    
                 
            }

            if (pTimReportData.Signature != null)
            {
                timReport.tim_signature = pTimReportData.Signature.ToBase64String();
            }

            // The taxpayer id pair is copied onto the report as well as onto the module built by
            // TimInformation2TimModule.
            if (pTimReportData.TIMInformation != null && pTimReportData.TIMInformation.TaxpayerInformation != null)
            {
                timReport.tim_tp_id = pTimReportData.TIMInformation.TaxpayerInformation.TIMTpID;
                timReport.tim_tp_id_no = pTimReportData.TIMInformation.TaxpayerInformation.TIMIdentificationNumber;
            }
            return timReport;
        }

        private static TimContainerDeliveryNote Convert2DeliveryNoteContainer(
            DeliveryNote pContainer)
        {
            return new TimContainerDeliveryNote
            {
                tim_turnover = pContainer.Turnover,
                tim_turnover_counter = pContainer.Counter,
                tim_turnover_overflow = pContainer.Overflow
            };
        }

        private static TimContainerThirdParty Convert2ThirdPartyContainer(
            ThirdPartyContainer pContainer)
        {
            return new TimContainerThirdParty()
            {
                tim_turnover = pContainer.Turnover,
                tim_turnover_counter = pContainer.Counter,
                tim_turnover_overflow = pContainer.Overflow
            };
        }

        /// <summary>
        /// A null TIMInformation yields an empty module with item_profile left unset. Otherwise
        /// item_profile is 1, and the other fields are filled only when their sources are present.
        /// </summary>
        private static TimModule TimInformation2TimModule(TIMInformation pTimInformation)
        {
            TimModule moduleInformation = new TimModule();
            if (pTimInformation == null)
            {
                return moduleInformation;
            }
            moduleInformation.item_profile = 1;
            if (pTimInformation.TaxpayerInformation != null)
            {
                var timInformation = pTimInformation.TaxpayerInformation;
                if (timInformation != null)
                {
                    moduleInformation.tim_tp_id = timInformation.TIMTpID;
                    moduleInformation.tim_tp_id_no = timInformation.TIMIdentificationNumber;
                }
            }

            if (pTimInformation.Certificate != null)
            {
                moduleInformation.certificate = pTimInformation.Certificate.AsBase64String;
            }

            if (pTimInformation.TIMVersionNumber != null)
            {
                // The version gets the prefix "V.", so a version whose string form is 2.1 becomes
                // "V.2.1".
                moduleInformation.tim_version = "V." + pTimInformation.TIMVersionNumber?.ToString();
            }

            return moduleInformation;
        }

        private static string DateTimeToTimeStamp(DateTime endDateTime)
        {
          return  TaxonomieFormatter.DateToTaxoTimestamp(endDateTime);
        }

        /// <summary>
        /// Business cases and payments are aggregated over all transactions of the closing,
        /// including the one built from the report.
        /// </summary>
        private static Combined.Taxonomie.Current.CashStatement.CashStatement GenerateCashstatementFromTransactions(Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.Transactions pTransactions)
        {
            return new Combined.Taxonomie.Current.CashStatement.CashStatement()
            {
                business_cases = pTransactions.GetAllAgreggatedBusinessCases(true),
                payment = pTransactions.GetAllAggregatedPayments(true)
            };
        }

        /// <summary>
        /// Only the head is set here; the transaction converter builds it from the report header
        /// within the given closing.
        /// </summary>
        private static Transaction Report2Transaction(FinancialReport pReport, CashPointClosing pAsCashPointClosing)
        {
            Transaction transactionAsReport = new Transaction(pAsCashPointClosing)
            {
                head = Transactions.TransactionConverter.ReceiptHeader2TransactionHead(pReport, pAsCashPointClosing)
            };
           

            return transactionAsReport;
        }

        /// <summary>
        /// Sequence numbers span the report's containing receipts when there are any: receipts 101
        /// to 150 give 101..150. A report without containing receipts uses its own receipt number
        /// for both ends, for example 151..151. The creation date is the report header's date.
        /// </summary>
        private static Common_Journal.JournalModels.Combined.Taxonomie.Current.Head.Head CreateCashPointClosingHead(FinancialReport pReport,
            RegisterInfo pCashregister, Company pCompanyInfo)
        {
            if (pReport == null)
            {
                throw new ArgumentNullException(nameof(pReport));
            }

            long start;
            long end;
            if (pReport.ContainingReceipts != null && pReport.ContainingReceipts.Count > 0)
            {
                start = pReport.ContainingReceipts.ReceiptNumberFrom;
                end = pReport.ContainingReceipts.ReceiptNumberUntil;
            }
            else
            {
                start = pReport.Header.ReceiptNumber;
                end = pReport.Header.ReceiptNumber;
            }

            return new Common_Journal.JournalModels.Combined.Taxonomie.Current.Head.Head
            {
                company = pCompanyInfo,
                CreationDateAsDateTime = pReport.Header.DateTime,
                start_sequence_number = start,
                end_sequence_number = end
            };
        }
    }
}
