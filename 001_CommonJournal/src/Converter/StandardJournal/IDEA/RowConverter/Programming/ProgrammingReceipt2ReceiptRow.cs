/*
 * Produces one receipt row of type Programming for a programming receipt, stamped with the
 * header's end time, clerk info and receipt number. Receipts numbered 0 return null instead of a
 * row, so callers must be ready for a null result.
 */
using System;
using Common_Journal.Converter.StandardJournal.IDEA.RowConverter.General;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.HeaderFooter.Header;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Programming;
using Common_Journal.JournalModels.Tables.Receipt;
using Common_Journal.Validation;

namespace Common_Journal.Converter.StandardJournal.IDEA.RowConverter.Programming
{
    public class ProgrammingReceipt2ReceiptRow : ARowConverter<ReceiptRow, ProgrammingReceipt>
    {
        protected override ReceiptRow CreateNewRow(ReceiptHeader pHeader)
        {
            var row = new ReceiptRow(pHeader.EndDateTime, "", pHeader.ClerkInfo) {ReceiptType = ReceiptType.Programming, ReceiptNumber = pHeader.ReceiptNumber};
            return row;
        }

        public override ReceiptRow Convert(ProgrammingReceipt pReceipt)
        {
            if (pReceipt == null) throw new ArgumentNullException("pReceipt");
            // CreateNewRow dereferences the header, so the header is checked before the
            // receipt-number test.
            if (pReceipt.Header == null) throw new ArgumentException("Header is null");

            
            // First Receipts are auto-generated and have no Receipt-Number.
            if (pReceipt.Header.ReceiptNumber == 0) return null;

            var row = CreateNewRow(pReceipt.Header);

            return row;
        }
    }
}
