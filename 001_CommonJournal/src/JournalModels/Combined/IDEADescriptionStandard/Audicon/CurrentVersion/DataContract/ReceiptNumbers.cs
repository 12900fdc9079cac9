/*
 * XML-serialized part of DataContract holding the receipt-number flag.
 */
namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.DataContract
{
    public class ReceiptNumbers
    {
        public bool isRunningNumber { get; set; }
    }
}
