/*
 * Filter holding receipt types as System.Type objects; the list starts null.
 */
using System;
using System . Collections . Generic;

namespace Common_Journal . JournalModels . Combined . StandardJournal . Current . JournalFilter
{
    public class ReceiptTypeFilter : AFilterDTO
    {
        public List<Type> ReceiptTypes
        {
            get;
            set;
        }
    }
}
