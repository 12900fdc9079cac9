/*
 * Checks that a journal read from cash-register files and turned into a StandardJournal converts
 * into the target models IDEA, AKO, Taxonomie, Insika and DSFinV-K, and that those models write,
 * reread and validate as expected. Most tests build the same fixture journal in a fresh folder,
 * change one receipt, report or payment in memory, and then pass it through the shared Export
 * helper. The converted model is then written as CSV, XML or JSON, or read back, and checked by
 * file content or by its validation messages. Several tests change the process's current directory
 * or the thread's culture, because the export paths and number formats depend on them.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Common_Journal.Converter.ResultParameter;
using Common_Journal.General.Enumerals;
using Common_Journal.JournalModels;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Bonkopf_Ust;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Abschluss;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Abschluss.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Z_Währung;
using Common_Journal.JournalModels.Combined.StandardJournal.Current;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.Export;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.DirectAccounting;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment.Elements;
using Common_Journal.General.ISO;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Converter.Taxonomie._1._0.CashStatement;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.HeaderFooter.Header;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.FinancialReport;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.List;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.Head.VatDefinition;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax;
using Common_Journal.JournalModels.General.Security.InsikaSpecific;
using Common_Journal.JournalModels.General.Security.InsikaSpecific.Debug;
using Common_Journal.JournalModels.General.Validation.Messages;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Transactions.Rows;
using Xunit;

namespace CommonJournal.Tests
{
    /// <summary>
    /// Each test takes its own folder from Journals.NewFolder, so files written by one export never
    /// mix with those of another test.
    /// </summary>
    public class ExportTests
    {
        /// <summary>
        /// Runs a conversion the way the application does: the journal is both the object called
        /// and the SourceModel, the target's metadata comes from DatamodelFactory by its enum
        /// value, and a fresh InterpretationParameter is passed. The result comes back as the
        /// abstract AJournalDataModel, so callers cast it to the concrete model they expect.
        /// </summary>
        private static AJournalDataModel Export(StandardJournal pJournal, FiscalDataModel pTarget)
        {
            // ConvertedData is read straight from the returned result, so a conversion that throws
            // fails the calling test at this point.
            return pJournal.Convert(new ConversionParameter
            {
                SourceModel = pJournal,
                TargetModel = DatamodelFactory.GetMetadataByType(pTarget),
                InterpretationParameter = new Common_Journal.JournalModels.General.InterpretationParameter()
            }).ConvertedData;
        }

        /// <summary>
        /// IDEA and AKO both produce an AIDEADescriptionModel, so one body with the same CSV check
        /// covers both targets.
        /// </summary>
        [Theory]
        [InlineData(FiscalDataModel.IDEA)]
        [InlineData(FiscalDataModel.AKO)]
        public void StandardJournal_ExportsToIdeaAndAko_WithTheReceiptsRows(FiscalDataModel pTarget)
        {
            // A new folder per run keeps the EJAll source file and the written CSV files apart
            // from other tests.
            var folder = Journals.NewFolder();
            // Every test built on this fixture relies on it holding exactly one
            // DirectRegistrationReceipt and one Z1 FinancialReport, since later calls use Single
            // on both.
            var journal = Journals.ToStandardJournal(new EJAll(), Journals.EjAllFile(folder));

            // IsAssignableFrom accepts any subtype, so this passes as long as each target is some
            // kind of AIDEADescriptionModel.
            var export = Assert.IsAssignableFrom<AIDEADescriptionModel>(Export(journal, pTarget));
            // Each target writes into a subfolder named after its enum value. The file list that
            // comes back may hold null entries, so the next assertion filters them out together
            // with files that do not exist.
            var files = export.SerializeCSV(Path.Combine(folder.FullName, pTarget.ToString()));

            // the receipt's sale is written as a line of its own
            Assert.Contains(files.Where(f => f != null && f.Exists), f => File.ReadAllText(f.FullName).Contains("Cola"));
        }

        /// <summary>
        /// An empty journal must stop the conversion with a readable reason rather than produce an
        /// empty export.
        /// </summary>
        [Fact]
        public void ExportOfAJournalWithoutReceipts_FailsWithItsReason_AndKeepsTheSource()
        {
            // A StandardJournal with no receipts added.
            var journal = new StandardJournal();
            // No InterpretationParameter is set here, unlike in Export, so the check for missing
            // receipts must come before anything that needs one.
            var para = new ConversionParameter { SourceModel = journal, TargetModel = DatamodelFactory.GetMetadataByType(FiscalDataModel.IDEA) };

            // ThrowsAny accepts the exception type and any type derived from it, so only the
            // message below ties the failure to its cause.
            var error = Assert.ThrowsAny<Exception>(() => journal.Convert(para));

            // The text is compared exactly, so any change to the wording breaks this test.
            Assert.Equal("there are no receipts to export", error.Message);
            // After the failed conversion, the parameter must still point to the same journal
            // instance.
            Assert.Same(journal, para.SourceModel);
        }

        /// <summary>
        /// Reading and writing JSON must keep the lower-case property name "amount" of the older
        /// taxonomy's currency amount.
        /// </summary>
        [Fact]
        public void CashAmountPerCurrency_IsWrittenAsLowerCaseAmount()
        {
            // Reads the lower-case key into the model type, so its amount must be bound to that
            // name.
            var read = Newtonsoft.Json.JsonConvert.DeserializeObject<Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.CashStatement.Payment.CashamountByCurrency.CurrencyAmount>("{\"amount\":5}");
            // Writes the object back to JSON to see which property name the serializer uses.
            var json = Newtonsoft.Json.JsonConvert.SerializeObject(read);

            Assert.Contains("\"amount\":5", json);
        }

        /// <summary>
        /// The Taxonomie export must pass both the schema check and the sum checks, and must then
        /// also write its CSV tables.
        /// </summary>
        [Fact]
        public void StandardJournal_ExportsToTaxonomie_WithMatchingSums_AsCsvTables()
        {
            var folder = Journals.NewFolder();
            var journal = Journals.ToStandardJournal(new EJAll(), Journals.EjAllFile(folder));

            var taxonomie = Export(journal, FiscalDataModel.Taxonomie);
            // RunValidationTests returns messages of several classes. The schema message is looked
            // up among all of them and the error messages on their own.
            var tests = taxonomie.RunValidationTests();

            Assert.Contains(tests.GetAllMessages(), m => m.ToString().Contains("Schema valid"));
            // lines, taxes, payments and the cash statement all come to the receipt's 3.00
            Assert.Empty(tests.GetAllMessages(ValidationMessageClass.Error));

            // the CSV tables come from part 015's script, which is found beside the program
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            // ExportToFile with CSV format writes into a "csv" subfolder and reports the files it
            // wrote in its Files list.
            var csv = taxonomie.ExportToFile(new JournalExportParameter { Directory = new DirectoryInfo(Path.Combine(folder.FullName, "csv")), ExportDataFormat = ExportDataFormat.CSV });
            // Single fails both when lines_vat.csv is missing and when two files have that name.
            // The first data row is taken from index 1, because the line before it is not one of
            // the receipt's rows.
            var lineVat = File.ReadAllLines(Assert.Single(csv.Files, f => f.Name == "lines_vat.csv").FullName);
            // receipt 17, line 1, VAT id 1: 3.00 including VAT
            Assert.Contains("\"17\";\"1\";\"1\";\"3\";", lineVat[1]);
        }

        /// <summary>
        /// One run splits the payment into two cash elements, the other into cash plus a
        /// foreign-currency element, so change handling is checked for both element types.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ChangeOfAReceiptPaidInTwoParts_IsTakenOnce_InTheTaxonomieExport(bool pSecondInForeignCurrency)
        {
            var folder = Journals.NewFolder();
            var journal = Journals.ToStandardJournal(new EJAll(), Journals.EjAllFile(folder));
            // the 5.00 paid in cash (change 2.00) is paid as 3.00 in cash and 2.00 in cash or in a foreign currency
            var payment = journal.Receipts.OfType<DirectRegistrationReceipt>().Single().ReceiptPayment;
            // Single fails if the fixture ever holds more than one payment element, so the split
            // below always starts from one cash payment.
            var cash = payment.Elements.Single();
            // Payments of 3.00 + 2.00 still add up to 5.00, so the receipt's change stays at 2.00.
            cash.Amount = 3.00m;
            if (pSecondInForeignCurrency)
            {
                // Both the local and the foreign value are 2.00, so the ratio between them is 1
                // and the local sum does not change.
                var foreign = new ForeignCurrencyPaymentElement { Amount = 2.00m, ValueForeignCurrency = 2.00m, IndividualPaymentTypeName = "EUR" };
                // Sets the conversion factor from the two values just given, before the element is
                // added to the payment.
                foreign.SetConversionFactorByValues();
                payment.Elements.Add(foreign);
            }
            else
            {
                // The second element is built from the existing cash element with its Amount set
                // to 2.00.
                payment.Elements.Add(new PaymentElement(cash) { Amount = 2.00m });
            }

            // 5.00 paid minus 2.00 change gives the receipt's 3.00. Taking the change off once for
            // each element would give 3.00 + 2.00 − 2.00 − 2.00 = 1.00, and the sum check would
            // fail.
            var tests = Export(journal, FiscalDataModel.Taxonomie).RunValidationTests();

            // the payments come to the receipt's 3.00
            Assert.Empty(tests.GetAllMessages(ValidationMessageClass.Error));
        }

        /// <summary>
        /// Builds a report and receipt in memory without the fixture, to test only the
        /// cash-statement conversion.
        /// </summary>
        [Fact]
        public void ForeignPaymentsInTwoCurrencies_StayApart_InTheTaxonomieCashStatement()
        {
            // Both elements share the payment type name "Fremdwaehrung" but differ in currency and
            // in their local-to-foreign ratio: 9.00 for 10.00 USD and 8.00 for 8.00 CHF.
            var receipt = new DirectRegistrationReceipt { Header = new ReceiptHeader(), ReceiptPayment = new ReceiptPayment { Elements = new PaymentElementList {
                new ForeignCurrencyPaymentElement { Amount = 9.00m, ValueForeignCurrency = 10.00m, IndividualPaymentTypeName = "Fremdwaehrung", Currency = new ForeignCurrency { CurrencyCode = CurrencyCode.USD } },
                new ForeignCurrencyPaymentElement { Amount = 8.00m, ValueForeignCurrency = 8.00m, IndividualPaymentTypeName = "Fremdwaehrung", Currency = new ForeignCurrency { CurrencyCode = CurrencyCode.CHF } } } } };
            // An empty MeasureList and a single receipt mean the payments below come from this
            // receipt alone.
            var report = new FinancialReport { Measures = new MeasureList(), ContainingReceipts = new ReceiptList { receipt } };

            // An empty VatDefinitions is enough here, because the receipt has no positions that
            // need a tax rate.
            var payments = FinancialReport2Cashstatement.Convert(report, new VatDefinitions()).payment.payment_types;

            // Two entries in input order show that the shared type name did not merge the two
            // currencies.
            Assert.Equal(new[] { "USD", "CHF" }, payments.Select(p => p.currency_code));
            // The foreign amounts come from ValueForeignCurrency, not from the local Amount: 10.00
            // rather than 9.00 for USD.
            Assert.Equal(new[] { 10.00m, 8.00m }, payments.Select(p => p.foreign_amount));
        }

        /// <summary>
        /// AddOrAggregate should merge entries of the same type only when their currency also
        /// matches.
        /// </summary>
        [Fact]
        public void LocalAndForeignCashInTwoCurrencies_StayApart_WhenPaymentTypesOfTheOlderTaxonomieAreAggregated()
        {
            // The older taxonomy's PaymentTypes, filled below through AddOrAggregate.
            var payments = new Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.General.PaymentType.PaymentTypes();
            // All four are cash (Bar) entries. USD appears twice, with 9.00 for 10.00 and 4.50 for
            // 5.00.
            foreach (var (code, amount, foreign) in new[] { (CurrencyCode.EUR, 5.00m, 0.00m), (CurrencyCode.USD, 9.00m, 10.00m), (CurrencyCode.CHF, 8.00m, 8.00m), (CurrencyCode.USD, 4.50m, 5.00m) })
            {
                // Each call either adds a new entry or adds to an existing one with the same type
                // and currency code.
                payments.AddOrAggregate(new Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.General.PaymentType.PaymentType { TypeAsEnum = Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.General.PaymentType.PaymentTypeEnum.Bar, CurrencyCodeEnum = code, amount = amount, foreign_amount = foreign });
            }

            // Three entries remain, in the order each currency first appeared. The second USD
            // entry merged into the first.
            Assert.Equal(new[] { "EUR", "USD", "CHF" }, payments.Select(p => p.currency_code));
            // USD foreign amounts add up to 10.00 + 5.00 = 15.00. EUR stays at 0.00 because it is
            // local cash.
            Assert.Equal(new[] { 0.00m, 15.00m, 8.00m }, payments.Select(p => p.foreign_amount));
            // The sum by type adds the local amounts across all currencies: 5.00 + 9.00 + 8.00 +
            // 4.50 = 26.50.
            Assert.Equal(26.50m, payments.GetSumByType(Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.General.PaymentType.PaymentTypeEnum.Bar));
        }

        /// <summary>
        /// A single item split over two tax rates must give one IDEA position row per rate, and a
        /// null entry in the receipt list must not stop the export.
        /// </summary>
        [Fact]
        public void ItemSplitOverTwoTaxRates_IsExportedToIdea_WithRowsThatAddUpToItsValue_PastAnEmptyReceiptEntry()
        {
            var folder = Journals.NewFolder();
            var journal = Journals.ToStandardJournal(new EJAll(), Journals.EjAllFile(folder));
            // 2 x Cola at 1.50: 2.00 of the 3.00 at 19 %, 1.00 at 7 %
            var item = journal.Receipts.OfType<DirectRegistrationReceipt>().Single().Positions.OfType<ATaxableItemPosition>().Single();
            // The item starts with one tax rate carrying the whole 3.00. That rate is cut down
            // below to 2.00.
            var full = item.Taxrates.Single();
            full.GrossAmount = 2.00m;
            // 1.68 net plus 0.32 tax gives the 2.00 gross at 19 %.
            full.NetAmount = 1.68m;
            full.TaxAmount = 0.32m;
            // The second rate, at 7 %, is added next to the first.
            var reduced = new RegistrationReceiptTaxRate(7m, 2);
            // 0.93 + 0.07 = 1.00, so the two rates' gross amounts of 2.00 and 1.00 add up to the
            // item's 3.00.
            reduced.AddValues(0.93m, 1.00m, 0.07m);
            item.Taxrates.Add(reduced);

            // an empty entry in the receipt list is passed over
            journal.Receipts.Add(null);

            // The direct cast fails the test with an exception if the IDEA target returns any
            // other model type.
            var idea = (Common_Journal.JournalModels.Combined.IDEADescriptionStandard.EVVAVEXDataModel)Export(journal, FiscalDataModel.IDEA);

            // Matching on the text prefix picks out the item's rows among the other position rows.
            var rows = idea.PositionTable.Rows.Where(r => r.PositionText.StartsWith("Cola")).ToList();
            // One row per tax rate: two rows, not one merged row.
            Assert.Equal(2, rows.Count);
            // 2.00 + 1.00 = 3.00, so splitting the item neither loses nor doubles any value.
            Assert.Equal(3.00m, rows.Sum(r => r.Value));
        }

        /// <summary>
        /// Writes the Insika model as XML and checks that the receipt's item and its sequence
        /// number appear in it.
        /// </summary>
        [Fact]
        public void StandardJournal_ExportsToInsikaXml()
        {
            var folder = Journals.NewFolder();
            var journal = Journals.ToStandardJournal(new EJAll(), Journals.EjAllFile(folder));

            // a receipt signed by an INSIKA TIM: only such receipts are INSIKA transactions
            var debug = new InsikaDebugInformation();
            // The debug information carries an operator ID of "3".
            debug.AddInfo(InsikaDebugInfoType.OperatorID, "3");
            // Putting the security element on the one direct receipt is what makes it eligible for
            // the Insika export.
            journal.Receipts.OfType<DirectRegistrationReceipt>().Single().Security = new InsikaTransactionSecurityElement { SequenceNumber = 17, InsikaDebugInformation = debug };

            var insika = Export(journal, FiscalDataModel.Insika);
            // The XML export goes to an "insika" subfolder. Single below expects exactly one file
            // for the whole journal.
            var result = insika.ExportToFile(new JournalExportParameter { Directory = new DirectoryInfo(Path.Combine(folder.FullName, "insika")), ExportDataFormat = ExportDataFormat.Xml });

            var xml = File.ReadAllText(Assert.Single(result.Files).FullName);
            // The item name is written as a plain element value.
            Assert.Contains("<name>Cola</name>", xml);
            Assert.Contains("<seqNoTransaction>17</seqNoTransaction>", xml);
        }

        /// <summary>
        /// The security element alone, with no InsikaDebugInformation, must be enough for the
        /// receipt to count as a transaction.
        /// </summary>
        [Fact]
        public void ReceiptSignedWithoutDebugInformation_IsStillAnInsikaTransaction()
        {
            var journal = Journals.ToStandardJournal(new EJAll(), Journals.EjAllFile(Journals.NewFolder()));
            // Only the sequence number is set. Debug information and TIM information stay unset.
            journal.Receipts.OfType<DirectRegistrationReceipt>().Single().Security = new InsikaTransactionSecurityElement { SequenceNumber = 17 };

            // IsType needs exactly InsikaDataModel, not a subtype.
            var insika = Assert.IsType<Common_Journal.JournalModels.Insika.Xml.InsikaDataModel>(Export(journal, FiscalDataModel.Insika));
            // The node list holds one node and it must be a transaction. Its sequence number is
            // kept as the string "17".
            Assert.Equal("17", Assert.IsType<Common_Journal.JournalModels.Insika.Xml.DataModel.transaction.transaction>(Assert.Single(insika.Data.InsikaNodeList)).seqNoTransaction);
        }

        /// <summary>
        /// A Z1 report with Insika report data but without TIM information must still become a
        /// report node, first with a signature and then without a signature or header.
        /// </summary>
        [Fact]
        public void Z1ReportWithoutTimInformation_SignatureOrHeader_IsStillAnInsikaReport()
        {
            var journal = Journals.ToStandardJournal(new EJAll(), Journals.EjAllFile(Journals.NewFolder()));
            // The fixture holds exactly one report for which IsZ1Report is true.
            var z1 = journal.Receipts.OfType<FinancialReport>().Single(r => r.IsZ1Report());
            // The TIM information is null and only a short hexadecimal signature is given. The VAT
            // container list is empty.
            var security = new InsikaReportData(null, new Common_Journal.JournalModels.General.Security.InsikaSpecific.Signature.InsikaSignature { SignatureAsHexadecimalString = "AB" })
                { ReportSequenceNumber = 5, Vats = new Common_Journal.JournalModels.General.Security.InsikaSpecific.Container.VatContainer.VatContainerList() };
            // The report keeps a reference to this same object, so changing it later affects the
            // next export.
            z1.Security = security;

            var insika = Assert.IsType<Common_Journal.JournalModels.Insika.Xml.InsikaDataModel>(Export(journal, FiscalDataModel.Insika));
            // One report node with sequence number 5 shows that the missing TIM information did
            // not drop the report.
            Assert.Equal(5, Assert.IsType<Common_Journal.JournalModels.Insika.Xml.DataModel.report.report>(Assert.Single(insika.Data.InsikaNodeList)).seqNoReport);

            // nor without a signature and a header
            security.Signature = null;
            // With the header also null, the conversion must not depend on the report's header for
            // this node.
            z1.Header = null;
            insika = Assert.IsType<Common_Journal.JournalModels.Insika.Xml.InsikaDataModel>(Export(journal, FiscalDataModel.Insika));
            Assert.Equal(5, Assert.IsType<Common_Journal.JournalModels.Insika.Xml.DataModel.report.report>(Assert.Single(insika.Data.InsikaNodeList)).seqNoReport);
        }

        /// <summary>
        /// TIM information with a certificate and a version but no taxpayer information must still
        /// give the report, with no taxpayer ID on it.
        /// </summary>
        [Fact]
        public void Z1ReportWithTimInformationButNoTaxpayer_IsStillAnInsikaReport()
        {
            var journal = Journals.ToStandardJournal(new EJAll(), Journals.EjAllFile(Journals.NewFolder()));
            // Only Certificate and TIMVersionNumber are set. TaxpayerInformation stays unset.
            var tim = new Common_Journal.JournalModels.General.Security.InsikaSpecific.Info.TIMInformation
            {
                Certificate = new Common_Journal.JournalModels.General.Security.InsikaSpecific.Certificate.TIMCertificate { AsBase64String = "QUI=" },
                TIMVersionNumber = new Helper_Versioning.DataTypes.SoftwareVersionNumber("1.0.0")
            };
            // Null is passed as the signature this time, so the report has TIM information but no
            // signature.
            journal.Receipts.OfType<FinancialReport>().Single(r => r.IsZ1Report()).Security = new InsikaReportData(tim, null)
                { ReportSequenceNumber = 5, Vats = new Common_Journal.JournalModels.General.Security.InsikaSpecific.Container.VatContainer.VatContainerList() };

            var insika = Assert.IsType<Common_Journal.JournalModels.Insika.Xml.InsikaDataModel>(Export(journal, FiscalDataModel.Insika));
            var report = Assert.IsType<Common_Journal.JournalModels.Insika.Xml.DataModel.report.report>(Assert.Single(insika.Data.InsikaNodeList));
            Assert.Equal(5, report.seqNoReport);
            // With no taxpayer information, the report's tpId stays null.
            Assert.Null(report.tpId);
        }

        /// <summary>
        /// TIM information with taxpayer details but no certificate or version must still fill the
        /// taxpayer fields of the TIM parameters.
        /// </summary>
        [Fact]
        public void Z1ReportWithTimInformationButNoCertificateOrVersion_StillGivesTheTaxpayerParameters()
        {
            var journal = Journals.ToStandardJournal(new EJAll(), Journals.EjAllFile(Journals.NewFolder()));
            // Only TaxpayerInformation is set, with a taxpayer ID and an identification number.
            var tim = new Common_Journal.JournalModels.General.Security.InsikaSpecific.Info.TIMInformation
            {
                TaxpayerInformation = new Common_Journal.JournalModels.General.Security.InsikaSpecific.Info.Taxpayer.TimTaxpayerInformation { TIMTpID = "DE123456789", TIMIdentificationNumber = 7 }
            };
            journal.Receipts.OfType<FinancialReport>().Single(r => r.IsZ1Report()).Security = new InsikaReportData(tim, null)
                { ReportSequenceNumber = 5, Vats = new Common_Journal.JournalModels.General.Security.InsikaSpecific.Container.VatContainer.VatContainerList() };

            var insika = Assert.IsType<Common_Journal.JournalModels.Insika.Xml.InsikaDataModel>(Export(journal, FiscalDataModel.Insika));
            // The taxpayer ID reaches the journal-wide timParams.
            Assert.Equal("DE123456789", insika.Data.timParams.tpId);
            // With no certificate given, the parameter's certificate stays null.
            Assert.Null(insika.Data.timParams.certificate);
            Assert.Equal(5, Assert.IsType<Common_Journal.JournalModels.Insika.Xml.DataModel.report.report>(Assert.Single(insika.Data.InsikaNodeList)).seqNoReport);
        }

        /// <summary>
        /// The TIM parameters must come from a later receipt that carries them, not just from the
        /// journal's first entry.
        /// </summary>
        [Fact]
        public void JournalStartingWithAnUnsignedReport_TakesTheTimParametersFromALaterReceipt()
        {
            var journal = Journals.ToStandardJournal(new EJAll(), Journals.EjAllFile(Journals.NewFolder()));
            // Inserting at index 0 makes an unsigned X report the journal's first entry, ahead of
            // the fixture receipts.
            journal.Receipts.Insert(0, new FinancialReport { ReportMode = Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Report.General.ReportMode.X, ReportInterval = 1 });
            var tim = new Common_Journal.JournalModels.General.Security.InsikaSpecific.Info.TIMInformation
            {
                Certificate = new Common_Journal.JournalModels.General.Security.InsikaSpecific.Certificate.TIMCertificate { AsBase64String = "QUI=" },
                TaxpayerInformation = new Common_Journal.JournalModels.General.Security.InsikaSpecific.Info.Taxpayer.TimTaxpayerInformation { TIMTpID = "DE123456789", TIMIdentificationNumber = 7 }
            };
            // Only the direct receipt, which comes later in the list, carries TIM information.
            journal.Receipts.OfType<DirectRegistrationReceipt>().Single().Security = new InsikaTransactionSecurityElement { SequenceNumber = 17, TIMInformation = tim };

            var insika = Assert.IsType<Common_Journal.JournalModels.Insika.Xml.InsikaDataModel>(Export(journal, FiscalDataModel.Insika));
            // Both the certificate and the taxpayer ID come from that later receipt's TIM
            // information.
            Assert.Equal("QUI=", insika.Data.timParams.certificate);
            Assert.Equal("DE123456789", insika.Data.timParams.tpId);
        }

        /// <summary>
        /// An index.xml whose table declares no column delimiter must still load.
        /// </summary>
        [Fact]
        public void IndexFileTableWithoutColumnDelimiter_IsLoaded()
        {
            // The file lies alone in a new folder. The cash.csv it points to is never created.
            var index = Path.Combine(Journals.NewFolder().FullName, "index.xml");
            // The VariableLength block lists a single numeric column and has no delimiter element.
            File.WriteAllText(index, "<DataSet><Version>1.0</Version><Media><Name>M</Name><Table><URL>cash.csv</URL><Name>Cash</Name>"
                + "<VariableLength><VariableColumn><Name>Amount</Name><Numeric/></VariableColumn></VariableLength></Table></Media></DataSet>");

            // Loading happens in the constructor, which takes the index file as a FileInfo.
            var file = new Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Metadata.MetadataIndexFile(new FileInfo(index));

            // One table named Cash shows that the media and its table were both read.
            Assert.Equal("Cash", Assert.Single(file.DataSet.Media.Tables).Name);
        }

        /// <summary>
        /// Writes DSFinV-K CSV files, reads them back into a new model and validates that model.
        /// </summary>
        [Fact]
        public void StandardJournal_ExportsToDSFinVK_AndTheExportValidates()
        {
            var folder = Journals.NewFolder();
            var journal = Journals.ToStandardJournal(new EJAll(), Journals.EjAllFile(folder));

            var dsfinvk = (DSFinVK)Export(journal, FiscalDataModel.DSFinVK);
            // SerializeCSV returns the written files and may include null entries, so the
            // assertion below checks for null.
            var files = dsfinvk.SerializeCSV(Path.Combine(folder.FullName, "dsfinvk"));

            // index.xml describes the CSV files. The reread below loads the folder that holds it.
            Assert.Contains(files, f => f != null && f.Name == "index.xml");

            // The reread needs this order: SetFiles hands over every file in the folder, Interpret
            // parses them, and only then does RunValidationTests have data to check.
            var reread = new DSFinVK();
            reread.SetFiles(new DirectoryInfo(Path.Combine(folder.FullName, "dsfinvk")).GetFiles().ToList());
            reread.Interpret(new Common_Journal.JournalModels.General.InterpretationParameter());
            var tests = reread.RunValidationTests();
            // An empty result would mean the reread found no data to validate.
            Assert.NotEmpty(tests);
            var errors = tests.GetAllMessages(Common_Journal.JournalModels.General.Validation.Messages.ValidationMessageClass.Error);
            // the journal was made without a TSE: the validation finds its receipt unsecured
            Assert.Contains(errors, m => m.ToString().Contains("has no tse_transaction"));
            // the rows read back keep their last column clean (the records end with CR LF)
            Assert.DoesNotContain(errors, m => m.ToString().Contains("Boolean"));
        }

        /// <summary>
        /// Starting from the journal's folder instead of the program's folder must not stop
        /// DSFinV-K or Taxonomie from finding their support files.
        /// </summary>
        [Fact]
        public void StandardJournal_ExportsToDSFinVK_AndTaxonomieValidates_WhenStartedFromAnotherFolder()
        {
            var folder = Journals.NewFolder();
            var journal = Journals.ToStandardJournal(new EJAll(), Journals.EjAllFile(folder));
            // The old directory is kept so the finally block can put it back even if an assertion
            // fails.
            var old = Environment.CurrentDirectory;
            // Relative paths now resolve against the journal's folder instead of the program's
            // folder.
            Environment.CurrentDirectory = folder.FullName;
            try
            {
                var files = ((DSFinVK)Export(journal, FiscalDataModel.DSFinVK)).SerializeCSV(Path.Combine(folder.FullName, "dsfinvk"));
                var tests = Export(journal, FiscalDataModel.Taxonomie).RunValidationTests();

                Assert.Contains(files, f => f != null && f.Name == "index.xml");
                // The DTD must be written beside index.xml in the output folder.
                Assert.True(File.Exists(Path.Combine(folder.FullName, "dsfinvk", "gdpdu-01-09-2004.dtd")));
                // The schema check must find its files even though the current directory has
                // changed.
                Assert.Contains(tests.GetAllMessages(), m => m.ToString().Contains("Schema valid"));
            }
            finally
            {
                Environment.CurrentDirectory = old;
            }
        }

        /// <summary>
        /// Each case writes under one culture and reads under the other, so German decimal commas
        /// and US decimal points are both crossed.
        /// </summary>
        [Theory]
        [InlineData("de-DE", "en-US")]
        [InlineData("en-US", "de-DE")]
        public void DSFinVKExport_UnderAnotherCulture_KeepsItsSumsAndTaxKeys(string pWriteCulture, string pReadCulture)
        {
            var folder = Journals.NewFolder();
            var journal = Journals.ToStandardJournal(new EJAll(), Journals.EjAllFile(folder));
            var dir = Path.Combine(folder.FullName, "dsfinvk");
            // Sets the writing culture on the current thread. It is not put back at the end of the
            // test.
            Thread.CurrentThread.CurrentCulture = new CultureInfo(pWriteCulture);
            ((DSFinVK)Export(journal, FiscalDataModel.DSFinVK)).SerializeCSV(dir);
            // BON_ID;POS_ZEILE;UST_SCHLUESSEL: the line's 19 % finds its VAT key 1 in every culture
            Assert.Contains(";2;1;1;", File.ReadAllText(Path.Combine(dir, "lines_vat.csv")));

            // The reading culture differs from the writing one, so parsing must not depend on the
            // current culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo(pReadCulture);
            var reread = new DSFinVK();
            reread.SetFiles(new DirectoryInfo(dir).GetFiles().ToList());
            reread.Interpret(new Common_Journal.JournalModels.General.InterpretationParameter());

            // 2 x Cola at 1.50, paid 5.00 cash with 2.00 change
            Assert.Equal(3.00m, reread.Tables.GetByTableType(typeof(StammAbschlussTable)).GetControlSum());
            Assert.Equal(3.00m, reread.Tables.GetByTableType(typeof(Bonkopf_UstTable)).GetControlSum());
            // The two messages checked below are the ones raised when the closing totals or the
            // payment totals do not match the single receipts.
            var errors = reread.RunValidationTests().GetAllMessages(ValidationMessageClass.Error);
            Assert.DoesNotContain(errors, m => m.ToString().Contains("do not match with the single transactions"));
            Assert.DoesNotContain(errors, m => m.ToString().Contains("Zahlungssumme entspricht nicht"));
        }

        /// <summary>
        /// Adding the same currency twice for the same closing must give one row holding the sum of
        /// both amounts.
        /// </summary>
        [Fact]
        public void CurrencyTotalOfAnotherRegistersClosing_KeepsItsRegisterAndCreationTime_InDSFinVK()
        {
            // Tables is searched by table type, and the cast gives the currency-table type with
            // its Add method.
            var table = (Z_WahrungTable)new DSFinVK().Tables.GetByTableType(typeof(Z_WahrungTable));
            // The register ID, creation time and closing number identify the closing. A null is
            // passed to the row's constructor.
            var closing = new StammabschlussRow(null) { Z_KASSE_ID = "4711", Z_ERSTELLUNG = "2026-12-01T22:00:00", Z_NR = "1" };

            table.Add("USD", 10.00m, closing);
            // Same currency code and same closing as the first call, so this amount adds to the
            // existing row.
            table.Add("USD", 5.50m, closing);

            // A single row remains, keyed by the closing's identifiers.
            var row = Assert.Single(table.Rows);
            Assert.True(row.ContainsKeys(closing));
            // The two amounts add up: 10.00 + 5.50 = 15.50.
            Assert.Equal(15.50m, row.GetAmountAsDecimal());
        }

        /// <summary>
        /// Running a DSFinV-K export first must not change what a later AKO export of the same
        /// journal writes.
        /// </summary>
        [Fact]
        public void PaymentNamesAndTurnover_ReachAkoAndDSFinVK_AlsoAfterAnEarlierExport()
        {
            var folder = Journals.NewFolder();
            var journal = Journals.ToStandardJournal(new EJAll(), Journals.EjAllFile(folder));
            // The DSFinV-K result is thrown away. Only its effect on the journal matters here.
            Export(journal, FiscalDataModel.DSFinVK);
            var ako = Path.Combine(folder.FullName, "ako");
            ((AIDEADescriptionModel)Export(journal, FiscalDataModel.AKO)).SerializeCSV(ako);
            // 2 x Cola at 1.50, paid "BAR"
            Assert.Contains("Umsatz;PluPosition;0;;3.00;", File.ReadAllText(Path.Combine(ako, "businesscases.csv")));
            // The payment row carries both the payment code and the payment name.
            Assert.Contains(";BAR;Bar;", File.ReadAllText(Path.Combine(ako, "datapayment.csv")));

            // An IXNOVIK journal read from its own fixture file checks that payment names reach
            // the DSFinV-K export from a second source format.
            var ixnovik = Journals.ToStandardJournal(new IXNOVIK(), Journals.IxnovikFile(folder));
            var dsfinvk = Path.Combine(folder.FullName, "dsfinvk");
            ((DSFinVK)Export(ixnovik, FiscalDataModel.DSFinVK)).SerializeCSV(dsfinvk);
            // ZAHLART_TYP;ZAHLART_NAME;Z_ZAHLART_BETRAG
            Assert.Contains(";Bar;Bar;4,00", File.ReadAllText(Path.Combine(dsfinvk, "payment.csv")));
        }

        /// <summary>
        /// Under en-US, AKO must still write dates as day.month.year and times with seconds.
        /// </summary>
        [Fact]
        public void AkoExport_UnderAnotherCulture_WritesItsDatesAndTimesWithSeconds_InOneFormat()
        {
            var folder = Journals.NewFolder();
            var journal = Journals.ToStandardJournal(new EJAll(), Journals.EjAllFile(folder));
            var ako = Path.Combine(folder.FullName, "ako");
            // Sets the culture on the current thread. It is not put back afterwards.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            ((AIDEADescriptionModel)Export(journal, FiscalDataModel.AKO)).SerializeCSV(ako);
            // the receipt of 09:30 and the Z report of 22:00 on 1 December 2026
            Assert.Contains(";01.12.2026;09:30:00;", File.ReadAllText(Path.Combine(ako, "transactions.csv")));
            // The Z report's closing time also carries seconds.
            Assert.Contains(";01.12.2026;22:00:00;", File.ReadAllText(Path.Combine(ako, "CashpointClosing.csv")));
        }

        [Fact]
        public void AkoTables_DeclareACommaForDigitGroups_ApartFromTheDecimalDot()
        {
            // the CSV writes 3.00; the shipped DSFinV-K index.xml declares the same two symbols
            var metadata = new AudiconAKODK().Transactions.TableMetadata;
            // The decimal symbol matches the point AKO writes in its CSV files.
            Assert.Equal(".", metadata.DecimalSymbol);
            // The digit grouping symbol differs from the decimal symbol, so neither can be read as
            // the other.
            Assert.Equal(",", metadata.DigitGroupingSymbol);
        }

        [Fact]
        public void Ako_WritesTheTransactionsVatTable_AndFlagsASequenceGapOnce()
        {
            // The first part writes the fixture through AKO and checks only that the VAT table
            // file exists.
            var folder = Journals.NewFolder();
            var journal = Journals.ToStandardJournal(new EJAll(), Journals.EjAllFile(folder));
            var ako = Path.Combine(folder.FullName, "ako");
            ((AIDEADescriptionModel)Export(journal, FiscalDataModel.AKO)).SerializeCSV(ako);
            // transactions_vat.csv must be written together with the other AKO tables.
            Assert.True(File.Exists(Path.Combine(ako, "transactions_vat.csv")));

            // sequence numbers 1, 2, 5, 6: one gap, one warning
            var model = new AudiconAKODK();
            // All rows belong to closing 1. The jump from 2 to 5 is the only gap among the
            // sequence numbers.
            foreach (long sequence in new long[] { 1, 2, 5, 6 })
                model.AddRow(new TransactionRow(model.Transactions) { Z_NR = 1 }, sequence);
            // Only warnings are collected. The gap must not be raised as an error.
            var warnings = model.RunValidationTests().GetAllMessages(ValidationMessageClass.Warning);
            // The sequence warning must appear exactly once for the one gap, not once for each row
            // after it.
            Assert.Single(warnings, m => m.ToString().Contains("Sequenznummer ist nicht wie erwartet"));
            // The uniqueness and continuity warning is also raised exactly once.
            Assert.Single(warnings, m => m.ToString().Contains("nicht eindeutig / fortlaufend"));
        }
    }
}
