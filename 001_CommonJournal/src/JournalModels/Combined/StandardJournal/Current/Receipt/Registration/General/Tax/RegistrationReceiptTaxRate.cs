using System;
using Common_Journal.Helper;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Taxes;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax
{
    /// <summary>
    /// Data model for a Taxrate in a Receipt and describes all values for a receipt which only belong to a specified
    /// tax.
    /// </summary>
    [Serializable]
    public class RegistrationReceiptTaxRate
    {
        /// <summary>
        /// A null source gives all-default values: zero amounts and TaxID 0.
        /// </summary>
        public RegistrationReceiptTaxRate(RegistrationReceiptTaxRate pTaxrate)
        {
            if (pTaxrate == null)
            {
                return;
            }

            this.NetAmount = pTaxrate.NetAmount;
            this.TaxAmount = pTaxrate.TaxAmount;
            this.GrossAmount = pTaxrate.GrossAmount;
            this.TaxCalculationMode = pTaxrate.TaxCalculationMode;
            this.TaxrateClassification = pTaxrate.TaxrateClassification;
            this.Rate = pTaxrate.Rate;
            this.TaxID = pTaxrate.TaxID;
        }

        public RegistrationReceiptTaxRate(decimal pTaxrate, int pID)
        {
            Rate = pTaxrate;
            TaxID = pID;
        }

        public RegistrationReceiptTaxRate()
        {
        }

        public void AddValues(decimal pNetAmount, decimal pGrossAmount, decimal pTaxAmount)
        {
            NetAmount += pNetAmount;
            GrossAmount += pGrossAmount;
            TaxAmount += pTaxAmount;
        }

        public decimal NetAmount { get; set; }

        public decimal TaxAmount { get; set; }

        public decimal GrossAmount { get; set; }

        /// <summary>
        /// Gross amounts lead (see TryResolve); a converter whose register books net amounts sets ExclusiveTax.
        /// </summary>
        public TaxCalculationMode TaxCalculationMode { get; set; } = TaxCalculationMode.InclusiveTax;

        public TaxClassification TaxrateClassification { get; set; }

        public decimal Rate { get; set; }

        public int TaxID { get; set; }

        public override string ToString()
        {
            return
                "TaxRate" + TaxID.ToString() + " " + Rate.ToString() + "%" + " " + TaxAmount.ToString("F") +
                " " +
                NetAmount.ToString("F") + " " + GrossAmount.ToString("F") + " ";
        }

        /// <summary>
        /// Presumes the Rate via a PresumeTaxrateHelper
        /// </summary>
        /// <returns></returns>
        public decimal GetPresumedTaxRate()
        {
            // The result depends on the helper; if it cannot presume a rate, it returns 0, which
            // TryResolve handles as rate zero.
            return PresumeTaxrateHelper.Presume(this.GrossAmount, this.NetAmount, this.TaxAmount);
        }

        /// <summary>
        /// simply multiplies all values with -1
        /// </summary>
        public void ReverseValues()
        {
            this.NetAmount *= -1;
            this.GrossAmount *= -1;
            this.TaxAmount *= -1;
        }

        public bool AnyValuesSet()
        {
            return NetAmount != 0 || GrossAmount != 0 || TaxAmount != 0;
        }

        /// <summary>
        /// This function completes the values of this tax rate: a missing rate is presumed
        /// from the amounts, and net and tax amounts are calculated from the gross amount.
        /// </summary>
        public void TryResolve()
        {
            /*
             * this function is mainly used to resolve empty taxes. Even if the amounts are
             * 0 before it is ensured that all mandatory values are set
             */
            if (Rate == 0.0M)
            {
                Rate = this.GetPresumedTaxRate();

                if (Rate == 0.0M)
                {
                    if (GrossAmount != 0.0M)
                    {
                        NetAmount = GrossAmount;
                    }
                    else
                    {
                        GrossAmount = NetAmount;
                    }
                }
            }

            // The gross amount wins: net and tax are always recomputed from gross and the rate,
            // overwriting any stored values. Example: gross 12.00 at rate 20 gives divider 1.2,
            // net 10.00 and tax 2.00. No rounding happens here.
            if (GrossAmount != 0.0M)
            {
                decimal divider = 1.0M + Rate / 100.0M;
                NetAmount = GrossAmount / divider;
                TaxAmount = GrossAmount - NetAmount;
            }
        }

        public void AddGrossAmount(decimal pGrossAmount)
        {
            this.GrossAmount += pGrossAmount;
        }

        /// <summary>
        /// Adds only the amounts; the rate, TaxID and classification of this object are kept.
        /// </summary>
        public void AddFromOther(RegistrationReceiptTaxRate pRate)
        {
            if (pRate != null)
            {
                this.AddValues(
                    pRate.NetAmount,
                    pRate.GrossAmount,
                    pRate.TaxAmount);
            }
        }

        public void Factorize(decimal factor)
        {
            this.GrossAmount *= factor;
            this.NetAmount *= factor;
            this.TaxAmount *= factor;
        }

        /// <summary>
        /// Rounds half away from zero, so 0.125 becomes 0.13 and -0.125 becomes -0.13.
        /// </summary>
        public void Round()
        {
            GrossAmount = Math.Round(GrossAmount, 2, MidpointRounding.AwayFromZero);
            NetAmount = Math.Round(NetAmount, 2, MidpointRounding.AwayFromZero);
            TaxAmount = Math.Round(TaxAmount, 2, MidpointRounding.AwayFromZero);
        }
    }
}
