namespace Common_Journal.Converter.EjAll
{
    using System.Collections.Generic;

    using Common_Journal.JournalModels.StandardJournal.Current.Receipt.General;
    using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Table.General;

    /// <summary>
    /// List of receipts that belong to tables; it can be filtered or thinned by table number.
    /// Entries added through the base list may not be table receipts, and the methods here skip
    /// those.
    /// </summary>
    public class TableReceiptList : ReceiptList
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TableReceiptList"/> class.
        /// </summary>
        public TableReceiptList(TableReceiptList pTableReceiptList)
        {
            // A null source yields an empty list rather than an exception.
            if (pTableReceiptList != null)
            {
                foreach (var r in pTableReceiptList)
                {
                    Add(r);
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TableReceiptList"/> class.
        /// </summary>
        public TableReceiptList()
        {
        }

        /// <summary>
        /// Adds the specified receipt.
        /// </summary>
        /// <param name="pReceipt">The receipt.</param>
        public void Add(ATableReceipt pReceipt)
        {
            base.Add(pReceipt);
        }

        /// <summary>
        /// Gets the by table number.
        /// </summary>
        /// <param name="pNumber">The number.</param>
        /// <returns></returns>
        public TableReceiptList GetByTableNumber(long pNumber)
        {
            // Returns a new list, so this list is left unchanged; a table with no receipts gives
            // an empty list.
            var lRet = new TableReceiptList();
            foreach (var r in this)
            {
                var lTableReceipt = r as ATableReceipt;
                if (lTableReceipt != null && lTableReceipt.TableNumber == pNumber)
                {
                    lRet.Add(r);
                }
            }

            return lRet;
        }

        /// <summary>
        /// Keeps only table receipts whose number differs from the given one. Any entry that is not
        /// an ATableReceipt is dropped as well, not kept.
        /// </summary>
        public void RemoveByTableID(long pTableNumber)
        {
            var lList = new List<AReceipt>();

            foreach (var r in this)
            {
                var lTableReceipt = r as ATableReceipt;
                if (lTableReceipt != null && lTableReceipt.TableNumber != pTableNumber)
                {
                    lList.Add(r);
                }
            }

            // The survivors are collected first and the list is rebuilt afterwards, because
            // removing items while enumerating the same list would throw.
            Clear();

            foreach (var p in lList)
            {
                Add(p);
            }
        }
    }
}
