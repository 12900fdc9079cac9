/*
 * Shared base for text lines and a logo printed before or after receipt data.
 */
using System.Collections.Generic;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.HeaderFooter.Logo;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General.PostPreDataInformation
{
    public abstract class APostPreDataInformation
    {
        public List<string> TextLines { get; set; }
        public ReceiptLogo Logo { get; set; }
    }
}
