/*
 * Holds a report's measures as a plain list and answers lookups over it: by exact runtime type, by
 * type including subtypes found through reflection, by cash flow type, tax rate or charge/discount
 * scope. Most finders return the first match in list order, so the order in which measures are
 * added decides which one wins. TryPresumeTaxrate is the only method here that writes to measures:
 * it pairs gross, net and tax entries by TaxID and stores one computed rate on each of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Common_Journal.Helper;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Cashflow;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.AccountableItems.General.ItemTaxes;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General.Countable;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.ChargeDiscount;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Drawer;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Payment;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure.ByTaxrate;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.List
{
	[Serializable]
	public class MeasureList : List<AMeasure>
	{
		/// <summary>
		/// The is test also accepts every subclass of ASingleTaxrateMeasure, so gross, net, tax,
		/// negative turnover and sales amount entries all come back; null entries fail the test.
		/// </summary>
		public MeasureList GetSingleTaxrateMeasures()
		{
			var results = new MeasureList();

			foreach (var measure in this)
			{
				if (measure is ASingleTaxrateMeasure)
				{
					results.Add(measure);
				}
			}
			return results;
		}

		/// <summary>
		/// Each gross measure drives one pass: the first net entry and the first tax entry with the
		/// same TaxID supply the other inputs, and a missing partner counts as 0. Example: gross
		/// 119 and net 100 for TaxID 2, with no tax entry, pass 119, 100 and 0 to the helper.
		/// </summary>
		public void TryPresumeTaxrate()
		{
			List<AMeasure> netMeasures = GetMeasuresByType(typeof (SingleTaxrateNetAmountMeasure));
			List<AMeasure> grossMeasures = GetMeasuresByType(typeof (SingleTaxrateGrossAmountMeasure));
			List<AMeasure> taxMeasures = GetMeasuresByType(typeof (SingleTaxrateTaxAmountMeasure));

			if (grossMeasures != null)
			{
				foreach (AMeasure aMeasure in grossMeasures)
				{
					var measure = aMeasure as SingleTaxrateGrossAmountMeasure;
					if (measure != null)
					{
						int taxID = measure.TaxID;
						var net = GetTaxMeasureByTaxID(taxID, netMeasures) as SingleTaxrateNetAmountMeasure;
						var tax = GetTaxMeasureByTaxID(taxID, taxMeasures) as SingleTaxrateTaxAmountMeasure;
						decimal gross = measure.Value;
						decimal netAmount = 0;
						if (net != null) { netAmount = net.Value; }
						decimal taxAmount = 0;
						if (tax != null) { taxAmount = tax.Value; }
						decimal rate = 0;
						try
						{
							rate = PresumeTaxrateHelper.Presume(gross, netAmount, taxAmount);
						}
						catch (Exception)
						{ }
						measure.Rate = rate;
						if (net != null) { 
							net.Rate = rate;
						}
						if (tax != null) { 
							tax.Rate = rate;
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns the first single-rate entry with the given TaxID, or null, so later net or tax
		/// entries sharing that TaxID are never updated.
		/// </summary>
		private static AMeasure GetTaxMeasureByTaxID(int pTaxID, List<AMeasure> pMeasures)
		{
			foreach (var measure in pMeasures)
			{
				if (measure is ASingleTaxrateMeasure)
				{
					var castedMeasure = measure as ASingleTaxrateMeasure;
					if (castedMeasure.TaxID == pTaxID)
					{
						return castedMeasure;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Matches the exact runtime type only: asking for an abstract base such as
		/// AGrandTotalMeasure returns null even when its subclasses are present.
		/// </summary>
		public AMeasure GetMeasureByType(Type pType)
		{
			foreach (var measure in this)
			{
				if (measure != null && measure.GetType() == pType)
				{
					return measure;
				}
			}
			return null;
		}

		/// <summary>
		/// Scans every type in every assembly loaded into the current AppDomain and keeps those
		/// assignable to pType, which includes pType itself. This scan runs on every
		/// GetMeasuresByType call.
		/// </summary>
		private static List<Type> GetDerivedTypesOf(Type pType)
		{
			return AppDomain.CurrentDomain.GetAssemblies()
				.SelectMany(domainAssembly => domainAssembly.GetTypes(), (domainAssembly, assemblyType) => new { domainAssembly, assemblyType })
				.Where(a => pType.IsAssignableFrom(a.assemblyType))
				.Select(a => a.assemblyType).ToList();
		}

		/// <summary>
		/// Returns subtypes as well, in list order. The Contains checks stop an entry that passes
		/// both tests from being added twice. The method returns an empty list, not null, when
		/// nothing matches.
		/// </summary>
		public MeasureList GetMeasuresByType(Type pType)
		{
			var list = new MeasureList();
			List<Type>derived = GetDerivedTypesOf(pType);
			foreach (var measure in this)
			{
				if (measure != null)
				{
					if (measure.GetType() == pType && !list.Contains(measure))
					{
						list.Add(measure);
					}

					if (ContainingType(derived, measure.GetType()) && !list.Contains(measure))
					{
						list.Add(measure);
					}
				}
			}
			return list;
		}

		private static bool ContainingType(List<Type> pDerived, Type pGetType)
		{
			if (pDerived != null)
			{
				foreach (var derived in pDerived)
				{
					if (derived == pGetType)
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// A missing measure and a measure whose value is 0 both give 0 here.
		/// </summary>
		public decimal GetMeasureValueByType(Type pType)
		{
			AMeasure m = GetMeasureByType(pType);
			if (m != null)
			{
				return m.Value;
			}
			return 0;
		}

		/// <summary>
		/// Adds the Value of every non-null entry regardless of its kind; an empty list gives 0.
		/// </summary>
		public decimal SumUpAllMeasures()
		{
			decimal returnValue = 0;
			foreach (var measure in this)
			{
				if (measure != null)
					returnValue += measure.Value;
			}
			return returnValue;
		}

		/// <summary>
		/// Null entries are counted too, so a list holding only nulls reports true.
		/// </summary>
		public bool AnyMeasuresExists()
		{
			return Count > 0;
		}

		/// <summary>
		/// Builds at most one entry, from the first measure whose exact type is
		/// CashInDrawerMeasure, using its value as the expected value.
		/// </summary>
		public CountableCurrencyList GetCountableCurrencies()
		{
			var returnValue = new CountableCurrencyList();
			var drawer = (CashInDrawerMeasure)GetMeasureByType(typeof(CashInDrawerMeasure));
			if (drawer != null)
			{
				var cSC = new CountableCurrency(drawer.Currency){ExpectedValue=drawer.Value,Name=drawer.IndividualPaymentTypeName};
				returnValue.Add(cSC);
			}
			return returnValue;
		}

		public GenericDrawerStateMeasure GetInDrawerMeasureByCashflowType(CashFlowType type )
		{
			foreach (var measure in this)
			{
				if (measure is GenericDrawerStateMeasure)
				{
					var castedMeasure = measure as GenericDrawerStateMeasure;
					if (castedMeasure.CashFlowType == type)
					{
						return castedMeasure;
					}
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
					var castedMeasure = measure as ADrawerStateMeasure;
					if (castedMeasure.CashFlowType == pType)
					{
						return castedMeasure;
					}
				}
			}
			return null;
		}

		public APaymentTypeMeasure GetPaymentMeasureByType(CashFlowType pType)
		{
			foreach (var measure in this)
			{
				if (measure is APaymentTypeMeasure)
				{
					var castedMeasure = measure as APaymentTypeMeasure;
					if (castedMeasure.CashflowType == pType)
					{
						return castedMeasure;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Uses decimal equality, so 19m matches 19.00m but not 19.01m.
		/// </summary>
		public MeasureList GetSingleTaxrateMeasureByRate(decimal pRate)
		{
			var returnValue = new MeasureList();
			var singleRateMeasures = GetMeasuresByType(typeof(ASingleTaxrateMeasure));
			if (singleRateMeasures != null)
			{
				foreach (var measure in singleRateMeasures)
				{
					var castedMeasure = measure as ASingleTaxrateMeasure;
					if (castedMeasure != null && castedMeasure.Rate == pRate)
					{
						returnValue.Add(castedMeasure);
					}
				}
			}
			return returnValue;
		}

		/// <summary>
		/// Returns the first ChargeDiscountMeasure or subclass whose Scope equals pScope, or null
		/// if there is none.
		/// </summary>
		public ChargeDiscountMeasure GetChargeDiscountMeasureByScope(ChargeDiscountScope pScope)
		{
			foreach (var measure in this)
			{
				if (measure is ChargeDiscountMeasure)
				{
					var castedMeasure = measure as ChargeDiscountMeasure;
					if (castedMeasure.Scope == pScope)
					{
						return castedMeasure;
					}
				}
			}
			return null;
		}
	}
}
