/*
 * Converts an UnknownReceipt into a ReceiptRow marked ReceiptType.Unknown that carries only header
 * data; nothing beyond the header is transferred.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Receipt;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Converter.IDEA.RowConverter.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.HeaderFooter.Footer;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.HeaderFooter.Header;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Special;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Converter.IDEA.RowConverter.Unknown
{
    public class UnknownReceiptConverter : ARowConverter<ReceiptRow, UnknownReceipt>
    {
        /// <summary>
        /// Copies the date and time, clerk info and receipt number from the header and sets the
        /// type to Unknown.
        /// </summary>
        protected override ReceiptRow CreateNewRow(ReceiptHeader pHeader)
        {
            return new ReceiptRow(pHeader.DateTime, "", pHeader.ClerkInfo)
                   {
                       ReceiptType   = ReceiptType.Unknown,
                       ReceiptNumber = pHeader.ReceiptNumber
                   };
        }

        public override ReceiptRow Convert(UnknownReceipt pReport)
        {
            // This fallback row is returned when the receipt or its header is null, so the caller
            // still gets a row typed Unknown, just without a date, clerk or number.
            var ret= new ReceiptRow {ReceiptType = ReceiptType.Unknown};
            if(pReport == null || pReport.Header == null)
            {
                return ret;
            }
            ret = CreateNewRow(pReport.Header);

            return ret;
        }
        
    }
}
