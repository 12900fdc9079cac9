/*
 * Gathers every criterion a search can use, plus SearchBy. The base StartSearch_Sync reads none of
 * them, so which fields count is left to each overriding searcher.
 */
using System;
using System.Xml.Serialization;

namespace Common_Journal.JournalModels.General.Searcher.Para
{
    public class AJournalModelSearchParameter
    {
        public InterpretationParameter InterpretationParameter { get; set; }
        public SearchBy SearchBy { get; set; }
        public long ReceiptNumber { get; set; }
        public DateTime Date { get; set; }
        public ReceiptTypeSearchParameter ReceiptTypeParameter { get; set; }
        public long TableNumber { get; set; }
        public decimal Taxrate { get; set; }
        public string Text { get; set; }
    }
}
