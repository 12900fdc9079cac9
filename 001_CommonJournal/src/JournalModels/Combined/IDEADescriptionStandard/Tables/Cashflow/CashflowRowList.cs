/*
 * Holds a list of payment rows, with helpers to deep-copy it, merge by payment type, flip signs
 * and total the amounts. AddOrAggregate looks up the first row of the incoming Type and grows its
 * Amount; only if none exists does it store a copy. The list overload repeats this for each row.
 * Loops other than the copy constructor step over null entries.
 */
using System.Collections.Generic;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Cashflow
{
    public class CashflowRowList : List<CashflowRow>
    {
        public CashflowRowList()
        {
        }

        /// <summary>
        /// Copy constructor, deep copy!
        /// </summary>
        /// <param name="pOther"></param>
        public CashflowRowList(CashflowRowList pOther)
        {
            if (pOther == null)
            {
                return;
            }
            else
            {
                foreach (CashflowRow item in pOther)
                {
                    CashflowRow clone = new CashflowRow(item);
                    Add(clone);
                }
            }
        }

        public void SetEntryTypeToAll(CashflowEntryType pEntryType)
        {
            foreach (CashflowRow item in this)
            {
                if (item != null)
                    item.CashflowEntryType = pEntryType;
            }
        }

        /// <summary>
        /// When a row of the same Type exists, only its Amount grows; the incoming row's conversion
        /// factor, name and entry type are dropped. Otherwise a copy of the incoming row is stored.
        /// </summary>
        public void AddOrAggregate(CashflowRow pCashflow)
        {
            if (pCashflow == null)
                return;

            // Example: the list holds one row of a type with 10.00, and adding 5.00 of that type
            // leaves one row with 15.00. Only the first match grows, even if several rows of that
            // type are already present.
            CashflowRow item = GetRowByCashflowType_FirstMatch(pCashflow.Type);
            if (item != null)
            {
                item.AddValue(pCashflow.Amount);
            }
            else
                Add(new CashflowRow(pCashflow));
        }

        private CashflowRow GetRowByCashflowType_FirstMatch(CashFlowType pType)
        {
            foreach (CashflowRow item in this)
            {
                if (item != null
                    && item.Type == pType)
                {
                    return item;
                }
            }
            return null;
        }

        public bool ContainsType(CashFlowType pType)
        {
            return GetRowByCashflowType_FirstMatch(pType) != null;
        }

        /// <summary>
        /// The result holds the same row objects, not copies, so changing them changes this list
        /// too. A row of exactly 0 is left out.
        /// </summary>
        public CashflowRowList GetNegativeValues()
        {
            CashflowRowList result = new CashflowRowList();
            foreach (CashflowRow item in this)
            {
                if (item != null && item.Amount < decimal.Zero)
                {
                    result.Add(item);
                }
            }
            return result;
        }

        /// <summary>
        /// Sums signed amounts: 20.00 and -20.00 total 0, and an empty list gives 0.
        /// </summary>
        public decimal GetTotalCashflow()
        {
            decimal result = decimal.Zero;
            foreach (CashflowRow item in this)
            {
                if (item != null)
                    result += item.Amount;
            }
            return result;
        }

        public CashflowRow GetRowByID(long pRowID)
        {
            foreach (CashflowRow item in this)
            {
                if (item != null && item.PkID == pRowID)
                    return item;
            }
            return null;
        }

        /// <summary>
        /// If the incoming list itself holds two rows of one type, they are folded into a single
        /// row here as well.
        /// </summary>
        public void AddOrAggregate(CashflowRowList pList)
        {
            if (pList != null)
                foreach (CashflowRow pRow in pList)
                {
                    AddOrAggregate(pRow);
                }
        }

        public void ReverseValues()
        {
            foreach (var item in this)
            {
                if(item != null)
                    item.ReverseValues();
            }
        }
    }
}
