/*
 * Keeps the position rows of receipts in a list and offers sums, flag setters and tax helpers over
 * them. Totals add Value over all rows or over rows of chosen PositionType values, and the tax
 * helpers read or update each row's TaxRow. The copy constructor deep-copies rows through the
 * PositionRow copy constructor, while the other methods hand out or change the same row objects
 * the list holds. GroupPositionsByTaxrate feeds Rate2PositionsMapping, which buckets rows by tax
 * rate and tax ID.
 */
using Common_Journal.JournalModels.Tables.ReceiptTaxes;
using System.Collections.Generic;

namespace Common_Journal.JournalModels.Tables.Position
{
    /// <summary>
    /// Liste von <see cref="PositionRow"/>
    /// </summary>
    public class PositionRowList : List<PositionRow>
    {
        public PositionRowList()
            : base()
        {
        }

        /// <summary>
        /// Each row of pOther is copied with the PositionRow copy constructor, so later changes to
        /// one list don't reach the other's rows. A null pOther gives an empty list, and a null
        /// entry in pOther makes that constructor throw.
        /// </summary>
        public PositionRowList(PositionRowList pOther)
        {
            if (pOther != null)
            {
                foreach (var row in pOther)
                {
                    PositionRow newRow = new PositionRow(row);
                    this.Add(newRow);
                }
            }
        }

        public PositionRow GetRowByID(long pID)
        {
            // Returns the first row whose PkID matches, or null; entries are not null-checked, so
            // a null entry before the match throws.
            foreach(PositionRow row in this)
            {
                if(row.PkID == pID)
                {
                    return row;
                }
            }
            return null;
        }

        public TaxRowList GetSingleTaxes()
        {
            // Returns the positions' own TaxRow objects, not copies, skipping rows without a
            // TaxRow and free positions flagged IsOffert.
            TaxRowList result = new TaxRowList();

            foreach (PositionRow row in this)
            {
                if(row!=null)
                {
                    if(row.TaxRow!=null && !row.IsOffert)
                    {
                        result.Add(row.TaxRow);
                    }
                }
            }
            return result;
        }

        public decimal GetTotalChargeDiscountAmount()
        {
            decimal result = 0.0M;
            foreach (PositionRow row in this)
            {
                // Adds Value of both position-level and sum-level charge/discount rows; entries
                // are not null-checked here, so a null entry throws.
                if(row.PositionType == PositionType.PositionChargeDiscount || row.PositionType == PositionType.SumChargeDiscount)
                {
                    result = result + row.Value;
                }
            }
            return result;
        }

        public decimal GetCancellationAmount()
        {
            decimal result = 0.0M;

            foreach (PositionRow row in this)
            {
                if(row != null)
                {
                    // Only the three cancel position types count here; the IsCanceled flag on a
                    // row plays no part in this sum.
                    bool isCancelation = IsCancelRowType(row.PositionType);

                    if(isCancelation)
                    {
                        result = result + row.Value;
                    }
                }
            }
            return result;
        }

        private static bool IsCancelRowType(PositionType pPositionType)
        {
            return pPositionType == PositionType.InstantCancel || pPositionType == PositionType.ReceiptCancel || pPositionType == PositionType.RowCancel;
        }

        public decimal GetTotalAmount()
        {
            decimal result = 0;
            foreach (PositionRow row in this)
            {
                if(row != null)
                {
                    result = result + row.Value;    
                }
            }
            return result;
        }

        public void SetIsSalesNeutralToAll(bool pB)
        {
            foreach (var row in this)
            {
                // Entries are not null-checked, so a null entry throws.
                row.IsSalesNeutral = pB;
            }
        }

        public void SetTaxtableReferenceByRate(decimal pRate, long pTaxtableReference)
        {
            foreach (var row in this)
            {
                // Rates are compared with exact decimal equality, where 20 equals 20.00. Whether
                // the reference is stored is decided by SetTaxtableReferenceManually, which
                // applies it only to rows the validation helper treats as taxable.
                if (row != null && row.TaxRow != null && row.TaxRow.Rate == pRate)
                {
                    row.SetTaxtableReferenceManually(pTaxtableReference);
                }
            }
        }

        /// <summary>
        /// Multiplyiert alle Positionswerte mit -1
        /// </summary>
        public void ReverseValues()
        {
            foreach (var row in this)
            {
                if (row != null)
                {
                    // Each row negates through its multiplier; a row without a TaxRow throws
                    // there, leaving the rows before it already reversed.
                    row.ReverseValues();
                }
            }
        }

        public void SetEntryTypeToAll(PositionType pType)
        {
            foreach (var row in this)
            {
                if(row!=null)
                {
                    // Overwrites PositionType on every non-null row.
                    row.PositionType = pType;
                }
            }
        }


        /// <summary>
        /// Gruppiert die Liste nach Steuersätzen. Rückgabe ist eine Instanz von Rate2PositionRows; Die Liste ist nach Position ungeordnet
        /// </summary>
        /// <returns></returns>
        public Rate2PositionsMapping GroupPositionsByTaxrate()
        {
            Rate2PositionsMapping resultList = new Rate2PositionsMapping();

            foreach (PositionRow row in this)
            {
                if (row != null)
                {
                    // Rows without a TaxRow are grouped under rate 0 and tax ID 0. Example: rows
                    // at (20, 1), (20, 1) and (10, 2) give two keys holding two rows and one row,
                    // in this list's order.
                    decimal tmpRate = 0.0m;
                    int tmpID = 0;
                    if (row.TaxRow != null)
                    {
                        tmpRate = row.TaxRow.Rate;
                        tmpID = row.TaxRow.TaxID;
                    }

                    // Keys are matched by rate and tax ID, not by reference, because every call
                    // builds a new RegistrationReceiptTaxRate; this check keeps AddRate from
                    // adding a second key for the same pair.
                    if (!resultList.ContainsRate(tmpRate, tmpID))
                    {
                        resultList.AddRate(tmpRate, tmpID);
                    }

                    resultList.AddPositionToRate(row, tmpRate, tmpID);
                }
            }

            return resultList;

        }

        public void SetTaxEntryTypeToAll(TaxRowOriginType pType)
        {
            foreach (var row in this)
            {
                if(row != null && row.TaxRow != null)
                {
                    // Changes the shared TaxRow objects, so lists already returned by
                    // GetSingleTaxes see the new type too.
                    row.TaxRow.Type = pType;
                }
            }
        }

        /// <summary>
        /// Setzt alle liste und deren cancelled-flag automatisch auf true.
        /// </summary>
        public void SetAllPositionsCanceled()
        {
            foreach (PositionRow row in this)
            {
                if(row!=null)
                {
                    // SetPositionCanceled clears every other flag on the row and sets its Value
                    // and its TaxRow's gross amount to 0.
                    row.SetPositionCanceled();
                }
            }
        }

        /// <summary>
        /// Gibt die Gesamtwerte einer <see cref="PositionRow"/> je nach hinterlegtem Typ zurück.
        /// </summary>
        /// <param name="pTip"></param>
        /// <returns></returns>
        public decimal GetSumByType(PositionType pTip)
        {
            decimal x = 0;

            foreach (var row in this)
            {
                // Sums Value for a single PositionType; returns 0 when no row matches.
                if(row != null && row.PositionType == pTip)
                {
                    x += row.Value;
                }
            }

            return x;
        }
    }
}
