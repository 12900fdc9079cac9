/*
 * Holds payment rows, each with a payment type, a currency and two amounts, which AddRow appends
 * unchanged. Rows is created lazily, and because its type is DatapaymentRows, callers reading it
 * get the filters and the sum defined there. Start and end dates are default(DateTime), since the
 * rows carry no date.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.DataPayment.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using ServiceStack.Text;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.DataPayment
{
    public class Datapayment : AAudiconAKOTable
    {
        public Datapayment(AIDEADescriptionModel pOwner) :
            base(AudiconTableNames.datapayment, "Enthält die Beträge einer Transaktion gruppiert nach Zahlarten", pOwner)
        { }

        public override int GetRowCount()
        {
            return Rows.Count;
        }

        #region Rows
        private DatapaymentRows mRows;
        public DatapaymentRows Rows
        {
            get
            {
                // Returns an empty list rather than null when nothing has been added yet or the
                // list was set to null.
                if (mRows == null)
                    mRows = new DatapaymentRows();
                return mRows;
            }
            set { mRows = value; }
        }
        #endregion

        public override void AddCSVLine(string pCSVLine)
        {
            throw new NotImplementedException();
        }

        public override List<PropertyInfo> GetAllExportableColumns()
        {
            // Columns come from DataPaymentRow, the element type of DatapaymentRows.
            return GetAllPropertiesByType(typeof(DataPaymentRow), true);
        }

        public override DateTime GetEndDate()
        {
            return default(DateTime);
        }

        public override DateTime GetStartDate()
        {
            return default(DateTime);
        }

        protected override string SerializeToCSVString()
        {
            return CsvSerializer.SerializeToString(Rows);
        }
        public void AddRow(DataPaymentRow linesVatRow)
        {
            // The row is stored as given; Z_NR, SEQNUMMER and the amounts are for the caller to
            // set.
            Rows.Add(linesVatRow);
        }
    }
}
