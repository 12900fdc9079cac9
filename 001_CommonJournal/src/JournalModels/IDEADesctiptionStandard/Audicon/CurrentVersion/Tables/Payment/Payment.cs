/*
 * Defines the table of payment totals for a register closing, qualified by payment type, together
 * with its row type and row list. Each PaymentRow holds a payment-type name, its ZahlartTyp value,
 * and Z_KASSE_ID and Z_NR as strings. Payment keeps such rows in a list that is created lazily and
 * reports their count through GetRowCount.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.Payment
{
    public class Payment:Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.General.AAudiconAKOTable
    {
        public Payment(Common_Journal.JournalModels.IDEADesctiptionStandard.General.AIDEADescriptionModel pOwner) : base(AudiconTableNames.payment, "Enthält die Zahlberträge eines Kassenaschlusses, qualifiziert nach Zahlarten", pOwner)
        {
        }

        public override int GetRowCount()
        {
            return Rows.Count;
        }

        /// <summary>
        /// The getter replaces a null backing list with a new empty PaymentRows, so it never
        /// returns null; rows are added directly through this list, since the class has no AddRow
        /// helper.
        /// </summary>
        public PaymentRows Rows { get
            {
                if (mRows == null)
                {
                    mRows = new PaymentRows();
                }
                return mRows;
            }
                    set
            {
                mRows = value;
            
            } 
        }

        /// <summary>
        /// Null until Rows is first read or a list is assigned.
        /// </summary>
        private PaymentRows mRows;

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
    }

    public class PaymentRow : Common_Journal.JournalModels.IDEADesctiptionStandard.General.AIDEADescriptionRow
    {
        public string ZAHLART_NAME { get; set; }
        public ZahlartTyp ZAHLART_TYP { get; set; }
        public string Z_KASSE_ID { get; set; }
        /// <summary>
        /// Z_NR is a string here, while Slaves, Subitems, Vat and Transactions_vat type it as int
        /// and Transactions as long, so matching rows across these tables needs a conversion.
        /// </summary>
        public string Z_NR { get; set; }
    }

    public class PaymentRows : System.Collections.Generic.List<Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.Payment.PaymentRow>
    {  }
}
