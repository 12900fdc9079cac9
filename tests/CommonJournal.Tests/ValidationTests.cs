using Common_Journal.JournalModels.Combined.StandardJournal.Current;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.HeaderFooter.Header;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.DirectAccounting;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Validation.Tests;
using Xunit;

namespace CommonJournal.Tests
{
    public class ValidationTests
    {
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
            test.StatusChanged += (pSender, pArgs) => ended++;

            test.DoValidation();

            // one end of the process sends two status reports (end time, then 100 %)
            Assert.Equal(2, ended);
        }
    }
}
