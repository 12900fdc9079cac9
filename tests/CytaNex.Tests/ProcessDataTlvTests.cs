/*
 * Covers conversion of TSE process data between objects, TLV bytes and strings. The tests write
 * and read back invoices and order receipts, sum taxes and payments by ID, type and currency, and
 * check that copies stay apart from their originals. Further tests cover the BCD, decimal and
 * ByteList helpers. Several tests set the thread culture to en-US or de-DE and restore it in
 * finally, because number text must read back alike with a dot or a comma as decimal separator.
 */
using System.Globalization;
using System.Linq;
using System.Threading;
using CytaNex.Helper;
using CytaNex.Helper.ByteList;
using CytaNex.LogMessages.ApplicationData.Transaction;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.General;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Helper;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Payment;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Taxes;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.MiscData;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.OrderReceipt;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific;
using CytaNex.LogMessages.TLV.Plain;
using CytaNex.LogMessages.TLV.Rich;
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

            // Read as Kassenbeleg, the bytes give an InvoiceProcessData again, which also keeps in
            // PlainContent the exact bytes it was read from.
            var read = Assert.IsType<InvoiceProcessData>(converter.Convert(bytes, new ProcessDataDataType(AoProcessDataType.Kassenbeleg)));

            Assert.Equal(DSFinVKProcessType.AVRechnung, read.DSFinVKProcessType);
            Assert.Equal(11.90m, read.Taxes.Single().GrossAmount);
            Assert.Equal(DSFinVKPaymentType.Unbar, read.PaymentAmounts.Single().PaymentType);
            Assert.Equal(bytes, read.PlainContent);
            // The same bytes read as Bestellung come back as PlainProcessData instead of failing.
            Assert.IsType<PlainProcessData>(converter.Convert(bytes, new ProcessDataDataType(AoProcessDataType.Bestellung)));
        }

        [Fact]
        public void Invoice_SumsTaxesPerID_AndKeepsTheCurrencyOfEachPayment()
        {
            var invoice = new InvoiceProcessData();
            invoice.AddTaxSum(10m, 1);
            invoice.AddTaxSum(5m, 2);
            // Tax ID 2 is added twice and summed, 5 + 3 = 8; ID 1 stays at 10.
            invoice.AddTaxSum(3m, 2);
            invoice.AddPaymentSum(10m, DSFinVKPaymentType.Bar);
            // The same payment type in another currency is a separate entry. Bar in USD holds 8,
            // and the lookup without a currency finds only the 10.
            invoice.AddPaymentSum(8m, DSFinVKPaymentType.Bar, CurrencyCodes.USD);

            Assert.Equal(10m, invoice.Taxes.GetTaxByID(1).GrossAmount);
            Assert.Equal(8m, invoice.Taxes.GetTaxByID(2).GrossAmount);
            Assert.Equal(8m, invoice.PaymentAmounts.GetPaymentAmountByPaymentType(DSFinVKPaymentType.Bar, CurrencyCodes.USD).Single().Amount);
            Assert.Equal(10m, invoice.PaymentAmounts.GetPaymentAmountByPaymentType(DSFinVKPaymentType.Bar).Single().Amount);
        }

        [Fact]
        public void OrderPrices_ReadBackAlike_OnADotDecimalMachine()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            try
            {
                var converter = new ProcessProcessDataStringConverter();
                var order = new ProcessDataOrderReceipt { Positions = new PositionList { new Position { Quantity = 2, Caption = "Tea", PricePerUnit = 1.50m } } };

                // The inner call writes the order as a string and the outer call parses it back;
                // the price must survive under en-US.
                var read = converter.ConvertOrderingData(converter.ConvertOrderingData(order));

                Assert.Equal(1.50m, read.Positions.Single().PricePerUnit);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void CopiedPaymentAmountsAndTaxes_AggregateWithoutChangingTheOriginal()
        {
            var original = new PaymentAmounts { new PaymentAmount { Amount = 10m, PaymentType = DSFinVKPaymentType.Bar, CurrencyCode = CurrencyCodes.USD } };

            // The copy has entries of its own, so aggregating into it leaves the original amount
            // at 10.
            var copy = new PaymentAmounts(original);
            // Same type and currency as the existing entry, so 5 is added to it: 10 + 5 = 15,
            // still in USD.
            copy.AddOrAggregateByType(5m, DSFinVKPaymentType.Bar, CurrencyCodes.USD);

            Assert.Equal(15m, copy.Single().Amount);
            Assert.Equal(CurrencyCodes.USD, copy.Single().CurrencyCode);
            Assert.Equal(10m, original.Single().Amount);

            var originalTaxes = new TaxesList { new TaxAmount(TaxClassification.Standard, 1) { GrossAmount = 10m } };
            var copiedTaxes = new TaxesList(originalTaxes);
            // Adds to tax ID 1 in the copy only: 10 + 5 = 15 there, while the original stays at
            // 10.
            copiedTaxes.AddOrAggregateByID(5m, 1);

            Assert.Equal(15m, copiedTaxes.Single().GrossAmount);
            Assert.Equal(10m, originalTaxes.Single().GrossAmount);
        }

        [Fact]
        public void CopiedPlainAndMiscProcessData_KeepTheirBytes()
        {
            var bytes = new ByteList(new byte[] { 1, 2, 3 });

            // Copy returns the same concrete type, checked with IsType; the bytes are compared by
            // value.
            var plain = Assert.IsType<PlainProcessData>(ProcessDataFactory.Copy(new PlainProcessData { PlainContent = bytes }));
            var misc = Assert.IsType<ProcessDataMiscReceipt>(ProcessDataFactory.Copy(new ProcessDataMiscReceipt { Data = bytes }));

            Assert.Equal(bytes, plain.PlainContent);
            Assert.Equal(bytes, misc.Data);
        }

        [Fact]
        public void UnsignedBcd_KeepsInnerZeroBytesAndTheFifthDigit()
        {
            // Packed BCD, two digits per byte, with a leading zero nibble for an odd digit count.
            // 100 gives 01 00 and keeps the inner zero byte; 12345 gives 01 23 45 with all five
            // digits.
            Assert.Equal(new byte[] { 0x01, 0x00 }, ConvertHelper.IntToUnsigendBCD(100).ToArray());
            Assert.Equal(new byte[] { 0x01, 0x23, 0x45 }, ConvertHelper.IntToUnsigendBCD(12345).ToArray());
        }

        [Fact]
        public void SignedBcd_PacksTheDigitsAndTheSignNibble_AsItsReaderReadsThem()
        {
            // The digits come first, then a sign nibble, padded on the left to whole bytes, with C
            // marking positive and D negative. -42 gives nibbles 0,4,2,D as 04 2D; 123 gives
            // 1,2,3,C as 12 3C.
            Assert.Equal(new byte[] { 0x04, 0x2D }, ConvertHelper.IntToSignedBCD(-42).ToArray());
            Assert.Equal(new byte[] { 0x12, 0x3C }, ConvertHelper.IntToSignedBCD(123).ToArray());
            // The reader takes signed BCD as hundredths, so the bytes of -42 read back as -0.42.
            Assert.Equal("-0.42", ConvertHelper.RawDataToString(ConvertHelper.IntToSignedBCD(-42), TLVDataType.SignedBcd));
        }

        [Theory]
        [InlineData("en-US")]
        [InlineData("de-DE")]
        public void DecimalTlv_IsWrittenInHundredths_AndOrderPricesReadBack(string pCulture)
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo(pCulture);
            try
            {
                var tlv = new TlvDataList { { 0x81, "Amount", 12.5m } };
                // 12.5 is stored as 1250 hundredths in signed BCD: nibbles 0,1,2,5,0,C give 01 25
                // 0C. The text value uses a dot in both cultures.
                Assert.Equal(new byte[] { 0x01, 0x25, 0x0C }, tlv.Single().RawData.ToArray());
                Assert.Equal("12.5", tlv.Single().ValueAsString);

                var converter = new ProcessProcessDataTlvConverter();
                var order = new ProcessDataOrderReceipt { Positions = new PositionList { new Position { Quantity = 2, Caption = "Tea", PricePerUnit = 1.50m } } };
                // The inner Convert writes the order as TLV bytes, and the outer one reads them as
                // Bestellung. Quantity and price must come back unchanged in either culture.
                var read = Assert.IsType<ProcessDataOrderReceipt>(converter.Convert(converter.Convert(order), new ProcessDataDataType(AoProcessDataType.Bestellung)));

                Assert.Equal(2m, read.Positions.Single().Quantity);
                Assert.Equal(1.50m, read.Positions.Single().PricePerUnit);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void ByteList_FindsAPatternAtAnyOffset_AndTrimToSizePadsWithZeros()
        {
            var list = new ByteList(new byte[] { 1, 2, 3 });

            Assert.True(list.Contains(new ByteList(new byte[] { 1, 2, 3 })));
            // Contains matches a run of bytes at any offset, here 2,3 starting at index 1.
            Assert.True(list.Contains(new ByteList(new byte[] { 2, 3 })));
            // Growing to 5 bytes pads the list with two zero bytes.
            list.TrimToSize(5);
            Assert.Equal(new byte[] { 1, 2, 3, 0, 0 }, list.ToArray());
        }

        [Fact]
        public void ByteList_ReadsAFourByteIntAtTheOffset()
        {
            // Reads the four bytes from index 1, 00 00 01 02, most significant first: 0x0102 =
            // 258.
            Assert.Equal(258, new ByteList(new byte[] { 9, 0, 0, 1, 2, 0, 0, 0 }).GetRangeAsInt4(1));
        }

        [Fact]
        public void PlainTlv_ReadsATwoByteFirstLengthAbove255()
        {
            // An outer element with tag 0x30 and length bytes 01 32, that is 0x0132 = 306. Then
            // come three inner elements of 1 tag + 1 length + 100 content bytes each: 3 × 102 =
            // 306.
            var bytes = new ByteList(new byte[] { 0x30, 0x01, 0x32 });
            for (int i = 0; i < 3; i++)
            {
                bytes.Add(0x04);
                bytes.Add(100);
                bytes.AddRange(Enumerable.Repeat((byte)0x41, 100));
            }

            var read = ByteList2PlainTLVConverter.Convert(bytes, 2);

            // One entry for the outer element and one for each inner element, in that order. This
            // shows the length above 255 is read whole from both bytes.
            Assert.Equal(new[] { 306, 100, 100, 100 }, read.Select(pTlv => (int)pTlv.Length));
        }
    }
}
