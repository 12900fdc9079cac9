/*
 * Turns TLV-encoded process data into typed objects and typed objects into bytes. The byte-level
 * Convert parses the bytes once and picks a reader by process type. It falls back to plain data
 * when the type is unknown or reading throws; either way the raw bytes stay in PlainContent. The
 * TlvDataList overloads flatten the list to bytes and use the same readers.
 */
using BerTlv;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.General;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.MiscData;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.OrderReceipt;
using CytaNex.LogMessages.TLV.Rich;
using System;
using System.Collections.Generic;
using System.Linq;
using CytaNex.Helper.ByteList;

namespace CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Helper
{
    // The reading side of the TLV process data converter and its byte-level entry points: reads
    // back the containers that the writing methods build.
    public partial class ProcessProcessDataTlvConverter
    {
        public TlvDataList ConvertPlainProcessData(PlainProcessData pData)
        {
            // Null data or null content becomes an empty primitive entry, so the list still holds
            // its single PRIM_DATA element.
            return new TlvDataList { { (byte)TagType.PRIM_DATA, "PlainData", pData?.PlainContent ?? new ByteList() } };
        }

        public PlainProcessData ConvertPlainProcessData(TlvDataList pFormat)
        {
            // A null list gives null content.
            return new PlainProcessData { PlainContent = pFormat?.ToPlainBytes() };
        }

        public InvoiceProcessData ConvertInvoiceData(TlvDataList pFormat)
        {
            return ReadInvoice(Parse(pFormat?.ToPlainBytes()));
        }

        public ProcessDataOrderReceipt ConvertOrderingData(TlvDataList pFormat)
        {
            return ReadOrder(Parse(pFormat?.ToPlainBytes()));
        }

        public ProcessDataMiscReceipt ConvertMiscData(TlvDataList pFormat)
        {
            return ReadMisc(Parse(pFormat?.ToPlainBytes()));
        }

        public ByteList Convert(AProcessData pProcessData)
        {
            TlvDataList lTlv;
            // Anything that is not one of the three typed kinds is written as plain data. A null
            // value becomes null after the cast, and its content is then written empty.
            if (pProcessData is InvoiceProcessData) lTlv = ConvertInvoiceData(pProcessData as InvoiceProcessData);
            else if (pProcessData is ProcessDataOrderReceipt) lTlv = ConvertOrderingData(pProcessData as ProcessDataOrderReceipt);
            else if (pProcessData is ProcessDataMiscReceipt) lTlv = ConvertMiscData(pProcessData as ProcessDataMiscReceipt);
            else lTlv = ConvertPlainProcessData(pProcessData as PlainProcessData);
            return lTlv.ToPlainBytes();
        }

        /// <summary>
        /// Reads the bytes by the process type, as ProcessDataFactory maps the types; bytes that do
        /// not read as that type are kept as plain process data.
        /// </summary>
        public AProcessData Convert(ByteList pProcessData, ProcessDataDataType pType)
        {
            // Null bytes give null rather than empty plain data.
            if (pProcessData == null)
            {
                return null;
            }
            AProcessData lResult;
            try
            {
                List<Tlv> lTlv = Parse(pProcessData);
                // A null type falls to the default branch, and the data stays plain.
                switch (pType?.AsEnum)
                {
                    case AoProcessDataType.Kassenbeleg: lResult = ReadInvoice(lTlv); break;
                    case AoProcessDataType.Bestellung: lResult = ReadOrder(lTlv); break;
                    case AoProcessDataType.SonstigerVorgang: lResult = ReadMisc(lTlv); break;
                    default: lResult = new PlainProcessData(); break;
                }
            }
            catch (Exception)
            {
                // Any parse or read error ends here instead of reaching the caller, for example a
                // missing sequence, too few children or an unknown process type name.
                lResult = new PlainProcessData();
            }
            // Set after the switch so that every result, typed or plain, keeps the exact bytes it
            // was read from.
            lResult.PlainContent = pProcessData;
            return lResult;
        }

        private static List<Tlv> Parse(ByteList pBytes)
        {
            // Null or empty input yields no entries without calling the parser.
            return pBytes == null || pBytes.Count == 0 ? new List<Tlv>() : Tlv.ParseTlv(pBytes.ToArray()).ToList();
        }

        // InvoiceContainer { ProcessType, TaxesContainer { taxes }, PaymentContainer { payments } }
        private InvoiceProcessData ReadInvoice(List<Tlv> pTlv)
        {
            var lResult = new InvoiceProcessData();
            // The first sequence holds its children in a fixed order: index 0 is the process type
            // name in ASCII, 1 the taxes container and 2 the payments container. Fewer than three
            // children, or a name that Enum.Parse does not know, throws.
            var lInvoice = pTlv.First(pT => pT.Tag == (byte)TagType.SEQ_TLV).Children.ToList();
            lResult.DSFinVKProcessType = (DSFinVKProcessType)Enum.Parse(typeof(DSFinVKProcessType), global::System.Text.Encoding.ASCII.GetString(lInvoice[0].Value));
            lResult.Taxes = ConvertTaxList(lInvoice[1].Children.ToList());
            lResult.PaymentAmounts = ConvertPaymentAmounts(lInvoice[2].Children.ToList());
            return lResult;
        }

        // OrderReceiptContainer { Positions { SinglePositionContainer ... } }
        private static ProcessDataOrderReceipt ReadOrder(List<Tlv> pTlv)
        {
            var lResult = new ProcessDataOrderReceipt();
            // Single requires the sequence to have exactly one child, the positions container.
            // Each of that container's children is one position, read by Position.FromTLV.
            var lPositions = pTlv.First(pT => pT.Tag == (byte)TagType.SEQ_TLV).Children.Single();
            foreach (Tlv lPositionTlv in lPositions.Children)
            {
                var lPosition = new Position();
                lPosition.FromTLV(new List<Tlv> { lPositionTlv });
                lResult.Positions.Add(lPosition);
            }
            return lResult;
        }

        private static ProcessDataMiscReceipt ReadMisc(List<Tlv> pTlv)
        {
            // Takes the value of the first primitive entry; without one, the data is an empty byte
            // list rather than null.
            var lData = pTlv.FirstOrDefault(pT => pT.Tag == (byte)TagType.PRIM_DATA);
            return new ProcessDataMiscReceipt { Data = new ByteList(lData?.Value ?? new byte[0]) };
        }
    }
}
