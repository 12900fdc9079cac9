/*
 * List of table snapshots plus a grand total and an active table; AnySalesDataExists is true
 * whenever the total is non-zero, negative totals included.
 */
using System;
using System.Collections.Generic;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.OpenTableReport
{
    [Serializable]
    public class TableInformationList : List<TableInformation>
    {
        public decimal TotalAllTables { get; set; }
        public TableInformation ActiveTable { get; set; }

        public bool AnySalesDataExists()
        {
            return this.TotalAllTables != 0;
        }
    }
}
