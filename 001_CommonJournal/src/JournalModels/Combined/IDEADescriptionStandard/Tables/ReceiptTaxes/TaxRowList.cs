/*
 * Keeps tax rows grouped by rate. The AggregateToExistingOrAdd overloads fold incoming amounts
 * into the row with the same rate, or append a new row for a rate not yet present. The single-row
 * overload does the work, and the rate/gross, dictionary and list overloads all pass through it.
 * Further helpers sum amounts over the list, look rows up by rate or primary key, stamp one origin
 * type on every row, flip signs and recompute rates through the validation helper.
 */
using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Validation.Helper;
namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.ReceiptTaxes
{
    public class TaxRowList : List<TaxRow>
    {
        public void AggregateToExistingOrAdd(decimal pRate, decimal pGrossAmount)
        {
            // Builds a temporary row stamped with the current time; the Rate setter rounds before
            // the lookup, so 19.004 merges into an existing 19.00 row, and only gross is set, so
            // tax and net add 0.
            TaxRow tInfo = new TaxRow(DateTime.Now, "Generated-data"){Rate = pRate, GrossAmount = pGrossAmount};
            AggregateToExistingOrAdd(tInfo);
        }

        public void AggregateToExistingOrAdd(Dictionary<decimal, decimal> pTaxesToAdd)
        {
            if (pTaxesToAdd != null)
            {
                // Each key is taken as a rate and each value as a gross amount; a null dictionary
                // adds nothing.
                foreach (KeyValuePair<decimal, decimal> tAdd in pTaxesToAdd)
                {
                    AggregateToExistingOrAdd(tAdd.Key, tAdd.Value);
                }
            }
        }

        public void AggregateToExistingOrAdd(List<TaxRow> pTaxesToAdd)
        {
            if (pTaxesToAdd != null)
            {
                foreach (TaxRow tAdd in pTaxesToAdd)
                {
                    this.AggregateToExistingOrAdd(tAdd);
                }
            }
        }

        /// <summary>
        /// Example: the list holds rate 19 with gross 100 and a row with rate 19 and gross 50
        /// arrives, so the existing row ends at gross 150 and the count stays the same. For an
        /// unseen rate a fresh row is built from the input's time, origin and clerk and filled by
        /// AddValuesTo, so this overload never stores the incoming object, and the fresh row's Type
        /// and receipt key keep their defaults.
        /// </summary>
        public void AggregateToExistingOrAdd(TaxRow pTaxsRowToAdd)
        {
            if (pTaxsRowToAdd == null)
            {
                return;
            }
            var tInfo = this.GetSingleRowByRate(pTaxsRowToAdd.Rate);
            if (tInfo == null)
            {
                var tNew = new TaxRow(pTaxsRowToAdd.DateTime, pTaxsRowToAdd.DataOrigin, pTaxsRowToAdd.Clerk);
                AddValuesTo(pTaxsRowToAdd, tNew);
                this.Add(tNew);
            }
            else
            {
                AddValuesTo(pTaxsRowToAdd, tInfo);
            }
        }

        /// <summary>
        /// Die Werte der TaxInfo werden der aggregeirten Info hinzugefügt
        /// </summary>
        /// <param name="pTaxsRowToAdd"></param>
        /// <param name="pInfo"></param>
        private static void AddValuesTo(TaxRow pTaxsRowToAdd, TaxRow pInfo)
        {
            if (pTaxsRowToAdd == null || pInfo == null)
            {
                return;
            }
            pInfo.GrossAmount += pTaxsRowToAdd.GrossAmount;
            pInfo.TaxAmount += pTaxsRowToAdd.TaxAmount;
            pInfo.NetAmount += pTaxsRowToAdd.NetAmount;
            // Rate and TaxID are overwritten rather than summed, so after a merge they come from
            // the last row added.
            pInfo.Rate = pTaxsRowToAdd.Rate;
            pInfo.TaxID = pTaxsRowToAdd.TaxID;
        }

        /// <summary>
        /// Returns the first non-null row whose rounded rate equals pRate, or null; rows put in
        /// with List.Add can share a rate, and then only the first is found.
        /// </summary>
        public TaxRow GetSingleRowByRate(decimal pRate)
        {
            foreach (TaxRow tTaxRow in this) {
                if (tTaxRow != null) {
                    if (tTaxRow.Rate == pRate)
                        return tTaxRow;
                }
            }
            return null;
        }

        /// <summary>
        /// Sums TaxAmount over every non-null row regardless of Type; an empty list gives 0.
        /// </summary>
        public decimal GetTotalTaxamount()
        {
            var Returns = (decimal)0;
            foreach (TaxRow tRow in this)
            {
                if (tRow != null)
                {
                    Returns += tRow.TaxAmount;
                }
            }
            return Returns;
        }

        public TaxRow GetRowByID(long pRecordID)
        {
            foreach(TaxRow tTaxRow in this)
            {
                if (tTaxRow != null)
                {
                    if (tTaxRow.PkID == pRecordID)
                    {
                        return tTaxRow;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Sums TaxAmount only over rows whose Type equals pCalcBy.
        /// </summary>
        private decimal GetTotalTaxAmount(TaxRowOriginType pCalcBy)
        {
            var tReturn = (decimal)0;
            foreach (TaxRow tTax in this)
            {
                if (tTax.Type == pCalcBy)
                {
                    tReturn += tTax.TaxAmount;
                }
            }
            return tReturn;
        }

        private decimal GetTotalNetAmount(TaxRowOriginType pCalcBy)
        {
            var Returns = (decimal)0;
            foreach (TaxRow Tax in this)
            {
                if (Tax.Type == pCalcBy)
                {
                    Returns += Tax.NetAmount;
                }
            }
            return Returns;
        }

        private decimal GetTotalGrossAmount(TaxRowOriginType pAll)
        {
            decimal tReturn = 0;
            foreach (TaxRow Tax in this)
            {
                if (Tax.Type == pAll)
                {
                    tReturn += Tax.GrossAmount;
                }
            }
            return tReturn;
        }

        /// <summary>
        /// always totalamount, without
        /// </summary>
        /// <returns></returns>
        public decimal GetGrossAmount()
        {
            // Sums gross over all non-null rows of every Type; ReportRow.Turnover uses this total
            // when no turnover was set.
            var tReturn = (decimal)0;
            foreach (TaxRow Tax in this)
            {
                if (Tax != null)
                {
                    tReturn += Tax.GrossAmount;
                }
            }
            return tReturn;
        }

        /// <summary>
        /// Setzt den Eintragstyp aller Einträge auf den angegebenen Typ.
        /// </summary>
        /// <param name="pType">Der gewünschte Eintragstyp</param>
        public void SetEntryTypeToAll(TaxRowOriginType pType)
        {
            // Overwrites the origin type of every non-null row in place, whatever it was before.
            foreach (TaxRow pTaxRow in this)
            {
                if (pTaxRow != null)
                {
                    pTaxRow.Type = pType;
                }
            }
        }

        /// <summary>
        /// Calls TaxRow.ReverseValues on each non-null row, so rates stay and only the amounts
        /// change sign.
        /// </summary>
        public void ReverseValues()
        {
            foreach (TaxRow tRow in this)
            {
                if (tRow != null)
                {
                    tRow.ReverseValues();
                }
            }
        }

        public void ResolveAllRates()
        {
            // Hands each row in turn to IDEAValidationHelper.CalculateTaxrate; the list's size and
            // order are not changed here.
            foreach (TaxRow pInfo in this) {
               IDEAValidationHelper.CalculateTaxrate(pInfo);
            }
        }

        /// <summary>
        /// pruef of ein Info mit dem Steuersatz auch in der Liste enthalten ist
        /// </summary>
        /// <param name="pRate"></param>
        /// <returns></returns>
        public bool ContainsRate(decimal pRate)
        {
            // Compares against the rounded Rate of each non-null row and stops at the first match.
            foreach (TaxRow tTaxRow in this)
            {
                if (tTaxRow != null)
                {
                    if (tTaxRow.Rate == pRate)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
