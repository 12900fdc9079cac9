/*
 * Table object for the amounts of one transaction, grouped by payment type. The fixed table name,
 * a German description and the owning model go to the shared table base. Rows are kept in a list
 * that is created lazily. Rows, GetRowCount and AddRow all go through the Rows getter, so they
 * never see a null list.
 */
using Common_Journal.JournalModels.IDEADesctiptionStandard.General;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.DataPayment
{
    public class Datapayment : Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.General.AAudiconAKOTable
    {
        public Datapayment(AIDEADescriptionModel pOwner) : base(AudiconTableNames.datapayment, "Enthält die Beträge einer Transaktion gruppiert nach Zahlarten", pOwner)
        {
           
        }

        public override int GetRowCount()
        {
            return Rows.Count;
        }

        /// <summary>
        /// A null backing list is replaced by a new empty one on read, whether it was never set or
        /// null was assigned through the setter; GetRowCount on a new table therefore returns 0.
        /// </summary>
        public DatapaymentRows Rows { get
            {
                if (mRows == null)
                {
                    mRows = new DatapaymentRows();
                }
                return mRows;
            }
                    set
            {
                mRows = value;
            
            }
        }


        public override List<PropertyInfo> GetAllVisibleColumns()
        {
            throw new NotImplementedException();
        }

        public override bool ColumnExists(string pName)
        {
            throw new NotImplementedException();
        }

        public override DateTime GetEndDate()
        {
            throw new NotImplementedException();
        }

        public override DateTime GetStartDate()
        {
            throw new NotImplementedException();
        }

        protected override string SerializeToCSVString()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Backing list for Rows; it holds null until the first read, which fills it.
        /// </summary>
        private DatapaymentRows mRows;

        /// <summary>
        /// Appends through Rows, so the first call creates the list; there is no null or duplicate
        /// check, and the same row object can be added twice.
        /// </summary>
        public void AddRow(DataPaymentRow linesVatRow)
        {
            Rows.Add(linesVatRow);
        }
    }
}
