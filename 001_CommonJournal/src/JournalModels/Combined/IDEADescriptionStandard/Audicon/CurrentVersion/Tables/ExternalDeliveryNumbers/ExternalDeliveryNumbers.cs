/*
 * Holds delivery number rows in a lazily created list. The class has no add method of its own, so
 * rows are added through Rows directly. The count, the CSV text and the exported columns all read
 * that list, and the start and end dates are default(DateTime) since the rows hold no date.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.ExternalDeliveryNumbers.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using ServiceStack.Text;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.ExternalDeliveryNumbers
{
    public class ExternalDeliveryNumbers : AAudiconAKOTable
    {
        public ExternalDeliveryNumbers(AIDEADescriptionModel pOwner) :
            base(AudiconTableNames.external_delivery_numbers, "Enthält die Lieferscheinnummern eines weiterführenden Systems, das nicht zwingend die Kasse ist", pOwner)
        { }

        public override int GetRowCount()
        {
            return Rows.Count;
        }
        #region Rows
        private ExternalDeliveryNumbersRows mRows;
        public ExternalDeliveryNumbersRows Rows
        {
            get
            {
                // A null list is replaced by an empty one on read, so Rows.Add works on a new
                // table.
                if (mRows == null)
                    mRows = new ExternalDeliveryNumbersRows();
                return mRows;
            }
            set { mRows = value; }
        }
        #endregion

        public override List<PropertyInfo> GetAllExportableColumns()
        {
            return GetAllPropertiesByType(typeof(ExternalDeliveryNumbersRow), true);
        }

        public override DateTime GetEndDate()
        {
            // default(DateTime) is DateTime.MinValue, the same value CashpointClosingTable reports
            // for an empty table.
            return default(DateTime);
        }

        public override DateTime GetStartDate()
        {
            return default(DateTime);
        }

        protected override string SerializeToCSVString()
        {
            // ServiceStack.Text writes the public properties of each row as one CSV line.
            return CsvSerializer.SerializeToString(Rows);
        }
    }
}
