/*
 * Holds the payment-method rows of a closing as one export table, using PaymentRow entries in a
 * PaymentRows list. The list is created on first access. There is no AddRow, so rows go in through
 * Rows directly. The row count, the column list taken from the PaymentRow type, and the
 * ServiceStack CSV output all work from that same list. Both date getters return
 * default(DateTime).
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Payment.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using ServiceStack.Text;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Payment
{
    public class Payment : AAudiconAKOTable
    {
        /// <summary>
        /// Null until Rows is first read or a list is assigned.
        /// </summary>
        private PaymentRows mRows;

        public Payment(AIDEADescriptionModel pOwner)
            : base(AudiconTableNames.payment, "Enthält die Zahlberträge eines Kassenaschlusses, qualifiziert nach Zahlarten", pOwner)
        {
        }

        /// <summary>
        /// Reads through Rows, so it returns 0 on a fresh table instead of throwing.
        /// </summary>
        public override int GetRowCount() => Rows.Count;
        public PaymentRows Rows
        {
            get
            {
                if (this.mRows == null)
                {
                    mRows = new PaymentRows();
                }
                return this.mRows;
            }
            // Null is allowed here; the getter recreates an empty list on its next call.
            set => this.mRows = value;
        }

        public override List<PropertyInfo> GetAllExportableColumns()
        {
            // Columns follow the PaymentRow type, so an empty table still reports them all.
            return GetAllPropertiesByType(typeof(PaymentRow));
        }

        public override DateTime GetEndDate()
        {
            // DateTime.MinValue; no end date is kept.
            return default(DateTime);
        }

        public override DateTime GetStartDate()
        {
            return default(DateTime);
        }

        protected override string SerializeToCSVString()
        {
            // Because Rows is never null when read, an unfilled table serializes as an empty list.
            return CsvSerializer.SerializeToString(this.Rows);
        }
    }
}
