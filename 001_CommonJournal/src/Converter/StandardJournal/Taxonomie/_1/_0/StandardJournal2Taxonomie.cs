/*
 * Converts a standard journal into the taxonomy journal data model, one cash point closing per
 * financial report. Convert checks the parameter. Convert2Json resolves taxpayer and register
 * info, sorts the receipts by date and builds a single Company record. ReceiptsToTaxo then groups
 * the receipts by financial report and fills each closing with a head, INSIKA security data, the
 * receipts' transactions plus one transaction for the report, and a cash statement aggregated from
 * those transactions. The VatDefinitions property is the only instance state a closing uses. It is
 * reset for every closing to that closing's register vat_definitions and handed to the transaction
 * converter. Progress goes through the base class's InitMainProcess and ReportProcessEnded.
 */
namespace Common_Journal.Converter.StandardJournal.Taxonomie._1._0
{
    #region using

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Common_Journal.Converter.General;
    using Common_Journal.Converter.ResultParameter;
    using Common_Journal.General.ISO;
    using JournalModels.General.Security.InsikaSpecific;
    using JournalModels.General.Security.InsikaSpecific.Container.DeliveryNote;
    using JournalModels.General.Security.InsikaSpecific.Container.ThirdParty;
    using JournalModels.General.Security.InsikaSpecific.Info;
    using JournalModels.General.Security.InsikaSpecific.Info.Taxpayer;
    using JournalModels.StandardJournal.Current.Receipt.General;
    using JournalModels.Taxonomie.Current.General.Adress;
    using JournalModels.Taxonomie.Current.Head;
    using JournalModels.Taxonomie.Current.Head.VatDefinition;
    using JournalModels.Taxonomie.Current.Helper;
    using JournalModels.Taxonomie.Current.Security;
    using JournalModels.Taxonomie.Current.Transaction;
    using DatamodelFactory = JournalModels.DatamodelFactory;
    using Enumerals = Common_Journal.General.Enumerals;
    using TaxpayerInfo = Common_Journal.General.TaxpayerInfo.TaxpayerInfo;
    using TaxpayerAdress = Common_Journal.General.TaxpayerInfo.Adress;
    using CashPointClosing = JournalModels.Taxonomie.Current.CashPointClosing;
    using TaxonomieJournalDataModel = JournalModels.Taxonomie.Current.TaxonomieJournalDataModel;
    using StandardJournalConverter = JournalModels.StandardJournal.Current.StandardJournal;
    using TaxonomieRegisterInfo = JournalModels.General.RegisterInfo;
    using TaxoCashStatement = JournalModels.Taxonomie.Current.CashStatement.CashStatement;
    using TaxoTransactions = JournalModels.Taxonomie.Current.Transaction.Transactions;
    using Security = JournalModels.Taxonomie.Current.Security.Security;
    using TimModule = JournalModels.Taxonomie.Current.Security.TIM.TimModule;
    using TimContainerDeliveryNote = JournalModels.Taxonomie.Current.Security.TIM.TimContainerDeliveryNote;
    using TimContainerThirdParty = JournalModels.Taxonomie.Current.Security.TIM.TimContainerThirdParty;
    using TimVatContainer = JournalModels.Taxonomie.Current.Security.TIM.TimVatContainer;
    using TimVatContainerList = JournalModels.Taxonomie.Current.Security.TIM.TimVatContainerList;
    using TimReport = JournalModels.Taxonomie.Current.Security.TIM.TimReport;
    using FinancialReport = JournalModels.StandardJournal.Current.Receipt.Report.FinancialReport.FinancialReport;
    #endregion

    public class StandardJournal2Taxonomie : AJournalConverter
    {
        /// <summary>
        /// Reassigned for each closing in ReceiptsToTaxo to the same instance that sits at
        /// head.company.location.cash_register.vat_definitions. The transaction converter gets that
        /// instance, so it reads and writes the list stored in the closing.
        /// </summary>
        private VatDefinitions VatDefinitions { get; set; }

        #region Constructor

        /// <summary>
        /// The target metadata is Taxonomie "1.0.0" and the source is StandardJournal with an empty
        /// version string. BaseMessage is composed in the body, after the base constructor has run,
        /// so it can include TargetModel.
        /// </summary>
        public StandardJournal2Taxonomie()
            : base(
                DatamodelFactory.Instance.GetMetadataByType(Enumerals.FiscalDataModel.Taxonomie, "1.0.0"),
                DatamodelFactory.Instance.GetMetadataByType(Enumerals.FiscalDataModel.StandardJournal, ""))
        {
            BaseMessage = "Converting to " + TargetModel;
        }

        public string BaseMessage { get; set; }

        #endregion

        #region implemented abstract members of AJournalConverter

        /// <summary>
        /// The checks run in order: a null parameter throws ArgumentNullException, a missing source
        /// model throws ArgumentException, and a source of another type throws ArgumentException.
        /// ReportProcessEnded runs only when Convert2Json returns; any exception thrown inside it
        /// skips that call.
        /// </summary>
        public override ConversionResult Convert(ConversionParameter pParameter)
        {
            if (pParameter == null)
            {
                throw new ArgumentNullException("pParameter");
            }

            if (pParameter.SourceModel == null)
            {
                throw new ArgumentException("SourceModel is not set");
            }

            if (!(pParameter.SourceModel is StandardJournalConverter))
            {
                throw new ArgumentException("SourceModel is from wrong datatype");
            }

            ConversionResult result = Convert2Json(pParameter);
            ReportProcessEnded();

            return result;
        }

        #endregion

        #region Receipt2Json

        /// <summary>
        /// Missing taxpayer info is replaced by an empty TaxpayerInfo so the conversion can go on.
        /// Missing register info throws, because the location, cash register and VAT definitions of
        /// every closing are built from it.
        /// </summary>
        private ConversionResult Convert2Json(ConversionParameter pParameter)
        {
            var standardJournal = pParameter.SourceModel as StandardJournalConverter;

            if (standardJournal == null)
            {
                throw new ArgumentException("Source model cannot be null");
            }

            TaxpayerInfo taxPayerinfo = null;

            if (standardJournal.TaxpayerInfo != null)
            {
                taxPayerinfo = standardJournal.TaxpayerInfo;
            }

            if (taxPayerinfo == null)
            {
                taxPayerinfo = new TaxpayerInfo();
            }

            TaxonomieRegisterInfo registerInfo = null;

            if (standardJournal.RegisterInfo != null)
            {
                registerInfo = standardJournal.RegisterInfo;
            }

            if (registerInfo == null)
            {
                throw new ArgumentException("registerInfo is not set");
            }

            ReceiptList receipts = standardJournal.Receipts;
            // Progress is initialised before the empty check, with a count of 0 when the list is
            // null. So an empty journal starts the progress and then throws.
            InitMainProcess(BaseMessage, receipts == null ? 0 : receipts.Count);

            if (receipts == null || receipts.Count < 1)
            {
                throw new Exception("there are no receipts to export");
            }

            // The return value is not used, so the call acts on the list itself. Sorting happens
            // before grouping, so receipts reach GroupByFinancialReport in date order.
            receipts.OrderByDate();

            // pParameter.SourceModel is the same object as standardJournal, so this RegisterInfo
            // is the one already checked for null above.
            Company companyInfo = CreateCompanyInfo(taxPayerinfo, pParameter.SourceModel.RegisterInfo);
            TaxonomieJournalDataModel newDataModel = ReceiptsToTaxo(receipts, companyInfo, pParameter.SourceModel.RegisterInfo);

            // ConversionTime takes Duration at this point, before SetMetadata runs and before
            // Convert calls ReportProcessEnded.
            var conversionResult = new ConversionResult(pParameter)
                                       {
                                           ConversionTime = Duration,
                                           Result = newDataModel,
                                           SourceModel = standardJournal
                                       };

            if (newDataModel != null)
            {
                newDataModel.SetMetadata();
            }

            return conversionResult;
        }

        /// <summary>
        /// Taxpayer strings are copied only when non-empty, so an empty name or ID leaves the
        /// Company default in place. A location is created only when register info is present. Its
        /// vat_id_number is copied without an emptiness check, so it can end up null or empty.
        /// </summary>
        private static Company CreateCompanyInfo(TaxpayerInfo pTaxPayerInfo, TaxonomieRegisterInfo pRegisterInfo)
        {
            var company = new Company();

            if (pTaxPayerInfo != null)
            {
                if (pTaxPayerInfo.Adress != null)
                {
                    company.address = Adress2TaxoAdress(pTaxPayerInfo.Adress);
                }

                if (!string.IsNullOrEmpty(pTaxPayerInfo.Name))
                {
                    company.name = pTaxPayerInfo.Name;
                }

                if (!string.IsNullOrEmpty(pTaxPayerInfo.TaxpayerID))
                {
                    company.tax_number = pTaxPayerInfo.TaxpayerID;
                }

                if (!string.IsNullOrEmpty(pTaxPayerInfo.VatID))
                {
                    company.vat_id_number = pTaxPayerInfo.VatID;
                }
            }

            if (pRegisterInfo != null)
            {
                company.location = CreateLocation(pRegisterInfo);

                if (pTaxPayerInfo != null)
                {
                    company.location.vat_id_number = pTaxPayerInfo.VatID;
                }
            }

            return company;
        }

        /// <summary>
        /// A plain field copy. The only caller checks pAdress for null first.
        /// </summary>
        private static Adress Adress2TaxoAdress(TaxpayerAdress pAdress)
        {
            var adress = new Adress
                             {
                                 CountryCodeAsEnum = pAdress.CountryCodeAsEnum,
                                 city = pAdress.City,
                                 postal_code = pAdress.PostalCode,
                                 street = pAdress.Street
                             };

            return adress;
        }

        /// <summary>
        /// The location address always comes from CreateStandardAdress and never from the
        /// taxpayer's address, which goes on the company instead. The name is set only when the
        /// register name is non-empty.
        /// </summary>
        private static Location CreateLocation(TaxonomieRegisterInfo pCashregister)
        {
            var location = new Location
            {
                address = CreateStandardAdress(),
                cash_register = RegisterInfo2Cashregister(pCashregister)
            };

            if (!string.IsNullOrEmpty(pCashregister.Name))
            {
                location.name = pCashregister.Name;
            }

            return location;
        }

        /// <summary>
        /// The id is always copied from serial_number, so it stays null when the serial is empty.
        /// The software brand reuses the register brand. vat_definitions starts as a new empty list
        /// per register, and ReceiptsToTaxo later exposes that list through the VatDefinitions
        /// property.
        /// </summary>
        private static Cashregister RegisterInfo2Cashregister(TaxonomieRegisterInfo pCashregister)
        {
            var cashRegister = new Cashregister();

            if (!string.IsNullOrEmpty(pCashregister.CashregisterModel))
            {
                cashRegister.model = pCashregister.CashregisterModel;
            }

            if (!string.IsNullOrEmpty(pCashregister.Brand))
            {
                cashRegister.brand = pCashregister.Brand;
            }

            if (!string.IsNullOrEmpty(pCashregister.Serial))
            {
                cashRegister.serial_number = pCashregister.Serial;
            }

            cashRegister.id = cashRegister.serial_number;

            cashRegister.software = new Software {brand = cashRegister.brand};
            if (!string.IsNullOrEmpty(pCashregister.SoftwareVersion))
            {
                cashRegister.software.version = pCashregister.SoftwareVersion;
            }

            cashRegister.vat_definitions = new VatDefinitions();

            return cashRegister;
        }

        /// <summary>
        /// Returns a new Adress with fixed values on each call, so no two locations share an
        /// instance.
        /// </summary>
        private static Adress CreateStandardAdress()
        {
            var adress = new Adress
                             {
                                 CountryCodeAsEnum = CountryCode.DEU,
                                 postal_code = "12344",
                                 street = "Beispielstraße 1",
                                 city = "BeispielStadt"
                             };

            return adress;
        }
        

        #region receipts to taxo

        /// <summary>
        /// Each key and value pair of the grouping becomes one closing, in the dictionary's
        /// enumeration order. A null mapping gives a model with an empty CashPointClosings list.
        /// The chain head.company.location.cash_register needs the location that CreateCompanyInfo
        /// sets only when register info exists, and Convert2Json guarantees that.
        /// </summary>
        private TaxonomieJournalDataModel ReceiptsToTaxo(ReceiptList pReceipts, Company pCompanyInfo,
                                                         TaxonomieRegisterInfo pRegisterInfo)
        {
            if (pCompanyInfo == null || pReceipts == null)
            {
                // A missing company or receipt list throws ArgumentNullException with an empty
                // parameter name.
                throw new ArgumentNullException("");
            }

            var newDataModel = new TaxonomieJournalDataModel(pRegisterInfo)
            {
                CashPointClosings = new List<CashPointClosing>()
            };

            Dictionary<FinancialReport, ReceiptList> receiptReportMapping = pReceipts.GroupByFinancialReport(1, true, true);

            if (receiptReportMapping != null)
            {
                foreach (var mapping in receiptReportMapping)
                {
                    FinancialReport report = mapping.Key;
                    ReceiptList receipts = mapping.Value;

                    var asCashPointClosing = new JournalModels.Taxonomie.Current.CashPointClosing
                    {
                        head = CreateCashPointClosingHead(report, pRegisterInfo, pCompanyInfo),
                        number = report.ReportID,
                        taxonomy_version = newDataModel.JournalDataModelMetadata.GetVersionAsString()
                    };

                    // Overwrites the version string set in the initializer, so the value derived
                    // from the metadata Version through SoftwareVersion2TaxonomyVersion is the one
                    // kept.
                    asCashPointClosing.taxonomy_version =
                        TaxonomieFormatter.SoftwareVersion2TaxonomyVersion(
                            newDataModel.JournalDataModelMetadata.Version);

                    // Stays null when the report's security data is not InsikaReportData.
                    asCashPointClosing.security = ReportToSecurityElement(report);

                    // Must be set before the transaction converter runs below, since the converter
                    // is given this property.
                    VatDefinitions = asCashPointClosing.head.company.location.cash_register.vat_definitions;

                    asCashPointClosing.transactions = new TaxoTransactions();
                    //create transactions

                    TaxoTransactions transactions =
                        Transactions.TransactionConverter.CreateTransactionFromReceipts(
                            receipts, VatDefinitions, asCashPointClosing);

                    //add one transaction concerning processdata sent on cashpointopening or -closing
                    transactions.Add(Report2Transaction(report, asCashPointClosing));

                    // Replaces the empty list set a few lines earlier. The report's own
                    // transaction sits after all receipt transactions, since it is added last.
                    asCashPointClosing.transactions = transactions;

                    // The cash statement is aggregated from the final transaction list, which
                    // includes the report transaction added just above.
                    asCashPointClosing.cash_statement = GenerateCashstatementFromTransactions(transactions);

                    newDataModel.CashPointClosings.Add(asCashPointClosing);
                }
            }

            return newDataModel;
        }

        #endregion

        #region ReportToSecurity

        /// <summary>
        /// Returns null unless the report carries InsikaReportData. Otherwise it builds version 1
        /// security with exactly one TIM module and one TIM report, and the report is stamped with
        /// the financial report's end time.
        /// </summary>
        private static Security ReportToSecurityElement(FinancialReport pReport)
        {
            var insikaReportData = pReport.Security as InsikaReportData;
            if (insikaReportData == null)
            {
                return null;
            }

            var convertedSecurity = new Security
            {
                SecurityTypeEnum = GeneralSecurityType2TaxoSecurityType(insikaReportData.Type),
                tim_modules = new List<TimModule>(),
                tim_reports = new List<TimReport>(),
                version = 1
            };

            TimModule module = TimInformation2TimModule(insikaReportData.TIMInformation);
            TimReport report = InsikaReportData2TIMReport(insikaReportData, pReport.Header.EndDateTime);

            convertedSecurity.tim_modules.Add(module);
            convertedSecurity.tim_reports.Add(report);
            convertedSecurity.tim_currency = 978;
            return convertedSecurity;
        }

        /// <summary>
        /// Only TIM maps, to insika. Other throws NotSupportedException, and any other value throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private static SecurityType GeneralSecurityType2TaxoSecurityType(
            JournalModels.General.Security.SecurityType type)
        {
            switch (type)
            {
                case JournalModels.General.Security.SecurityType.Other:
                    throw new NotSupportedException();
                case JournalModels.General.Security.SecurityType.TIM:
                    return SecurityType.insika;
                default:
                    throw new ArgumentOutOfRangeException("type");
            }
        }

        /// <summary>
        /// The timestamp comes from the date passed in, which the caller takes from the report
        /// header's end time. The VAT, delivery-note and third-party containers are filled only
        /// when their source is non-null. The taxpayer IDs are set only when both TIMInformation
        /// and its TaxpayerInformation exist.
        /// </summary>
        private static TimReport InsikaReportData2TIMReport(InsikaReportData pTimReportData, DateTime pDateOfReport)
        {
            // Signature is only read here when it is set, like the guarded assignment further
            // down.
            var tim = new TimReport
            {
                tim_seq_no_transaction_first = pTimReportData.StartTransactionNumber,
                tim_seq_no_transaction_last = pTimReportData.EndTransactionNumber,
                tim_life_cycle = 3,
                tim_seq_no_report = pTimReportData.ReportSequenceNumber,
                tim_signature = pTimReportData.Signature != null ? pTimReportData.Signature.ToBase64String() : null,
                timestamp = DateTimeToTimeStamp(pDateOfReport)
            };

            if (pTimReportData.DeliveryNotes != null)
            {
                tim.tim_container_deliverynote = Convert2DeliveryNoteContainer(pTimReportData.DeliveryNotes);
            }

            if (pTimReportData.ThirdParty != null)
            {
                tim.tim_container_thirdparty = Convert2ThirdPartyContainer(pTimReportData.ThirdParty);
            }

            if (pTimReportData.Vats != null)
            {
                tim.tim_container_vats = new TimVatContainerList();
                foreach (var con in pTimReportData.Vats)
                {
                    // The negative turnover is multiplied by -1, so a stored 25.00 becomes -25.00.
                    // Overflow, rate and the changed flag are copied under the taxonomy field
                    // names.
                    var taxoCon = new TimVatContainer
                    {
                        id = con.id,
                        tim_turnover = con.tim_turnover,
                        tim_turnover_negative = con.tim_turnover_negative * -1,
                        tim_turnover_overflow = con.tim_overflow,
                        tim_turnover_vat_rate = con.tim_rate,
                        tim_turnover_vat_changed = con.tim_vat_changed
                    };

                    tim.tim_container_vats.Add(taxoCon);
                }
            }

            // Assigns the same Base64 value the initializer already set, so a null signature
            // leaves tim_signature null.
            if (pTimReportData.Signature != null)
            {
                tim.tim_signature = pTimReportData.Signature.ToBase64String();
            }

            if (pTimReportData.TIMInformation != null && pTimReportData.TIMInformation.TaxpayerInformation != null)
            {
                tim.tim_tp_id = pTimReportData.TIMInformation.TaxpayerInformation.TIMTpID;
                tim.tim_tp_id_no = pTimReportData.TIMInformation.TaxpayerInformation.TIMIdentificationNumber;
            }

            return tim;
        }

        /// <summary>
        /// Copies turnover, counter and overflow one to one. The caller checks pContainer for null
        /// first.
        /// </summary>
        private static TimContainerDeliveryNote Convert2DeliveryNoteContainer(DeliveryNote pContainer)
        {
            var tim = new TimContainerDeliveryNote
            {
                tim_turnover = pContainer.Turnover,
                tim_turnover_counter = pContainer.Counter,
                tim_turnover_overflow = pContainer.Overflow
            };

            return tim;
        }

        /// <summary>
        /// Same mapping as Convert2DeliveryNoteContainer, but for the third-party container type.
        /// </summary>
        private static TimContainerThirdParty Convert2ThirdPartyContainer(ThirdPartyContainer pContainer)
        {
            var tim = new TimContainerThirdParty
                          {
                              tim_turnover = pContainer.Turnover,
                              tim_turnover_counter = pContainer.Counter,
                              tim_turnover_overflow = pContainer.Overflow
                          };

            return tim;
        }

        /// <summary>
        /// Null information yields a module with nothing set, not even item_profile. Otherwise
        /// item_profile is 1 and each optional part is filled only when present. The version gets a
        /// "V." prefix, so a version number 2 becomes "V.2".
        /// </summary>
        private static TimModule TimInformation2TimModule(TIMInformation pTimInformation)
        {
            var timModule = new TimModule();
            if (pTimInformation == null)
            {
                return timModule;
            }

            timModule.item_profile = 1;

            if (pTimInformation.TaxpayerInformation != null)
            {
                TimTaxpayerInformation information = pTimInformation.TaxpayerInformation;
                if (information != null)
                {
                    timModule.tim_tp_id = information.TIMTpID;
                    timModule.tim_tp_id_no = information.TIMIdentificationNumber;
                }
            }

            if (pTimInformation.Certificate != null)
            {
                timModule.certificate = pTimInformation.Certificate.AsBase64String;
            }

            if (pTimInformation.TIMVersionNumber != null)
            {
                timModule.tim_version = "V." + pTimInformation.TIMVersionNumber;
            }

            return timModule;
        }

        /// <summary>
        /// Delegates formatting to TaxonomieFormatter.DateToTaxoTimestamp, so every TIM report
        /// timestamp shares that format.
        /// </summary>
        private static string DateTimeToTimeStamp(DateTime endDateTime)
        {
            return TaxonomieFormatter.DateToTaxoTimestamp(endDateTime);
        }

        #endregion

        /// <summary>
        /// Unlike FinancialReport2Cashstatement, which reads the financial report, this builds the
        /// statement from the closing's transactions, using their aggregated business cases and
        /// payments with the flag true.
        /// </summary>
        private static TaxoCashStatement GenerateCashstatementFromTransactions(TaxoTransactions pTransactions)
        {
            var cashStatement = new TaxoCashStatement
            {
                business_cases = pTransactions.GetAllAgreggatedBusinessCases(true),
                payment = pTransactions.GetAllAggregatedPayments(true)
            };

            return cashStatement;
        }

        #region report to transakt

        /// <summary>
        /// The transaction gets only a head, which is built from the report by the same converter
        /// that builds receipt heads, and it is bound to the closing through its constructor.
        /// </summary>
        private static Transaction Report2Transaction(FinancialReport pReport, CashPointClosing pAsCashPointClosing)
        {
            var transakt = new Transaction(pAsCashPointClosing)
            {
                head = Transactions.TransactionConverter.ReceiptHeader2TransactionHead(pReport, pAsCashPointClosing)
            };

            return transakt;
        }

        /// <summary>
        /// The sequence range comes from the report's receipts when it has any. Otherwise it
        /// collapses to the report's own receipt number, so a report numbered 120 with no receipts
        /// gives 120 to 120. The creation date is the report header's end time.
        /// </summary>
        private static Head CreateCashPointClosingHead(FinancialReport pReport, TaxonomieRegisterInfo pCashregister,
                                                       Company pCompanyInfo)
        {
            if (pReport == null)
            {
                throw new ArgumentNullException("pReport");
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

            var head = new Head
                        {
                            company = pCompanyInfo,
                            CreationDateAsDateTime = pReport.Header.EndDateTime,
                            start_sequence_number = start,
                            end_sequence_number = end
                        };

            return head;
        }

        #endregion

        #endregion
    }
}
