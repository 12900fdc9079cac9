/*
 * A receipt list for table receipts, with a copy constructor, filtering by table number, and
 * in-place removal of every receipt of one table. Both filtering and removal test each entry with
 * an ATableReceipt cast and skip entries that are not table receipts.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.General;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Converter.ToStandardJournal
{
    #region using

    #endregion

    public class TableReceiptList : ReceiptList
    {
        #region constructor

        /// <summary>
        /// Adds the source's entries one by one in their order; a null source gives an empty list.
        /// </summary>
        public TableReceiptList(TableReceiptList pTableReceiptList)
        {
            if (pTableReceiptList != null)
            {
                foreach (var tableReceipt in pTableReceiptList)
                {
                    base.Add(tableReceipt);
                }
            }
        }

        public TableReceiptList()
        {
        }

        #endregion

        #region Add

        /// <summary>
        /// add receipt to existing list
        /// </summary>
        /// <param name="pReceipt"></param>
        public void Add(ATableReceipt pReceipt)
        {
            base.Add(pReceipt);
        }

        #endregion
        #region GetByTableNumber

        /// <summary>
        /// Returns a new list holding the matching table receipts, leaving this list unchanged; no
        /// match gives an empty list.
        /// </summary>
        public TableReceiptList GetByTableNumber(long pNumber)
        {
            var tableReceiptList = new TableReceiptList();

            foreach (var receipt in this)
            {
                var tableReceipt = receipt as ATableReceipt;
                if (tableReceipt != null)
                {
                    if (tableReceipt.TableNumber == pNumber)
                    {
                        tableReceiptList.Add(receipt);
                    }
                }
            }

            return tableReceiptList;
        }
        #endregion
        #region RemoveByTableID

        /// <summary>
        /// remove all entries of table, id of table
        /// </summary>
        /// <param name="pTableNumber"></param>
        public void RemoveByTableID(long pTableNumber)
        {
            // The kept entries are collected first, then this list is cleared and refilled, so the
            // list is never changed while it is being enumerated. Entries that are not table
            // receipts fail the cast and are dropped as well, so afterwards the list holds only
            // table receipts of other tables.
            var tableList = new TableReceiptList();

            foreach (var receipt in this)
            {
                var tableReceipt = receipt as ATableReceipt;
                if (tableReceipt != null)
                {
                    // only copy, which should not be removed
                    if (tableReceipt.TableNumber != pTableNumber)
                    {
                        tableList.Add(receipt);
                    }
                }
            }
            Clear();
            foreach (var tableEntry in tableList)
            {
                base.Add(tableEntry);
            }
        }

        #endregion    
    }
}
