using System.Linq;
using CytaNex.LogMessages.ApplicationData.Transaction;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.General;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Helper;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Payment;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Taxes;
using Xunit;

namespace CytaNex.Tests
{
    public class ProcessDataTlvTests
    {
        [Fact]
        public void Invoice_ReadsBackFromItsTlvBytes_AndUnreadableBytesStayPlain()
        {
            var converter = new ProcessProcessDataTlvConverter();
            var invoice = new InvoiceProcessData { DSFinVKProcessType = DSFinVKProcessType.AVRechnung };
            invoice.AddTaxSum(11.90m, TaxClassification.Standard);
            invoice.AddPaymentSum(11.90m, DSFinVKPaymentType.Unbar);
            var bytes = converter.Convert(invoice);

            var read = Assert.IsType<InvoiceProcessData>(converter.Convert(bytes, new ProcessDataDataType(AoProcessDataType.Kassenbeleg)));

            Assert.Equal(DSFinVKProcessType.AVRechnung, read.DSFinVKProcessType);
            Assert.Equal(11.90m, read.Taxes.Single().GrossAmount);
            Assert.Equal(DSFinVKPaymentType.Unbar, read.PaymentAmounts.Single().PaymentType);
            Assert.Equal(bytes, read.PlainContent);
            Assert.IsType<PlainProcessData>(converter.Convert(bytes, new ProcessDataDataType(AoProcessDataType.Bestellung)));
        }
    }
}
