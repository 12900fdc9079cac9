/*
 * Maps an UnknownReceipt to a ReceiptRow of type Unknown. When the receipt has a header, the row
 * also carries the header's end time, clerk info and receipt number.
 */
using System;
using Common_Journal.Converter.StandardJournal.IDEA.RowConverter.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Special;
using Common_Journal.JournalModels.Tables.Receipt;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.HeaderFooter.Header;
using Common_Journal.JournalModels.General;

namespace Common_Journal.Converter.StandardJournal.IDEA.RowConverter.Unknown
{
    public class UnknownReceiptConverter : ARowConverter<ReceiptRow, UnknownReceipt>
    {
        protected override ReceiptRow CreateNewRow(ReceiptHeader pHeader)
        {
            ReceiptRow resultRow = new ReceiptRow(
                pHeader.EndDateTime,
                "",
                pHeader.ClerkInfo)
            {
                ReceiptType = ReceiptType.Unknown,
                ReceiptNumber = pHeader.ReceiptNumber
            };
            return resultRow;
        }

        public override ReceiptRow Convert(UnknownReceipt pReport)
        {
            // This fallback row comes from the parameterless constructor. A null report or missing
            // header returns it marked Unknown instead of throwing.
            ReceiptRow resultRow = new ReceiptRow()
            {
                ReceiptType = ReceiptType.Unknown
            };

            if (pReport == null || pReport.Header == null)
                return resultRow;

            // When a header exists, a fresh row from CreateNewRow is returned and the fallback row
            // is discarded.
            ReceiptRow resultList = CreateNewRow(pReport.Header);

            return resultList;
        }
    }
}
