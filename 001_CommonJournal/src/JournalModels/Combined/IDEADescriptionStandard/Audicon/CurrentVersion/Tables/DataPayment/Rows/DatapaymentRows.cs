/*
 * Adds filtering and summing to a list of payment rows. Both filters return a new DatapaymentRows
 * holding the matching row objects themselves, so the calls chain: take the rows for one Z_NR,
 * narrow them to one payment type, then sum them.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Payment.Rows;
using System.Collections.Generic;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.DataPayment.Rows
{
    public class DatapaymentRows : List<DataPaymentRow>
    {
        /// <summary>
        /// No match gives an empty list, not null.
        /// </summary>
        public DatapaymentRows GetRowsByCPCNumber(long pZID)
        {
            DatapaymentRows vResult = new DatapaymentRows();
            foreach (DataPaymentRow tmpRow in this)
            {
                if (tmpRow.Z_NR == pZID)
                    vResult.Add(tmpRow);
            }
            return vResult;
        }

        public decimal SumUpAllPayments()
        {
            // Starts at zero, so an empty list sums to 0. Rows with 10.00 and 5.50 in
            // BASISWAEH_BETRAG give 15.50.
            decimal vSum = new decimal();
            foreach (DataPaymentRow tmpPositionRow in this)
            {
                vSum += tmpPositionRow.BASISWAEH_BETRAG;
            }
            return vSum;
        }

        /// <summary>
        /// Keeps the original order of the matching rows, and changing a returned row changes the
        /// same object in this list.
        /// </summary>
        public DatapaymentRows GetRowsByPaymentType(ZahlartTyp pType)
        {
            DatapaymentRows vResult = new DatapaymentRows();
            foreach (DataPaymentRow vCurrentRow in this)
            {
                if (vCurrentRow.ZAHLART_TYP == pType)
                    vResult.Add(vCurrentRow);
            }
            return vResult;
        }
    }
}
