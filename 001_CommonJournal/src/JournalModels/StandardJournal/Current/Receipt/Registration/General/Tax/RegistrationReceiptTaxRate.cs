/*
 * Holds the net, tax and gross amounts booked under one tax rate of a receipt, together with the
 * rate in percent and its tax ID. Amounts build up through AddValues, AddGrossAmount and
 * AddFromOther, and can be scaled, sign-flipped and rounded in place. TryResolve fills in a
 * missing rate from the amounts and then recomputes net and tax from the gross amount, so gross
 * leads once it is set.
 */
using System;
namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Tax
{
    [Serializable]
    public class RegistrationReceiptTaxRate
    {

        /// <summary>
        /// Copies every value of the given entry. A null argument leaves a new entry with all
        /// amounts and the rate at zero, TaxID 0 and both enums at their defaults.
        /// </summary>
        public RegistrationReceiptTaxRate(RegistrationReceiptTaxRate pTaxrate)
        {
            if (pTaxrate == null)
            {
                return;
            }
            NetAmount = pTaxrate.NetAmount;
            TaxAmount = pTaxrate.TaxAmount;
            GrossAmount = pTaxrate.GrossAmount;
            TaxCalculationMode = pTaxrate.TaxCalculationMode;
            TaxrateType = pTaxrate.TaxrateType;
            Rate = pTaxrate.Rate;
            TaxID = pTaxrate.TaxID;
        }

        /// <summary>
        /// Sets only the rate in percent and its ID. All amounts stay at zero until values are
        /// added.
        /// </summary>
        public RegistrationReceiptTaxRate(decimal pTaxrate, int pID)
        {
            Rate = pTaxrate;
            TaxID = pID;
        }

        /// <summary>
        /// Adds to the running totals rather than replacing them. The argument order is net, gross,
        /// tax, which differs from the property order.
        /// </summary>
        public void AddValues(decimal pNetAmount, decimal pGrossAmount, decimal pTaxAmount)
        {
            NetAmount += pNetAmount;
            GrossAmount += pGrossAmount;
            TaxAmount += pTaxAmount;
        }

        public decimal NetAmount { get; set; }
        public decimal TaxAmount { get; set; }
        public decimal GrossAmount { get; set; }
        public JournalModels.StandardJournal.Current.General.TaxCalculationMode TaxCalculationMode { get; set; }
        public JournalModels.StandardJournal.Current.General.AccountableItems.General.ItemTaxes.TaxrateType TaxrateType { get; set; }
        public decimal Rate { get; set; }
        public int TaxID { get; set; }

        /// <summary>
        /// Amounts are printed tax, net, gross in that order. F gives fixed-point with the
        /// culture's default number of decimals.
        /// </summary>
        public override string ToString()
        {
            string ret = "TaxRate" + TaxID + " " + Rate + "%" + " ";
            if (TaxAmount != null)
            {
                ret += TaxAmount.ToString("F") + " ";
            }

            if (NetAmount != null)
            {
                ret += NetAmount.ToString("F") + " ";
            }

            if (GrossAmount != null)
            {
                ret += GrossAmount.ToString("F") + " ";
            }

            return ret;
        }

        public decimal GetPresumedTaxRate()
        {
            var rate = Helper.PresumeTaxrateHelper.Presume(
                GrossAmount,
                NetAmount,
                TaxAmount);
            return rate;
        }

        /// <summary>
        /// Flips the sign of all three amounts, so gross 11.90 becomes -11.90. Rate and TaxID stay
        /// unchanged.
        /// </summary>
        public void ReverseValues()
        {
            NetAmount *= -1;
            GrossAmount *= -1;
            TaxAmount *= -1;
        }

        public bool AnyValuesSet()
        {
            return NetAmount != 0M || GrossAmount != 0M || TaxAmount != 0M;
        }

        /// <summary>
        /// Example with Rate 19 and gross 119: factor 1.19 gives net 100 and tax 19. With Rate 0
        /// the rate is first presumed from the amounts. If that also yields 0, whichever of gross
        /// or net is set is copied to the other, so the later step runs with factor 1 and tax ends
        /// at 0.
        /// </summary>
        public void TryResolve()
        {
            if (Rate == 0)
            {
                Rate = GetPresumedTaxRate();
                if (Rate == 0M)
                {
                    if (GrossAmount != 0M)
                    {
                        NetAmount = GrossAmount;
                    }
                    else
                    {
                        GrossAmount = NetAmount;
                    }
                }
            }
            // Only a nonzero gross drives the recalculation. Entries with gross 0 keep their net
            // and tax as they were.
            if (GrossAmount != 0M)
            {
                // Rate is a percentage, so 7 becomes factor 1.07 and net is gross / 1.07. Tax is
                // taken as gross minus net, so it is not rounded on its own.
                var factor = ((Rate / 100) + 1M);
                NetAmount = GrossAmount / factor;
                TaxAmount = GrossAmount - NetAmount;
            }
        }

        public void AddGrossAmount(decimal pGrossAmount)
        {
            GrossAmount += pGrossAmount;
        }

        /// <summary>
        /// A null argument is ignored. Rate and TaxID of the other entry are neither compared nor
        /// taken over.
        /// </summary>
        public void AddFromOther(RegistrationReceiptTaxRate pRate)
        {
            if (pRate != null)
            {
                AddValues(pRate.NetAmount, pRate.GrossAmount, pRate.TaxAmount);
            }
        }

        public RegistrationReceiptTaxRate()
        {
        }

        /// <summary>
        /// Scales all three amounts by the same factor, so 0.5 halves them. The rate is left as is.
        /// </summary>
        public void Factorize(decimal factor)
        {
            GrossAmount *= factor;
            NetAmount *= factor;
            TaxAmount *= factor;
        }

        /// <summary>
        /// Rounds each amount to two decimals on its own, halves away from zero: 2.345 gives 2.35
        /// and -2.345 gives -2.35. Net plus tax can therefore differ from gross by a cent
        /// afterwards.
        /// </summary>
        public void Round()
        {
            GrossAmount = Math.Round(GrossAmount, 2, MidpointRounding.AwayFromZero);
            NetAmount = Math.Round(NetAmount, 2, MidpointRounding.AwayFromZero);
            TaxAmount = Math.Round(TaxAmount, 2, MidpointRounding.AwayFromZero);
        }
    }
}
