/*
 * Base for converters that turn a journal model TB into a result TA through Convert, with
 * CreateNewRow building the header-based starting value.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.HeaderFooter.Header;
namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Converter.IDEA.RowConverter.General
{
    public abstract class ARowConverter<TA, TB>
    {
        public int DebugReceiptNumber = 4;

        protected abstract TA CreateNewRow(ReceiptHeader pHeader);
        public abstract TA Convert(TB pReport);
    }
}
