/*
 * Encodes cash-register process data as nested TLV lists: invoices with taxes and payments, order
 * receipts with positions, and miscellaneous raw data. It also decodes tax and payment lists back
 * from parsed TLV. Money amounts and rates become integers scaled by 10 to the power of a
 * precision, 2 by default, and decoding divides by the same factor. Encoders and decoders share
 * this scaling and a fixed child order, first value under TagType.PRIM_DATA and second under 0x82,
 * which the decoders read by position.
 */
using BerTlv;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Payment;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Taxes;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.OrderReceipt;
using CytaNex.LogMessages.TLV.Rich;
using System;
using System.Collections.Generic;
using System.Linq;
using CytaNex.Helper;
using CytaNex.Helper.ByteList;

namespace CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Helper
{
    public partial class ProcessProcessDataTlvConverter : ICashregisterSpecificProcessDataConverter<TlvDataList>
    {
        // No Documentation
        public int GetDataModelVersion()
        {
            // Reports 1 as the version of the data model this converter writes.
            return 1;
        }

        #region Methods (4) 

        private static TlvDataList ConvertPositions(PositionList pPositions, int pDecimalValuePrecision=2)
        {
            var posList = new TlvDataList();
            var positionData = new TlvDataList();

            // A null list or null entries are skipped, but the Positions sequence is still added,
            // empty if nothing remains.
            if (pPositions != null)
            {
                foreach (var position in pPositions)
                {
                    if (position != null)
                    {
                        positionData.Add(position.ToTLV());
                    }
                }
            }

            posList.Add((byte)TagType.SEQ_TLV, "Positions", positionData);

            return posList;
        }

        private static TlvDataList ConvertTaxList(TaxesList pTaxes, int pDecimalValuePrecision = 2)
        {
            var retVal = new TlvDataList();

            // pTaxes must not be null; ConvertInvoiceData replaces a null list with an empty one
            // before calling this.
            foreach (var taxAmount in pTaxes)
            {
                var taxTlv = new TlvDataList();
                // Amount and rate are both scaled by the precision factor, so a gross amount of
                // 19.99 is written as 1999.
                taxTlv.Add((byte)TagType.PRIM_DATA, "TaxAmount", Decimal2Integer(taxAmount.GrossAmount, pDecimalValuePrecision));
                taxTlv.Add((byte)0x82, "TaxRate", Decimal2Integer(taxAmount.Rate, pDecimalValuePrecision));

                retVal.Add((byte)TagType.SEQ_TLV, "SingleTaxrateContainer", taxTlv);
            }

            return retVal;
        }

        private TaxesList ConvertTaxList(List<Tlv> pTLVData, int pDecimalValuePrecision = 2)
        {
            var retVal = new TaxesList();

            if (pTLVData != null)
            {
                foreach (var tlv in pTLVData)
                {
                    var taxAmount = new TaxAmount();

                    // Tax Amount
                    var children = tlv.Children.ToList();
                    // Each container is read by position, with the first child as the amount and
                    // the second as the rate, matching the order the encoder writes them; a
                    // container with fewer than two children throws.
                    var tlvTaxAmount = children[0];
                    taxAmount.GrossAmount = ParseAsDecimal(new ByteList(tlvTaxAmount.Data), pDecimalValuePrecision);

                    // Tax Rate
                    var tlvTaxRate = children[1];
                    taxAmount.Rate = ParseAsDecimal(new ByteList(tlvTaxRate.Data), pDecimalValuePrecision);

                    retVal.Add(taxAmount);
                }
            }

            return retVal;
        }

        private TlvDataList ConvertPaymentAmounts(PaymentAmounts pAmounts,int pDecimalValuePrecision = 2)
        {
            var retVal = new TlvDataList();

            if (pAmounts != null)
            {
                foreach (var paymentAmount in pAmounts)
                {
                    var payTlv = new TlvDataList();
                    payTlv.Add((byte)TagType.PRIM_DATA, "Amount", Decimal2Integer(paymentAmount.Amount,pDecimalValuePrecision));
                    // The payment type is written as its enum name, which ParseAsString turns back
                    // into the enum when decoding.
                    payTlv.Add((byte)0x82, "PaymentType", paymentAmount.PaymentType.ToString());

                    retVal.Add((byte)TagType.SEQ_TLV, "SinglePaymentContainer", payTlv); 
                }
            }

            return retVal;
        }

        private PaymentAmounts ConvertPaymentAmounts(List<Tlv> pTLVData, int pDecimalValuePrecision = 2)
        {
            var retVal = new PaymentAmounts();

            if (pTLVData != null)
            {
                foreach (var tlv in pTLVData)
                {
                    var payAmount = new PaymentAmount();

                    var children = tlv.Children.ToList();
                    var amountTlv = children[0];
                    payAmount.Amount = ParseAsDecimal(new ByteList(amountTlv.Data), pDecimalValuePrecision);

                    var typeTlv = children[1];
                    payAmount.PaymentType = ParseAsString(typeTlv);
                    
                    retVal.Add(payAmount);
                }
            }
            
            return retVal;
        }

        private static DSFinVKPaymentType ParseAsString(Tlv pAsTlv)
        {
            var unknownType = DSFinVKPaymentType.UnknownType;
            
            // The child's Data is parsed as TLV again, and the first element's value is read as
            // ASCII text.
            var asString = ConvertHelper.RawDataToString(new ByteList(Tlv.ParseTlv(pAsTlv.Data.ToArray()).ToList()[0].Value), TLVDataType.Ascii);
            

            // Empty text or a name that Enum.Parse rejects yields UnknownType instead of an
            // exception.
            if (!string.IsNullOrEmpty(asString))
            {
                try
                {
                    return (DSFinVKPaymentType)Enum.Parse(typeof(DSFinVKPaymentType), asString);
                }
                catch
                {
                    return unknownType;
                }
            }

            return unknownType;
        }

        private static decimal ParseAsDecimal(ByteList pBytes, int pPrecision)
        {
            // As with strings, the bytes are parsed as TLV, and only the first element's value is
            // turned into an int before rescaling.
            var plainTlv = Tlv.ParseTlv(pBytes.ToArray());
            var tlvChild = plainTlv.ToList();

            var byteValue = new ByteList(tlvChild[0].Value);

            var tlvValue = byteValue.GetRangeAsInt(0, byteValue.Count);

            return Int2Decimal(tlvValue, pPrecision);
        }

        private static decimal Int2Decimal(int asInt, int pPrecision)
        {
            // Dividing by a decimal factor keeps the fraction: 1999 with precision 2 gives 19.99.
            return asInt/ GetPrecisionFactor(pPrecision);
        }

        private static long Decimal2Integer(decimal pAsInt, int pPrecision)
        {
            // The cast to long drops any digits beyond the precision, so a rate of 7.005 becomes
            // 700, not 701.
            return (long)(pAsInt * GetPrecisionFactor(pPrecision));
        }

        private static decimal GetPrecisionFactor(int pPrecision)
        {
            // Math.Pow works in double and the result is converted to decimal; for precision 2 the
            // factor is 100.
            return (decimal)Math.Pow(10, pPrecision);
        }

        #region Cashregister

        // No Documentation
        public TlvDataList ConvertInvoiceData(InvoiceProcessData pData)
        {
            var taxesList = pData.Taxes;
            var paymentAmounts = pData.PaymentAmounts;
            var dSFinVKProcessType = pData.DSFinVKProcessType;

            var tlvData = new TlvDataList();
            var invoiceData = new TlvDataList();

            // A null taxes or payments list is encoded as an empty container rather than left out.
            if (taxesList == null)
            {
                taxesList = new TaxesList();
            }

            // The invoice container holds, in order, the DSFinVK process type as text, the taxes
            // container and the payment container.
            invoiceData.Add((byte)TagType.PRIM_DATA, "ProcessType", dSFinVKProcessType.ToString());
            invoiceData.Add((byte)TagType.SEQ_TLV, "TaxesContainer", ConvertTaxList(taxesList), false, false);

            if (paymentAmounts == null)
            {
                paymentAmounts = new PaymentAmounts();
            }

            invoiceData.Add((byte)TagType.SEQ_TLV, "PaymentContainer", ConvertPaymentAmounts(paymentAmounts), false, false);

            tlvData.Add((byte)TagType.SEQ_TLV, "InvoiceContainer", invoiceData, false, false);

            return tlvData;
        }

        // No Documentation
        public TlvDataList ConvertOrderingData(ProcessDataOrderReceipt pData)
        {
            var positions = pData.Positions;

            // Order receipts get an OrderReceiptContainer around the Positions sequence built by
            // ConvertPositions.
            return new TlvDataList
                {
                    {(byte) TagType.SEQ_TLV, "OrderReceiptContainer", ConvertPositions(positions)}
                };
        }

        // No Documentation
        public TlvDataList ConvertMiscData(MiscData.ProcessDataMiscReceipt pData)
        {
            var bytes = pData.Data;

            var miscContainer = new TlvDataList();
            var miscData = new TlvDataList();
            
            // The raw misc bytes are written as one primitive entry, and that list is added to the
            // outer list as it stands.
            miscData.Add((byte)TagType.PRIM_DATA, "MiscData", bytes);

            miscContainer.Add(miscData);

            return miscContainer;
        }
        #endregion
        #endregion Methods 
    } // end of ProcessProcessDataTlvConverter
} // end of namespace CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Helper
