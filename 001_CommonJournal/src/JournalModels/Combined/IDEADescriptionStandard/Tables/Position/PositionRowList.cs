/*
 * Holds a list of receipt positions, with helpers that deep-copy it, sum values by position type,
 * collect or group the rows' tax rows and apply one setting to every row. Sums add Value as
 * stored, so cancelled and offer rows zeroed by SetAttributes count as 0. Grouping hands each
 * row's rate and tax ID to Rate2PositionsMapping, which keeps one list per pair. The copy
 * constructor, GetRowByID, GetTotalChargeDiscountAmount and SetIsSalesNeutralToAll expect non-null
 * entries; the other loops skip nulls.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.ReceiptTaxes;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax;
using System.Collections.Generic;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Position
{
    public class PositionRowList : List<PositionRow>
    {
        public PositionRowList()
        {
        }

        /// <summary>
        /// Copy constructor, deep copy!
        /// </summary>
        /// <param name="pOther"></param>
        public PositionRowList(PositionRowList pOther)
        {
            if (pOther == null)
            {
                return;
            }
            else
            {
                foreach (PositionRow item in pOther)
                {
                    PositionRow clone = new PositionRow(item);
                    Add(clone);
                }
            }
        }

        public PositionRow GetRowByID(long pID)
        {
            foreach (PositionRow pr in this)
            {
                if (pr.PkID == pID)
                    return pr;
            }
            return null;
        }

        /// <summary>
        /// Returns the rows' own TaxRow objects, not copies. Offers are left out, but cancelled
        /// rows are kept with whatever GrossAmount they carry.
        /// </summary>
        public TaxRowList GetSingleTaxes()
        {
            TaxRowList result = new TaxRowList();
            foreach (PositionRow pos in this)
            {
                if (pos != null && pos.TaxRow != null && !pos.IsOffert)
                {
                    result.Add(pos.TaxRow);
                }
            }
            return result;
        }

        /// <summary>
        /// Charges and discounts on single positions and on the sum are added together, each with
        /// its sign as stored.
        /// </summary>
        public decimal GetTotalChargeDiscountAmount()
        {
            decimal result = decimal.Zero;
            foreach (PositionRow pos in this)
            {
                if (pos.PositionType == PositionType.PositionChargeDiscount
                    || pos.PositionType == PositionType.SumChargeDiscount)
                    result += pos.Value;
            }
            return result;
        }

        /// <summary>
        /// Only the position type decides which rows count here; the IsCanceled flag is not
        /// consulted.
        /// </summary>
        public decimal GetCancellationAmount()
        {
            decimal result = decimal.Zero;
            foreach (PositionRow pos in this)
            {
                if (pos != null && IsCancelRowType(pos.PositionType))
                    result += pos.Value;
            }
            return result;
        }

        private static bool IsCancelRowType(PositionType pPositionType)
        {
            return pPositionType == PositionType.InstantCancel
                || pPositionType == PositionType.ReceiptCancel
                || pPositionType == PositionType.RowCancel;
        }

        public decimal GetTotalAmount()
        {
            decimal result = decimal.Zero;
            foreach (PositionRow pos in this)
            {
                if (pos != null)
                    result += pos.Value;
            }
            return result;
        }

        public void SetIsSalesNeutralToAll(bool pB)
        {
            foreach (var item in this)
            {
                item.IsSalesNeutral = pB;
            }
        }

        /// <summary>
        /// Rates compare as decimal values, so 20 and 20.00 match. Whether the reference is
        /// actually set is left to SetTaxtableReferenceManually.
        /// </summary>
        public void SetTaxtableReferenceByRate(decimal pRate, long pTaxtableReference)
        {
            foreach (PositionRow item in this)
            {
                //Nur der Positionstyp Item ist einer Steuer zuordenbar
                if (item != null && item.TaxRow != null &&
                    item.TaxRow.Rate == pRate)
                {
                    item.SetTaxtableReferenceManually(pTaxtableReference);
                }
            }
        }

        public void ReverseValues()
        {
            foreach (PositionRow item in this)
            {
                if (item != null)
                    item.ReverseValues();
            }
        }

        public void SetEntryTypeToAll(PositionType pType)
        {
            foreach (PositionRow item in this)
            {
                if (item != null)
                    item.PositionType = pType;
            }
        }

        /// <summary>
        /// Rows without a TaxRow are grouped under rate 0 with tax ID 0. Example: rows at 20/1,
        /// 10/2 and 20/1 give two groups, the first holding two rows. The ContainsRate check keeps
        /// AddRate from adding a second key for the same pair.
        /// </summary>
        public Rate2PositionsMapping GroupPositionsByTaxrate()
        {
            Rate2PositionsMapping result = new Rate2PositionsMapping();
            foreach (PositionRow item in this)
            {
                if (item != null)
                {
                    decimal rate = decimal.Zero; int id = 0;
                    if (item.TaxRow != null)
                    {
                        rate = item.TaxRow.Rate;
                        id = item.TaxRow.TaxID;
                    }

                    if (!result.ContainsRate(rate, id))
                    {
                        result.AddRate(rate, id);
                    }
                    result.AddPositionToRate(item, rate, id);
                }
            }
            return result;
        }

        public void SetTaxEntryTypeToAll(TaxRowOriginType pType)
        {
            foreach (PositionRow item in this)
            {
                if (item != null && item.TaxRow != null)
                {
                    item.TaxRow.Type = pType;
                }
            }
        }

        /// <summary>
        /// Through SetAttributes, each row's other flags are cleared and its Value and tax gross
        /// amount are zeroed.
        /// </summary>
        public void SetAllPositionsCanceled()
        {            
            foreach (var pRow in this)
            {
                if (pRow != null)
                    pRow.SetPositionCanceled();
            }
        }

        /// <summary>
        /// Filters by type only; with no matching rows the sum is 0.
        /// </summary>
        public decimal GetSumByType(PositionType pTip)
        {
            decimal res = decimal.Zero;

            foreach (var pRow in this)
            {
                if (pRow != null && pRow.PositionType == pTip)
                    res += pRow.Value;
            }

            return res;
        }
    }
}
