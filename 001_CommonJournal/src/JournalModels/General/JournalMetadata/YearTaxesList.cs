/*
 * Aggregates tax rate figures into one YearTaxes bucket per year and month. Every Add overload
 * finds the bucket with GetByTime, creates and appends it if it is missing, and then hands the
 * rate to YearTaxes.AddTaxrate. That method merges the rate into the bucket's TaxrateList through
 * AddOrAggregateByTaxrate. CalculationMode and ElementCount are only stored here and play no part
 * in the aggregation.
 */
using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Tax;

namespace Common_Journal.JournalModels.General.JournalMetadata
{
    [Serializable]
    public class YearTaxesList : List<YearTaxes>
    {
        public YearTaxesCalculationMode CalculationMode { get; set; }

        public int ElementCount { get; set; }

        public YearTaxesList(YearTaxesCalculationMode pMode)
        {
            CalculationMode = pMode;
        }

        /// <summary>
        /// Constructor needed for serialization
        /// </summary>
        public YearTaxesList()
        {
            CalculationMode = YearTaxesCalculationMode.Unknown;
        }

        /// <summary>
        /// Two calls with the same year and month reuse one bucket; a different month, even in the
        /// same year, gets a bucket of its own.
        /// </summary>
        public void Add(RegistrationReceiptTaxRate pRate, int pYear, int pMonth)
        {
            YearTaxes buf = GetByTime(pYear, pMonth);

            //Create new if not exists
            if (buf == null)
            {
                buf = new YearTaxes(pYear, pMonth);
                // buf is a YearTaxes, so this call resolves to the inherited List<YearTaxes>.Add,
                // not to one of the overloads declared here.
                Add(buf);
            }

            //Add taxrate to element
            buf.AddTaxrate(pRate);
        }

        public void Add(int pYear, int pMonth, Decimal pTaxrate, Decimal pGrossAmount, Decimal pNetAmount, Decimal pTaxAmount)
        {
            YearTaxes buf = GetByTime(pYear, pMonth);

            //Create new if not exists
            if (buf == null)
            {
                buf = new YearTaxes(pYear, pMonth);
                Add(buf);
            }

            //Add taxrate to element
            buf.AddTaxrate(pTaxrate, pGrossAmount, pNetAmount, pTaxAmount);
        }

        /// <summary>
        /// Linear search that skips null entries and returns the first bucket whose Year and Month
        /// both match, or null so that the caller creates one.
        /// </summary>
        private YearTaxes GetByTime(int pYear, int pMonth)
        {
            foreach (YearTaxes yearTaxes in this)
            {
                if (yearTaxes != null && yearTaxes.Year == pYear && yearTaxes.Month == pMonth)
                {
                    return yearTaxes;
                }
            }

            return null;
        }

        /// <summary>
        /// Null lists and null entries are skipped. Each rate is rebuilt from its Rate,
        /// GrossAmount, NetAmount and TaxAmount, so only those four values reach the bucket.
        /// </summary>
        public void Add(int pYear, int pMonth, TaxrateList pTaxrates)
        {
            if (pTaxrates != null)
            {
                foreach (RegistrationReceiptTaxRate taxRate in pTaxrates)
                {
                    if (taxRate != null)
                    {
                        Add(pYear, pMonth, taxRate.Rate, taxRate.GrossAmount, taxRate.NetAmount, taxRate.TaxAmount);
                    }
                }
            }
        }
    }

    [Serializable]
    public class YearTaxes
    {

        /// <summary>
        /// Constructor
        /// </summary>
        public YearTaxes(int pYear, int pMonth)
        {
            Year = pYear;
            Month = pMonth;
            Taxrates = new TaxrateList();
        }

        /// <summary>
        /// Constructor needed for serialization
        /// </summary>
        public YearTaxes()
        {

        }

        public int Month { get; set; }

        public int Year { get; set; }

        /// <summary>
        /// Only the year/month constructor sets this to a new TaxrateList; the parameterless one
        /// leaves it null until it is assigned.
        /// </summary>
        public TaxrateList Taxrates { get; set; }

        public void AddTaxrate(RegistrationReceiptTaxRate pRate)
        {
            Taxrates.AddOrAggregateByTaxrate(pRate);
        }

        /// <summary>
        /// Wraps the four values in a new RegistrationReceiptTaxRate, so they take the same
        /// aggregation path as a whole rate object.
        /// </summary>
        public void AddTaxrate(decimal pTaxrate, decimal pGrossAmount, decimal pNetAmount, decimal pTaxAmount)
        {
            var taxrate = new RegistrationReceiptTaxRate
                {
                    Rate = pTaxrate,
                    GrossAmount = pGrossAmount,
                    NetAmount = pNetAmount,
                    TaxAmount = pTaxAmount
                };

            //Map to taxrate and to default function
            AddTaxrate(taxrate);
        }
    }
}
