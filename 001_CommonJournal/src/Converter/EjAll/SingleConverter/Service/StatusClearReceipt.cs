/*
 * Receipt type that adds nothing to the service receipt it extends.
 */
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Service;

namespace Common_Journal.Converter.EjAll.SingleConverter.Service
{
    public class StatusClearReceipt : ServiceReceipt
    {
    }
}
