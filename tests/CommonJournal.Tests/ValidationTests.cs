/*
 * Checks validation steps of the journal models against small hand-built inputs: a receipt-taxes
 * test on a standard journal with zero or two empty receipts, an IXNOVIK structure test on a
 * record list with odd entries, two private security-content checks given a hand-filled
 * InvoiceProcessData for the TSE side, and the row numbers of grouped warnings. The journal-based
 * tests follow one order: SetFiles, CreateIndex_Sync, then Interpret. They read RecordList only
 * after that sequence, then search its header groups or insert entries.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.HeaderFooter.Header;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.DirectAccounting;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Validation.Tests;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.Validation;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests.SecurityContentTest;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.Validation.Messages;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Payment;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Taxes;
using Xunit;

namespace CommonJournal.Tests
{
    public class ValidationTests
    {
        /// <summary>
        /// Runs with zero and with two receipts, so the number of status reports is shown not to
        /// depend on how many receipts are checked. With zero the loop adds nothing and the
        /// validation still has to end.
        /// </summary>
        [Theory]
        [InlineData(0)]
        [InlineData(2)]
        public void ReceiptTaxesValidation_EndsItsProcessOnce(int pReceipts)
        {
            var journal = new StandardJournal();
            for (var i = 0; i < pReceipts; i++)
            {
                journal.Receipts.Add(new DirectRegistrationReceipt { Header = new ReceiptHeader() });
            }
            var test = new ReceiptTaxesValidationTest(journal);
            var ended = 0;
            // Counts every StatusChanged event, not only end reports. Any extra report per receipt
            // would push the count past 2.
            test.StatusChanged += (pSender, pArgs) => ended++;

            test.DoValidation();

            // one end of the process sends two status reports (end time, then 100 %)
            Assert.Equal(2, ended);
        }

        [Fact]
        public void IxnovikStructureTest_PassesOverAnUnclassifiedAndAMissingRecord()
        {
            var model = new IXNOVIK();
            model.SetFiles(new List<FileInfo> { Journals.IxnovikFile(Journals.NewFolder()) });
            model.CreateIndex_Sync();
            model.Interpret(new InterpretationParameter());
            // Inserted after interpretation so the structure test meets a null entry at index 1.
            // At index 3, counted after the first insert, it meets a record created only with the
            // list and never filled from file bytes.
            model.RecordList.Insert(1, null);
            model.RecordList.Insert(3, new IXNOVIKRecord(model.RecordList));
            var test = new IXNOVIKStructureTest(model);

            // Record.Exception returns null when the call throws nothing, so the test passes only
            // if both odd entries are passed over.
            Assert.Null(Record.Exception(() => test.DoValidation()));
        }

        [Fact]
        public void CashDeclarationWithTwoUnbarDifferences_AddsThemUp()
        {
            // The added records come before the Z report, and the header grouping below must yield
            // exactly one drawer report group from them, or Single throws. They hold two entries
            // with their own differences of 1.50 and 2.50.
            var file = Journals.EjAllFile(Journals.NewFolder(),
                Journals.Record(0xCF, 0xFF, "20261201", "1400", "21", "1", "3"),
                Journals.Record(0xCF, 0xFE, "1", "EC", "20.00"),
                Journals.Record(0xCF, 0x03, "1", "1.50"),
                Journals.Record(0xCF, 0xFE, "2", "Scheck", "10.00"),
                Journals.Record(0xCF, 0x03, "2", "2.50"));
            var model = new EJAll();
            model.SetFiles(new List<FileInfo> { file });
            model.CreateIndex_Sync();
            model.Interpret(new InterpretationParameter());
            var drawerReport = model.RecordList.GroupByHeader().Single(g => g.Key.Classification.RecordType == P1ContentType.DrawerReport).Value;
            // the TSE holds the inverted differences, 1.50 + 2.50, as unbar
            var tse = new InvoiceProcessData();
            // Both sums are negative: 1.50 + 2.50 = 4.00, inverted to -4.00, once as an unbar
            // payment and once as a tax sum. The check therefore has to add both differences
            // before comparing.
            tse.AddPaymentSum(-4.00m, DSFinVKPaymentType.Unbar);
            tse.AddTaxSum(-4.00m, TaxClassification.Unknown);
            var test = new SecurityContentTest(model);

            // CheckCashDeclaration is private, so it is looked up by name. If it is renamed or its
            // parameters change, GetMethod returns null or Invoke fails, and the test breaks on
            // the lookup rather than on the assertion.
            typeof(SecurityContentTest).GetMethod("CheckCashDeclaration", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(test, new object[] { tse, drawerReport, null });

            // Zero errors means the summed differences matched the TSE amounts.
            Assert.Equal(0, test.ErrorCount);
        }

        [Fact]
        public void WarningsWithARow_KeepTheirOwnRow_AlsoWithoutADataSource()
        {
            var noSource = new GroupedValidationMessageList();
            // Without a data source, the row given with the warning, 5, still ends up in the
            // message's table reference.
            noSource.AddWarning("no source", 5);
            Assert.Equal(5, noSource.GetAllMessages().Single().DataOrigin.TableReference.Row);

            var source = new Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.DataOriginInfo { OriginalFile = new FileInfo("journal.ej") };
            // With a data source, every warning keeps its own row (3 and 7, in the order added)
            // rather than one shared row. The source's file name is carried into each message's
            // origin.
            var messages = new GroupedValidationMessageList(source);
            messages.AddWarning("first", 3);
            messages.AddWarning("second", 7);
            Assert.Equal(new long[] { 3, 7 }, messages.GetAllMessages().Select(m => m.DataOrigin.TableReference.Row).ToArray());
            Assert.Equal("journal.ej", messages.GetAllMessages()[0].DataOrigin.OriginalFileAsString);
        }

        [Fact]
        public void PayInWithCashInTheJournal_ButNoPaymentAmountsInTheTse_IsReportedAsAnError()
        {
            // A pay-in of 20.00 paid BAR. The base journal has no pay-in, so the group search
            // below finds exactly this one.
            var file = Journals.EjAllFile(Journals.NewFolder(),
                Journals.Record(0x50, 0xFF, "20261201", "1000", "19", "1", "3"),
                Journals.Record(0x50, 0x12, "1", "Einlage", "20.00"),
                Journals.Record(0x50, 0x0F, "322", "BAR", "20.00"));
            var model = new EJAll();
            model.SetFiles(new List<FileInfo> { file });
            model.CreateIndex_Sync();
            model.Interpret(new InterpretationParameter());
            // Single over the header groups whose records contain a PayinPayOut content type; it
            // throws if there are none or several.
            var payIn = model.RecordList.GroupByHeader().Single(g => g.Value.ContainsContentType(P2ContentType.PayinPayOut)).Value;
            // the TSE holds the pay-in's taxes but no payment amounts
            var tse = new InvoiceProcessData { PaymentAmounts = null };
            // Taxes are set but PaymentAmounts stays null, so the check meets cash in the journal
            // with no payment list on the TSE side.
            tse.AddTaxSum(20.00m, TaxClassification.Unknown);
            var test = new SecurityContentTest(model);

            typeof(SecurityContentTest).GetMethod("CheckPayInPayout", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(test, new object[] { tse, payIn, null });

            // Exactly one error: the missing payment amounts are reported as an error and not
            // thrown out of Invoke.
            Assert.Equal(1, test.ErrorCount);
        }
    }
}
