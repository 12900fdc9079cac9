/*
 * Holds the date span, receipt-number span and checksum that describe one journal file element, as
 * plain settable values.
 */
using System;

namespace Common_Journal.JournalModels.P1P2BasedModel.Element
{
    public class ElementMetadata
    {
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public long StartReceiptNumber { get; set; }
        public long EndReceiptNumber { get; set; }
        public string CheckSum { get; set; }
    }
}
