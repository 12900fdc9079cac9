/*
 * Converts a programming receipt into a single receipt row of type Programming that carries the
 * header's date, clerk and receipt number.
 */
using System;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Receipt;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Converter.IDEA.RowConverter.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.HeaderFooter.Header;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Programming;


namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Converter.IDEA.RowConverter.Programming
{
    public class ProgrammingReceipt2ReceiptRow : ARowConverter<ReceiptRow, ProgrammingReceipt>
    {
        /// <summary>
        /// Unlike the registration converter, this passes ClerkInfo straight to the row instead of
        /// building a Clerk.
        /// </summary>
        protected override ReceiptRow CreateNewRow(ReceiptHeader pHeader)
        {
            return new ReceiptRow(pHeader.DateTime, "", pHeader.ClerkInfo)
            {
                ReceiptType = ReceiptType.Programming,
                ReceiptNumber = pHeader.ReceiptNumber
            };
        }

        public override ReceiptRow Convert(ProgrammingReceipt pReceipt)
        {
            if (pReceipt == null)
            {
                throw new ArgumentNullException(nameof(pReceipt));
            }

            if (pReceipt.Header == null)
            {
                throw new ArgumentException("Header is null");
            }

            // A receipt number of 0 yields no row, so callers must expect a null result as well as
            // the two exceptions above.
            if (pReceipt.Header.ReceiptNumber == 0)
            {
                return null;
            }

            return CreateNewRow(pReceipt.Header);
        }
    }
}
