/*
 * Provides a list of report measures with lookups by type, tax id, tax rate, cash flow type and
 * charge/discount scope, plus sums over values. GetMeasureByType returns the first measure of
 * exactly the given type, while GetMeasuresByType also takes subtypes found by scanning loaded
 * assemblies. TryPresumeTaxrate uses the subtype lookup to pair gross, net and tax measures
 * sharing a TaxID and writes one presumed rate onto all three. The single-measure lookups return
 * the first match in list order, or null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Common_Journal.Helper;
using Common_Journal.JournalModels.StandardJournal.Current.General;
using Common_Journal.JournalModels.StandardJournal.Current.General.Currency.General.Countable;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.ChargeDiscount;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Drawer;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Payment;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure.ByTaxrate;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure.Total;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative.Cancel;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Turnover.Positive;
using Common_Journal.JournalModels.StandardJournal.Current.System;
using Common_Journal.JournalModels.Tables.Cashflow;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.List
{
    [Serializable]
    public class MeasureList : List<AMeasure>
    {
        /// <summary>
        /// Keeps measures of ASingleTaxrateMeasure or any subtype, in list order; nulls fail the
        /// type test.
        /// </summary>
        public MeasureList GetSingleTaxrateMeasures()
        {
            var res = new MeasureList();
            foreach (var measure in this)
            {
                if (measure is ASingleTaxrateMeasure)
                {
                    res.Add(measure);
                }
            }
            return res;
        }

        /// <summary>
        /// Each gross measure is paired with the first net and tax measure carrying its TaxID; a
        /// missing partner counts as 0 in the presumption and receives no rate. All matched
        /// measures then get the same rate.
        /// </summary>
        public void TryPresumeTaxrate()
        {
            var net = GetMeasuresByType(typeof(SingleTaxrateNetAmountMeasure));
            var gross = GetMeasuresByType(typeof(SingleTaxrateGrossAmountMeasure));
            var tax = GetMeasuresByType(typeof(SingleTaxrateTaxAmountMeasure));

            if (gross != null)
            {
                foreach (var measure in gross)
                {
                    var grossMes = measure as SingleTaxrateGrossAmountMeasure;
                    if (grossMes != null)
                    {
                        var taxID = grossMes.TaxID;
                        var netMeasure = GetTaxMeasureByTaxID(taxID, net)as SingleTaxrateNetAmountMeasure;

                        var taxMeasure = GetTaxMeasureByTaxID(taxID, tax) as SingleTaxrateTaxAmountMeasure;


                        var grossAmount = grossMes.Value;

                        var netAmount = new decimal(0);
                        if (netMeasure != null)
                            netAmount = netMeasure.Value;

                        var taxAmount = new decimal(0);
                        if (taxMeasure != null)
                            taxAmount = taxMeasure.Value;

                        // If PresumeTaxrateHelper throws, the exception is swallowed and the rate
                        // stays 0, which is still written to all matched measures.
                        var taxRate = new decimal(0) ;
                        try
                        {
                            taxRate = PresumeTaxrateHelper.Presume(grossAmount, netAmount, taxAmount);
                        }
                        catch (Exception) { }
                        grossMes.Rate = taxRate;
                        if (netMeasure != null)
                            netMeasure.Rate = taxRate;
                        if (taxMeasure != null)
                            taxMeasure.Rate = taxRate;
                    }

                }
            }
        }

        /// <summary>
        /// Returns the first single-rate measure with the TaxID, or null; pMeasures must not be
        /// null, which holds here because GetMeasuresByType always returns a new list.
        /// </summary>
        private static AMeasure GetTaxMeasureByTaxID(int pTaxID, List<AMeasure> pMeasures)
        {
            foreach (var measure in pMeasures)
            {
                if (measure is ASingleTaxrateMeasure)
                {
                    var sMeasure = measure as ASingleTaxrateMeasure;
                    if (sMeasure.TaxID == pTaxID)
                        return sMeasure;
                }
            }
            return null;
        }

        /// <summary>
        /// Compares runtime types exactly, so subclasses of pType are not returned; null entries
        /// are skipped.
        /// </summary>
        public AMeasure GetMeasureByType(Type pType)
        {
            foreach (var measure in this)
            {
                if (measure != null && measure.GetType() == pType)
                    return measure;
            }
            return null;
        }

        /// <summary>
        /// Scans every type in every assembly loaded in the current AppDomain on each call;
        /// IsAssignableFrom is true for pType itself, for its subclasses and, for an interface, its
        /// implementers.
        /// </summary>
        private static List<Type> GetDerivedTypesOf(Type pType)
        {

            var x = AppDomain.CurrentDomain.
                GetAssemblies().
                SelectMany(domainAssembly => domainAssembly.GetTypes(),
                    (domainAssembly, assemblyType) => new { domainAssembly = domainAssembly, assemblyType = assemblyType }).
                    Where(a => pType.IsAssignableFrom(a.assemblyType)).
                    Select(a => a.assemblyType).ToList();
            return x;
        }

        /// <summary>
        /// Returns a new list, never null, with measures whose type is pType or any type from
        /// GetDerivedTypesOf, in list order. The Contains checks stop one measure being added by
        /// both tests; they use the list's equality, so equal entries appear once.
        /// </summary>
        public MeasureList GetMeasuresByType(Type pType)
        {
            var res = new MeasureList();
            var derived = GetDerivedTypesOf(pType);
            foreach (var measure in this)
            {
                if (measure != null)
                {
                    if (measure.GetType() == pType && !res.Contains(measure))
                    {
                        res.Add(measure);
                    }
                    if (ContainingType(derived, measure.GetType()) && !res.Contains(measure))
                    {
                        res.Add(measure);
                    }
                }
            }


            return res;
        }

        private static bool ContainingType(List<Type> pDerived, Type pGetType)
        {
            if (pDerived != null)
            {
                foreach (var t in pDerived)
                {
                    if (t == pGetType)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Falls back to 0 when no measure of exactly that type exists, so a missing measure and a
        /// zero value look the same.
        /// </summary>
        public decimal GetMeasureValueByType(Type pType)
        {
            var res = GetMeasureByType(pType);
            if (res != null)
                return res.Value;
            return 0.0m;
        }

        /// <summary>
        /// Adds every non-null Value regardless of type; an empty list gives 0.
        /// </summary>
        public decimal SumUpAllMeasures()
        {
            var res = 0.0m;
            foreach (var measure in this)
            {
                if (measure != null)
                {
                    res += measure.Value;
                }
            }
            return res;
        }

        public bool AnyMeasuresExists()
        {
            return Count > 0;
        }

        /// <summary>
        /// Only the first measure of exactly CashInDrawerMeasure type is used, so
        /// ForeignCurrencyInDrawerMeasure entries are ignored and the result holds at most one
        /// currency, with that measure's value as expected value.
        /// </summary>
        public CountableCurrencyList GetCountableCurrencies()
        {
            var countableCurrencies = new CountableCurrencyList();
            var inDrawer = (CashInDrawerMeasure)GetMeasureByType(typeof(CashInDrawerMeasure));
            if (inDrawer != null)
            {
                var cu = new CountableCurrency(inDrawer.Currency)
                             {
                                 ExpectedValue = inDrawer.Value,
                                 Name = inDrawer.IndividualPaymentTypeName
                             };
                countableCurrencies.Add(cu);
            }
            return countableCurrencies;
        }

        /// <summary>
        /// Matches only GenericDrawerStateMeasure and its subtypes, unlike
        /// GetDrawerStateMeasureByType, which takes any ADrawerStateMeasure such as a
        /// CashInDrawerMeasure.
        /// </summary>
        public GenericDrawerStateMeasure GetInDrawerMeasureByCashflowType(CashFlowType type)
        {
            foreach (var measure in this)
            {
                if (measure is GenericDrawerStateMeasure)
                {
                    var mes = measure as GenericDrawerStateMeasure;
                    if (mes.CashFlowType == type)
                        return mes;
                }
            }
            return null;
        }


        public ADrawerStateMeasure GetDrawerStateMeasureByType(CashFlowType pType)
        {
            foreach (var measure in this)
            {
                if (measure is ADrawerStateMeasure)
                {
                    var mes = measure as ADrawerStateMeasure;
                    if (mes.CashFlowType == pType)
                        return mes;
                }
            }
            return null;
        }

        /// <summary>
        /// Reads the type from CashflowType on payment measures; the first match wins.
        /// </summary>
        public APaymentTypeMeasure GetPaymentMeasureByType(CashFlowType pType)
        {
            foreach (var measure in this)
            {
                if (measure is APaymentTypeMeasure)
                {
                    var mes = measure as APaymentTypeMeasure;
                    if (mes.CashflowType == pType)
                        return mes;
                }
            }
            return null;
        }

        /// <summary>
        /// Keeps single-rate measures whose Rate equals pRate as a decimal, so 19.0 and 19 compare
        /// equal.
        /// </summary>
        public MeasureList GetSingleTaxrateMeasureByRate(decimal pRate)
        {
            var res = new MeasureList();
            var all = GetMeasuresByType(typeof (ASingleTaxrateMeasure));
            if (all != null)
            {
                foreach (var measure in all)
                {
                    var singleRateMeasure = measure as ASingleTaxrateMeasure;
                    if (singleRateMeasure != null && singleRateMeasure.Rate == pRate)
                        res.Add(singleRateMeasure);
                }
            }
            return res;
        }

        /// <summary>
        /// First charge/discount measure whose Scope equals pScope, or null.
        /// </summary>
        public ChargeDiscountMeasure GetChargeDiscountMeasureByScope(ChargeDiscountScope pScope)
        {

            foreach (var measure in this)
            {
                if (measure is ChargeDiscountMeasure)
                {
                    var mes = measure as ChargeDiscountMeasure;
                    if (mes.Scope == pScope)
                        return mes;
                }
            }

           
            return null;
        }
    }
}
