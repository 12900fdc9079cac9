/*
 * Filter settings naming receipt classes by their runtime Type; the list starts null.
 */
using System;
using System.Collections.Generic;

using Common_Journal.JournalModels.StandardJournal.Current.Receipt.General;

namespace Common_Journal.JournalModels.StandardJournal.Current.JournalFilter
{
    public class ReceiptTypeFilter : AFilterDTO
    {
        public List<Type> ReceiptTypes { get; set; }
    }
}
