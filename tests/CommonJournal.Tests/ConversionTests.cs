/*
 * Converts sample IXNOVIK, EJAll and JSON cash-register journals into the standard journal model
 * and checks the receipts, reports, taxes and payments that result. It also checks the standard
 * journal's own helpers: position lists, aggregation, reports built from receipts, payment-name
 * mapping and byte reading. Journal files come from the Journals helper, which writes records into
 * a new folder, and Journals.ToStandardJournal runs the given model over them. Tests that change
 * shared state, the log4net configuration or the thread's culture, reset it in a finally block.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Cashflow;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Position;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Report.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.AccountableItems.Plu;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.HeaderFooter.Header;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment.Elements;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Plu;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.PositionList;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Return;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative.Return;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.ChargeDiscount;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.List;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Payment;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Helper;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Service.SalesClear;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Service.SoftwareUpdate;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.DirectAccounting;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Cancel;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.PayinPayout;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Department;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.FinancialReport;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.ClerkReportDTO;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.ActualDrawerStateReport;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.DepartmentReport;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.OpenTableReport;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.ChargeDiscount;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.SubTotal;
using PayinPayout = Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.PayinPayoutPosition;
using Common_Journal.JournalModels.General.Interpreter.FileIndex;
using Xunit;

namespace CommonJournal.Tests
{
    public class ConversionTests
    {
        [Fact]
        public void IxnovikJournal_BecomesStandardJournal_WithPositionPaymentAndTaxes()
        {
            var journal = Journals.ToStandardJournal(new IXNOVIK(), Journals.IxnovikFile(Journals.NewFolder()));

            var receipt = Assert.Single(journal.Receipts.OfType<DirectRegistrationReceipt>());
            Assert.Equal(42, receipt.Header.ReceiptNumber);
            Assert.Equal("Anna", receipt.Header.ClerkInfo.ClerkName);
            // Positions and payment are summed separately, and both must reach 4.00, so the
            // converted receipt balances.
            Assert.Equal(4.00m, receipt.Positions.OfType<ARegistrationReceiptAmountPosition>().Sum(p => p.Amount));
            Assert.Equal(4.00m, receipt.ReceiptPayment.Elements.Sum(e => e.Amount));
            Assert.Equal(7m, Assert.Single(receipt.Taxes).Rate);
        }

        [Fact]
        public void IxnovikHalfPortion_GetsTheMultiplierOneHalf()
        {
            // The quantity field holds the text 1/2, and the line reads 4.00 each and 2.00 in
            // total; the expected Multiplier 0.5 is 1 divided by 2, which matches 4.00 × 0.5 =
            // 2.00.
            var file = Journals.Write(Journals.NewFolder(), "JOURNAL1.ej",
                Journals.Record(0x01, 0x99, "3", "Anna", "01.12.2026", "42", "1", "10:15"),
                Journals.Record(0x01, 0x04, "2", "Kuchen", "1/2", "4.00", "2.00", "2"),
                Journals.Record(0x01, 0x07, "2", "1.87", "0.13", "7%", "2.00"),
                Journals.Record(0x01, 0x06, "CASH", "2.00"),
                Journals.Record(0x62, 0x99, "3", "Anna", "01.12.2026", "43", "1", "22:00"));
            var journal = Journals.ToStandardJournal(new IXNOVIK(), file);

            var receipt = Assert.Single(journal.Receipts.OfType<DirectRegistrationReceipt>());
            var position = Assert.Single(receipt.Positions.OfType<DepartmentPosition>());
            Assert.Equal(0.5m, position.Multiplier);
        }

        [Fact]
        public void EjAllJournal_BecomesStandardJournal_WithPositionsPaymentAndTaxes()
        {
            var journal = Journals.ToStandardJournal(new EJAll(), Journals.EjAllFile(Journals.NewFolder()));

            var receipt = Assert.Single(journal.Receipts.OfType<DirectRegistrationReceipt>());
            Assert.Equal(17, receipt.Header.ReceiptNumber);
            Assert.Equal(3.00m, receipt.Positions.OfType<ARegistrationReceiptAmountPosition>().Sum(p => p.Amount));
            Assert.Contains(receipt.ReceiptPayment.Elements, e => e.Amount == 5.00m);
            var tax = Assert.Single(receipt.Taxes);
            Assert.Equal(19.00m, tax.Rate);
            // The expected tax is the 19 % share inside the gross 3.00: 3.00 × 19 / 119 ≈ 0.479,
            // which rounds to 0.48.
            Assert.Equal(0.48m, decimal.Round(tax.TaxAmount, 2));
            var report = Assert.Single(journal.Receipts.OfType<FinancialReport>());
            Assert.Contains(report.Measures, m => m.Value == 3.00m);
        }

        [Fact]
        public void EjAllFixes_SetAnUnknownPluTypeToNormal_AndTheMultiplierToThePaidAmount()
        {
            var folder = Journals.NewFolder();
            // The header's second byte is 0xFF; the item record carries nine fields, ending with
            // the unknown type text Bogus.
            var file = Journals.Write(folder, "EJALL_2.dat",
                Journals.Record(0x50, 0xFF, "20261201", "0930", "5", "1", "3"),
                Journals.Record(0x50, 0x02, "7", "Cola", "1", "1.50", "3.00", "1", "Getraenke", "2", "Bogus"));
            // The model is driven step by step (files, then index, then interpretation), so
            // RecordList can be read directly instead of a converted journal.
            var model = new EJAll();
            model.SetFiles(new System.Collections.Generic.List<System.IO.FileInfo> { file });
            model.CreateIndex_Sync();
            model.Interpret(new Common_Journal.JournalModels.General.InterpretationParameter());

            // Only the item record has nine fields, so Count == 9 selects it; the header record
            // has five.
            var plu = model.RecordList.Single(r => r.Content.Count == 9);
            // After interpretation, the type text at index 8 reads Normal, and the field at index
            // 2, written as 1, reads 2.
            Assert.Equal("Normal", plu.Content.GetContentAsString(8));
            Assert.Equal(2m, plu.Content.GetContentAsDecimal(2));
        }

        [Fact]
        public void EjAllLoad_KeepsTheWholeFile_ItsZReport_AndTheTaxpayer()
        {
            // a second receipt takes the journal past one 512-byte block
            var more = Enumerable.Range(0, 14).Select(i => Journals.Record(0x50, 0x02, "8", "Kaffee", "2", "3.50", "7.00", "2")).ToList();
            // Fourteen equal items behind one header make the second receipt, 15 records in all.
            more.Insert(0, Journals.Record(0x50, 0xFF, "20261201", "1000", "19", "1", "3"));
            var file = Journals.EjAllFile(Journals.NewFolder(), more.ToArray());
            // The length is taken before the conversion. A new FileInfo afterwards reads the
            // length from disk again, so a load that cut or rewrote the file would show up as a
            // different number.
            var length = file.Length;

            var journal = Journals.ToStandardJournal(new EJAll(), file);

            Assert.Equal(length, new System.IO.FileInfo(file.FullName).Length);
            // The 3.00 measure comes from the Z report of the base file and must still be found
            // after the added receipt.
            Assert.Contains(Assert.Single(journal.Receipts.OfType<FinancialReport>()).Measures, m => m.Value == 3.00m);
            Assert.Equal("DE123456789", journal.TaxpayerInfo.TaxpayerID);
        }

        [Fact]
        public void EjAllXReports_KeepTheirModeAndLevel_AndTheDrawerReportItsCountedValue()
        {
            // Each report is a header record with second byte 0xFF followed by 0xFE records; the
            // last report's two 0xFE lines hold 50.00 and 20.00.
            var journal = Journals.ToStandardJournal(new EJAll(), Journals.EjAllFile(Journals.NewFolder(),
                Journals.Record(0x8F, 0xFF, "20261201", "1200", "19", "1", "3"),
                Journals.Record(0x8F, 0xFE, "4"),
                Journals.Record(0x8B, 0xFF, "20261201", "1300", "20", "1", "3"),
                Journals.Record(0x8B, 0xFE, "5"),
                Journals.Record(0xCF, 0xFF, "20261201", "1400", "21", "1", "3"),
                Journals.Record(0xCF, 0xFE, "1", "BAR", "50.00"),
                Journals.Record(0xCF, 0xFE, "2", "Gutschein", "20.00")));

            Assert.Equal(ReportMode.X, Assert.Single(journal.Receipts.OfType<OpenTableReport>()).ReportMode);
            var departments = Assert.Single(journal.Receipts.OfType<DepartmentReport>());
            Assert.Equal(ReportMode.X, departments.ReportMode);
            Assert.Equal(2, departments.ReportInterval);
            // The counted drawer value is the sum of the two counted lines: 50.00 + 20.00 = 70.00.
            Assert.Equal(70.00m, Assert.Single(journal.Receipts.OfType<ActualDrawerStateReport>()).CountedDrawerValue);
        }

        [Fact]
        public void EjAllIndex_PointsEachHeaderAtItsRecord_AlsoAfterAnEmptyRecord()
        {
            // The extra record is a single zero byte, an empty record placed after the sample's
            // records.
            var file = Journals.EjAllFile(Journals.NewFolder(), new byte[] { 0 });
            var bytes = System.IO.File.ReadAllBytes(file.FullName);
            var model = new EJAll();
            model.SetFiles(new System.Collections.Generic.List<System.IO.FileInfo> { file });
            model.CreateIndex_Sync();

            var entries = model.JournalIndex.Select(e => e.Index).ToList();
            Assert.Equal(3, entries.Count);
            // each entry starts at a header: the record's second byte is 0xFF
            Assert.All(entries, i => Assert.Equal(0xFF, bytes[i + 1]));
            // The third entry must land exactly on the bytes 0x92, 0xFF, so an index shifted by
            // the empty record fails here.
            Assert.Equal(new byte[] { 0x92, 0xFF }, bytes.Skip((int)entries[2]).Take(2));
        }

        [Fact]
        public void EjAllCanceledPayIn_CancelsItsPositions_WithoutHoldingItself()
        {
            // A header, one pay-in line of 10.00 and one line with BAR and 10.00 make up the
            // receipt.
            var journal = Journals.ToStandardJournal(new EJAll(), Journals.EjAllFile(Journals.NewFolder(),
                Journals.Record(0x55, 0xFF, "20261201", "1100", "19", "1", "3"),
                Journals.Record(0x55, 0x12, "1", "Einlage", "10.00"),
                Journals.Record(0x55, 0x0F, "1", "BAR", "10.00")));

            var payIn = Assert.Single(journal.Receipts.OfType<PayinPayoutReceipt>());
            var cancel = Assert.Single(payIn.Positions.OfType<RegistrationReceiptCancelPosition>());
            // The cancel position carries the negative of the 10.00 pay-in; its CanceledPositions
            // list holds exactly one entry, which must not be the cancel position itself.
            Assert.Equal(-10.00m, cancel.Amount);
            Assert.DoesNotContain(cancel, cancel.CanceledPositions);
            Assert.Single(cancel.CanceledPositions);
        }

        [Fact]
        public void IxnovikReceiptThatCannotBeConverted_IsLogged()
        {
            // the receipt's free number is no number
            var file = Journals.Write(Journals.NewFolder(), "JOURNAL1.ej",
                Journals.Record(0x01, 0x99, "3", "Anna", "01.12.2026", "42", "1", "10:15"),
                Journals.Record(0x01, 0x18, "#12A"),
                Journals.Record(0x01, 0x06, "CASH", "4.00"));
            // A MemoryAppender registered through BasicConfigurator keeps every log event in
            // memory, so the assertions can search them; ResetConfiguration in the finally block
            // removes it again.
            var log = new log4net.Appender.MemoryAppender();
            log4net.Config.BasicConfigurator.Configure(log);
            try
            {
                // The text #12A cannot be parsed as a number, so the receipt is expected to be
                // dropped and a FormatException logged at Error level.
                Assert.Empty(Journals.ToStandardJournal(new IXNOVIK(), file).Receipts.OfType<DirectRegistrationReceipt>());
                Assert.Contains(log.GetEvents(), e => e.Level == log4net.Core.Level.Error && e.MessageObject is System.FormatException);
            }
            finally
            {
                log4net.LogManager.ResetConfiguration();
            }
        }

        [Fact]
        public void IxnovikFile_WhoseModelNameIsUnknown_IsNotCutOffSilently()
        {
            var file = Journals.Write(Journals.NewFolder(), "JOURNAL1.ej",
                Journals.Record(0xF2, 0x99, "3", "Anna", "01.12.2026", "41", "1", "10:00"),
                Journals.Record(0xF2, 0x02, "", "XY-100"),
                Journals.Record(0x01, 0x99, "3", "Anna", "01.12.2026", "42", "1", "10:15"));

            // the caller, P1P2BasedModel.Interpret, logs the failure and skips the range
            Assert.ThrowsAny<System.ArgumentException>(() => new IXNOVIKFile(new IXNOVIK(), file).Interpret(new IndexRange(0, file.Length - 1)));
        }

        [Fact]
        public void Sam4PosRecordThatCannotBeRead_IsLoggedAndSkipped_AndTheOtherRecordsStay()
        {
            // the second transaction has no items, the third an item of an unknown type
            var records = Newtonsoft.Json.Linq.JArray.Parse("[{'transactions':{'head':{'time':'2026-12-01T10:15:00','receiptNumber':42},'data':{'items':[],'fullAmountInclVat':4.0}}},"
                + "{'transactions':{'head':{'time':'2026-12-01T10:20:00','receiptNumber':43},'data':{'fullAmountInclVat':1.0}}},"
                + "{'transactions':{'head':{'time':'2026-12-01T10:25:00','receiptNumber':44},'data':{'items':[{'itemType':'XYZ','number':7}],'fullAmountInclVat':2.0}}}]");
            var log = new log4net.Appender.MemoryAppender();
            log4net.Config.BasicConfigurator.Configure(log);
            try
            {
                // SetFiles reads a journal file with it
                var entries = (Common_Journal.JournalModels.Sam4POS.Entries.Sam4POSJournalEntries)typeof(Common_Journal.JournalModels.Sam4POS.Sam4POSJournal)
                    .GetMethod("Interprete", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(new Common_Journal.JournalModels.Sam4POS.Sam4POSJournal(null), new object[] { records });
                // Only the first transaction survives, and at least one Error event must record
                // the dropped ones.
                Assert.Equal(42, Assert.Single(entries).Head.ReceiptNumber);
                Assert.Contains(log.GetEvents(), e => e.Level == log4net.Core.Level.Error);
            }
            finally
            {
                log4net.LogManager.ResetConfiguration();
            }
        }

        [Fact]
        public void IxnovikAmounts_AreReadAlike_WhereTheDotIsTheDecimalSeparator()
        {
            var file = Journals.IxnovikFile(Journals.NewFolder());
            // The sample is converted under en-US, where the dot is the decimal separator, and the
            // amounts must still come out as 4.00.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            try
            {
                var receipt = Assert.Single(Journals.ToStandardJournal(new IXNOVIK(), file).Receipts.OfType<DirectRegistrationReceipt>());
                Assert.Equal(4.00m, receipt.Positions.OfType<ARegistrationReceiptAmountPosition>().Sum(p => p.Amount));
                Assert.Equal(4.00m, Assert.Single(receipt.Taxes).GrossAmount);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            }
        }

        [Fact]
        public void NegativeNumericText_IsReadAsANegativeNumber_AlsoByTheBcdConverter()
        {
            // Assert.Equal compares -5L with the decimal result, so the text must give exactly
            // minus five.
            Assert.Equal(-5L, Common_Journal.Helper.Converter.ConvertHelper.StringToDecimal("-5"));
            // -1.5 is expected as -150, its value with two decimal places as a signed whole
            // number, with the sign kept.
            Assert.Equal(-150, Common_Journal.Helper.Converter.ConvertHelper.DecimalToUnsignedBCD(-1.5m));
        }

        [Fact]
        public void IxnovikLineCancel_OfOneOfTwoItems_TakesBackTheTaxesOfOneItem()
        {
            // 2 x Kuchen at 4.00 at 7 %, one of them canceled by reference: the receipt keeps 4.00
            var file = Journals.Write(Journals.NewFolder(), "JOURNAL1.ej",
                Journals.Record(0x01, 0x99, "3", "Anna", "01.12.2026", "42", "1", "10:15"),
                Journals.Record(0x01, 0x04, "2", "Kuchen", "2", "4.00", "8.00", "2"),
                Journals.Record(0x01, 0x15, "Storno"),
                Journals.Record(0x01, 0x37, "2", "Kuchen", "-1", "4.00", "-4.00", "2"),
                Journals.Record(0x01, 0x07, "2", "3.74", "0.26", "7%", "4.00"),
                Journals.Record(0x01, 0x06, "CASH", "4.00"),
                Journals.Record(0x62, 0x99, "3", "Anna", "01.12.2026", "43", "1", "22:00"));

            var receipt = Assert.Single(Journals.ToStandardJournal(new IXNOVIK(), file).Receipts.OfType<DirectRegistrationReceipt>());
            Assert.Equal(4.00m, receipt.Positions.OfType<ARegistrationReceiptAmountPosition>().Sum(p => p.Amount));
            Assert.Equal(4.00m, Assert.Single(receipt.Taxes).GrossAmount);
        }

        [Fact]
        public void IxnovikTrainingClerkZ1Report_IsAZ1Report()
        {
            // A single record makes up the whole file, and the converter must read it as an
            // all-clerk report in Z mode with interval 1.
            var file = Journals.Write(Journals.NewFolder(), "JOURNAL1.ej",
                Journals.Record(0x75, 0x99, "3", "Anna", "01.12.2026", "42", "1", "22:00"));

            var report = Assert.Single(Journals.ToStandardJournal(new IXNOVIK(), file).Receipts.OfType<AllClerkReport>());
            Assert.Equal(ReportMode.Z, report.ReportMode);
            Assert.Equal(1, report.ReportInterval);
        }

        [Fact]
        public void IxnovikPluMaintenanceReport_KeepsItsModeAndInterval()
        {
            // The record pair holds a null key and an empty list, so the converter gets no record
            // data at all; mode and interval must still pass through unchanged.
            var records = new KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList>(null, new P1P2BasedRecordList(null));

            var report = Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.Converter.StandardJournal.Report.PluMaintananceReportConverter.Convert(records, ReportMode.Z, 2);

            Assert.Equal(ReportMode.Z, report.ReportMode);
            Assert.Equal(2, report.ReportInterval);
        }

        /// <summary>
        /// Builds a receipt with no positions and one cash payment element of pPaid; pDrawback is
        /// stored as the payment's Drawback, and pTraining marks the header as a training receipt.
        /// </summary>
        static DirectRegistrationReceipt CashReceipt(decimal pPaid, decimal pDrawback, bool pTraining = false)
        {
            return new DirectRegistrationReceipt
            {
                Header = new ReceiptHeader { IsTrainingReceipt = pTraining },
                Positions = new RegistrationReceiptPositionList(),
                ReceiptPayment = new ReceiptPayment
                {
                    Elements = new PaymentElementList { new PaymentElement { CashflowType = CashFlowType.Cash, Amount = pPaid } },
                    Drawback = pDrawback
                }
            };
        }

        [Fact]
        public void PaymentTotals_SalesClearOfAReceiptWithChange_AndOfATrainingReceipt_CancelOut()
        {
            // paid 5.00 cash, change 2.00 (kept negative, as the converters store it)
            var sale = CashReceipt(5.00m, -2.00m);
            var training = CashReceipt(4.00m, 0m, true);
            // The clear receipt lists both earlier receipts as the ones it clears.
            var clear = new SalesClearReceipt { Header = new ReceiptHeader(), ClearedReceipts = new ReceiptList { sale, training } };

            // The sale alone nets 5.00 − 2.00 = 3.00 in cash; with 0 expected overall, the clear
            // receipt must take back exactly what the sale and the training receipt together add.
            var totals = new ReceiptList { sale, training, clear }.GetPaymentTypeValues();

            Assert.Equal(0m, totals[CashFlowType.Cash]);
        }

        [Fact]
        public void PositionList_QueriesKeepTheNumbers_AndAPluWithTwoTaxesIsAddedOnce()
        {
            var plu = new PluPosition
            {
                Item = new Plu { ID = 7, Name = "Cola" },
                Amount = 5.00m,
                Taxrates = new TaxrateList
                {
                    new RegistrationReceiptTaxRate { TaxID = 1, GrossAmount = 3.00m },
                    new RegistrationReceiptTaxRate { TaxID = 2, GrossAmount = 2.00m }
                }
            };
            var returned = new ReturnPosition { Amount = -1.00m };
            var second = new PluPosition { Item = new Plu { ID = 8, Name = "Wasser" }, Amount = 1.00m };
            var positions = new RegistrationReceiptPositionList { plu, returned, second };

            // The two queries run before the numbers are checked, so they must neither renumber
            // nor reorder the list; the numbers follow insertion order 1, 2, 3.
            positions.GetPositionsByType(typeof(PluPosition), true);
            positions.GetSumOfPositionsByType(typeof(PluPosition));
            Assert.Equal(new long[] { 1, 2, 3 }, positions.Select(p => (long)p.PositionNumber).ToArray());
            // GetByPositionNumber(2) must return the very ReturnPosition object that was added.
            Assert.Same(returned, positions.GetByPositionNumber(2));

            var aggregated = new RegistrationReceiptPositionList();
            aggregated.AddOrAggregate(plu);
            aggregated.AddOrAggregate(plu);
            // The same PLU with two tax rates is added twice, and the result is one line of 2 ×
            // 5.00 = 10.00: the amount is counted once per add, not once per tax rate.
            Assert.Equal(10.00m, Assert.IsType<PluPosition>(Assert.Single(aggregated)).Amount);
        }

        [Fact]
        public void FinancialReportFromReceipts_CountsTheReturns()
        {
            // A refund receipt: cash paid out, one return position and one 19 % tax rate, each at
            // −3.00.
            var receipt = CashReceipt(-3.00m, 0m);
            receipt.Positions.Add(new ReturnPosition { Amount = -3.00m });
            receipt.Taxes = new TaxrateList { new RegistrationReceiptTaxRate { TaxID = 1, Rate = 19m, GrossAmount = -3.00m } };

            // ToReport builds the financial report from the receipt list, and its single return
            // measure must carry the −3.00 of the return position.
            var report = (FinancialReport)new ReceiptList { receipt }.ToReport(ReportType.Financial);

            Assert.Equal(-3.00m, Assert.Single(report.Measures.OfType<ReturnMeasure>()).Value);
        }

        [Fact]
        public void DepartmentReportFromReceipts_PassesOverTheReturnOfADepartmentItem()
        {
            var receipt = CashReceipt(1.00m, 0m);
            // The PLU belongs to group 2 and the return names department 3; the paid 1.00 equals
            // 4.00 − 3.00.
            receipt.Positions.Add(new PluPosition { Item = new Plu { ID = 7, Name = "Cola", BelongsToGroupID = 2, BelongsToGroupName = "Getraenke" }, Amount = 4.00m, Multiplier = 2 });
            receipt.Positions.Add(new ReturnPosition { Item = new Common_Journal.JournalModels.Combined.StandardJournal.Current.General.AccountableItems.Department.Department(3, "Kuchen"), Amount = -3.00m, Multiplier = 1 });

            var report = (DepartmentReport)new ReceiptList { receipt }.ToReport(ReportType.Department);

            // The department report must list only the PLU's group at 4.00, passing over the −3.00
            // return.
            Assert.Equal(4.00m, Assert.Single(report.Items).Amount);
        }

        [Fact]
        public void ReportMeasureSum_IsTheSumOfTheAskedType()
        {
            var report = new FinancialReport { Measures = new MeasureList { new ReturnMeasure(1, -3.00m), new ChargeDiscountMeasure(1, -1.00m) } };

            // The ChargeDiscountMeasure of −1.00 must not count as ANegativeTurnoverMeasure; if it
            // did, the sum would be −4.00 instead of −3.00.
            Assert.Equal(-3.00m, report.GetValueSumByAbstractType(typeof(ANegativeTurnoverMeasure)));
        }

        [Fact]
        public void CashOfAFinancialReport_IsItsCashPaymentMeasure()
        {
            var report = new FinancialReport { Measures = new MeasureList { new GenericPaymentTypeMeasure("Karte", CashFlowType.ElectronicCash, 1, 20.00m), new GenericPaymentTypeMeasure("Bar", CashFlowType.Cash, 1, 30.00m) } };

            // The expected text uses the F2 format in the current culture; only the cash measure
            // 30.00 counts, not the card measure 20.00.
            Assert.Equal(30.00m.ToString("F2"), ReceiptHelper.GetCashPaymentAmount(report));
        }

        [Fact]
        public void ReversedPositionRow_KeepsItsValue_AndACancelledOneStaysZero()
        {
            // 10.00 over 3 gives the rounded price 3.33; reversed it is still 10.00, not 9.99
            var row = new PositionRow(System.DateTime.Now, "test");
            // Value 10.00 with multiplier 3 at 19 % gives the rounded unit price 3.33; reversing
            // must restore the value from 10.00 itself, not from 3 × 3.33.
            row.SetValue_ValueMultiplier(10.00m, 3m, 19m, 1);
            row.ReverseValues();
            Assert.Equal(-10.00m, row.Value);
            Assert.Equal(-10.00m, row.TaxRow.GrossAmount);

            var cancelled = new PositionRow(System.DateTime.Now, "test");
            // Price 2.50 times multiplier 4 would be 10.00, but once the position is canceled its
            // value is 0, and reversing must keep it at 0.
            cancelled.SetValue_PriceMultiplier(2.50m, 4m, 19m, 1);
            cancelled.SetPositionCanceled();
            cancelled.ReverseValues();
            Assert.Equal(0m, cancelled.Value);
        }

        [Fact]
        public void SoftwareUpdateReceiptWithoutTexts_IsWrittenAsText()
        {
            var receipt = new SoftwareUpdateReceipt { Header = new ReceiptHeader() };

            // A receipt holding only an empty header must still produce text that includes its
            // type name.
            Assert.Contains("SoftwareUpdateReceipt", receipt.ToString());
        }

        [Fact]
        public void CashflowListAggregatedIntoAnother_KeepsItsOwnAmounts()
        {
            var source = new CashflowRowList { new CashflowRow { Type = CashFlowType.Cash, Amount = 5.00m } };
            var total = new CashflowRowList();
            // The first call aggregates a whole list and the second a single row of the same cash
            // type, giving 5.00 + 3.00 = 8.00.
            total.AddOrAggregate(source);
            total.AddOrAggregate(new CashflowRow { Type = CashFlowType.Cash, Amount = 3.00m });

            Assert.Equal(8.00m, total.GetTotalCashflow());
            // If total had kept source's row object, adding 3.00 into it would also change source,
            // so that row must stay at 5.00.
            Assert.Equal(5.00m, source[0].Amount);
        }

        [Fact]
        public void DiscountOnASubtotalWithoutTaxedLines_KeepsItsAmount()
        {
            // The subtotal covers a single pay-in position, which has no tax rates.
            var subtotal = new SubTotalPosition
            {
                Amount = 40.00m,
                SummedPositions = new RegistrationReceiptPositionList { new PayinPayout.PayinPayoutPosition { Amount = 40.00m } }
            };
            var discount = new ChargeDiscountPosition();

            // −10 % of the subtotal's 40.00 is 40.00 × −10 / 100 = −4.00.
            discount.SetValuesByAffectedPosition(subtotal, -10m, ChargeDiscountValueType.Percent);

            Assert.Equal(-4.00m, discount.Amount);
        }

        [Fact]
        public void AggregatedPluLines_AddUpAmountAndCount_AlsoWithoutATaxList()
        {
            var aggregated = new RegistrationReceiptPositionList();
            // Two lines of the same PLU, ID 7, neither with a tax list set.
            aggregated.AddOrAggregate(new PluPosition { Item = new Plu { ID = 7, Name = "Cola" }, Multiplier = 2m, Amount = 4.00m });
            aggregated.AddOrAggregate(new PluPosition { Item = new Plu { ID = 7, Name = "Cola" }, Multiplier = 3m, Amount = 6.00m });

            var cola = Assert.IsType<PluPosition>(Assert.Single(aggregated));
            // The amounts add up to 4.00 + 6.00 = 10.00 and the multipliers to 2 + 3 = 5.
            Assert.Equal(10.00m, cola.Amount);
            Assert.Equal(5m, cola.Multiplier);
        }

        [Fact]
        public void CreditCardPaymentNames_AreCredit_NotECCard_AndNonCashNames_AreNotCash()
        {
            // The current converter and the _0._BELREVAN one must agree: German and English card
            // names map to Credit, and to the Kreditkarte payment type.
            foreach (var name in new[] { "Kreditkarte", "Credit card" })
            {
                Assert.Equal(CashFlowType.Credit, Common_Journal.JournalModels.Combined.Taxonomie.Current.Helper.Name2PaymentTypeConverter.Name2CashflowType(name));
                Assert.Equal(CashFlowType.Credit, Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.General.Name2PaymentTypeConverter.Name2CashflowType(name));
                Assert.Equal(Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.General.PaymentType.PaymentTypeEnum.Kreditkarte, Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.General.Name2PaymentTypeConverter.ConvertName2PaymentType(name));
            }
            // Non-cash names map to Check in both converters and must not fall back to Cash.
            foreach (var name in new[] { "Bargeldlos", "Cashless" })
            {
                Assert.Equal(CashFlowType.Check, Common_Journal.JournalModels.Combined.Taxonomie.Current.Helper.Name2PaymentTypeConverter.Name2CashflowType(name));
                Assert.Equal(CashFlowType.Check, Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.General.Name2PaymentTypeConverter.Name2CashflowType(name));
            }
        }

        [Fact]
        public void ByteListReadAsString_ReadsOnlyTheRequestedBytes()
        {
            var bytes = System.Text.Encoding.ASCII.GetBytes("ABCDEF");

            // From index 1 of ABCDEF only B, C and D are expected, not the rest of the string; the
            // two ByteList types, from Common_Journal and from CytaNex, must read alike.
            Assert.Equal("BCD", new Common_Journal.JournalModels.General.OriginInfo.ByteList(bytes).ReadAsString(1, 3));
            Assert.Equal("BCD", new CytaNex.Helper.ByteList.ByteList(bytes).ReadAsString(1, 3));
        }
    }
}
