/*
 * Builds a fixed catalogue of four currencies in code, each with its coin and note denominations,
 * and offers lookups over it. GetAll creates every Currency and CurrencyUnit anew on each call, so
 * GetByCode, GetStandardCurrency and GetCurrencyByName rebuild the whole list each time and then
 * scan it in order. The string overload of GetByCode parses its text into the enum and hands off
 * to the enum overload. When nothing matches, the lookups return a new placeholder Currency rather
 * than null. The exception is the string overload, which returns null for empty or unparseable
 * text.
 */
using System;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General.Unit;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General.Unit.CurrencyUnitList;

namespace Common_Journal.General.ISO {
	public static class CurrencyRepo {
		#region Currency Statics

		/// <summary>
		/// Returns a new list on every call, so a caller may change the returned objects without
		/// affecting later calls. Entries appear in Add order: EUR (ID 1), CHF (2), USD (3), DKK
		/// (4).
		/// </summary>
		public static CurrencyList GetAll() {
			var erg = new CurrencyList();
			// Only the euro entry sets IsDomestic; the other three leave it at its default.
			var c1 = new Currency {
					CurrencyID = 1,
					Name = "Euro",
					IsEnabled = true,
					IsDomestic = true,
					Symbol = "€",
					CurrencyCode = CurrencyCode.EUR,
					CurrencyUnits = GetEuroUnits()
			};
			var c2 = new Currency {
					CurrencyID = 2,
					Name = "Schweizer Franken",
					IsEnabled = true,
					CurrencyCode = CurrencyCode.CHF,
					Symbol = "SF",
					CurrencyUnits = GetSchweizerFranken()
			};
			var c3 = new Currency {
					CurrencyID = 3,
					Name = "Dollar",
					IsEnabled = true,
					CurrencyCode = CurrencyCode.USD,
					Symbol = "$",
					CurrencyUnits = GetDollarUnits()
			};
			var c4 = new Currency {
					CurrencyID = 4,
					Name = "Krone",
					IsEnabled = true,
					CurrencyCode = CurrencyCode.DKK,
					Symbol = "dKr.",
					CurrencyUnits = GetDKRUnits()
			};
			erg.Add(c1);
			erg.Add(c2);
			erg.Add(c3);
			erg.Add(c4);
			return erg;
		}

		/// <summary>
		/// Holds the Swiss denominations from 0.05 to 1000. Values up to 5 are typed as coins and
		/// values from 10 upward as notes.
		/// </summary>
		private static CurrencyUnitList GetSchweizerFranken() {
			var erg = new CurrencyUnitList();
			var c1 = new CurrencyUnit {Name = "5 Rappen", SingleUnitValue = 0.05M, UnitType = CashUnitType.Coin, Icon = ""};
			erg.Add(c1);
			var c2 = new CurrencyUnit {Name = "10 Rappen", SingleUnitValue = 0.1M, UnitType = CashUnitType.Coin, Icon = ""};
			erg.Add(c2);
			var c3 = new CurrencyUnit {Name = "20 Rappen", SingleUnitValue = 0.2M, UnitType = CashUnitType.Coin, Icon = ""};
			erg.Add(c3);
			var c4 = new CurrencyUnit {Name = "1/2 Franken", SingleUnitValue = 0.5M, UnitType = CashUnitType.Coin, Icon = ""};
			erg.Add(c4);
			var c5 = new CurrencyUnit {Name = "1 Franken", SingleUnitValue = 1M, UnitType = CashUnitType.Coin, Icon = ""};
			erg.Add(c5);
			var c6 = new CurrencyUnit {Name = "2 Franken", SingleUnitValue = 2M, UnitType = CashUnitType.Coin, Icon = ""};
			erg.Add(c6);
			var c7 = new CurrencyUnit {Name = "5 Franken", SingleUnitValue = 5M, UnitType = CashUnitType.Coin, Icon = ""};
			erg.Add(c7);
			var c8 = new CurrencyUnit {Name = "10 Franken", SingleUnitValue = 10M, UnitType = CashUnitType.Note, Icon = ""};
			erg.Add(c8);
			var c9 = new CurrencyUnit {Name = "20 Franken", SingleUnitValue = 20M, UnitType = CashUnitType.Note, Icon = ""};
			erg.Add(c9);
			var c10 = new CurrencyUnit {Name = "50 Franken", SingleUnitValue = 50M, UnitType = CashUnitType.Note, Icon = ""};
			erg.Add(c10);
			var c11 = new CurrencyUnit {Name = "100 Franken", SingleUnitValue = 100M, UnitType = CashUnitType.Note, Icon = ""};
			erg.Add(c11);
			var c12 = new CurrencyUnit {Name = "200 Franken", SingleUnitValue = 200M, UnitType = CashUnitType.Note, Icon = ""};
			erg.Add(c12);
			var c13 = new CurrencyUnit {Name = "1000 Franken", SingleUnitValue = 1000M, UnitType = CashUnitType.Note, Icon = ""};
			erg.Add(c13);
			return erg;
		}

		/// <summary>
		/// The list order is the order of the Add calls below. Any code that needs the units sorted
		/// by value must sort them itself.
		/// </summary>
		private static CurrencyUnitList GetDollarUnits() {
			var erg = new CurrencyUnitList();
			var c1 = new CurrencyUnit {Name = "1 Cent", SingleUnitValue = 0.01M, UnitType = CashUnitType.Coin, Icon = ""};
			erg.Add(c1);
			var c2 = new CurrencyUnit {Name = "5 Cent", SingleUnitValue = 0.05M, UnitType = CashUnitType.Coin, Icon = ""};
			erg.Add(c2);
			var c3 = new CurrencyUnit {Name = "10 Cent", SingleUnitValue = 0.1M, UnitType = CashUnitType.Coin, Icon = ""};
			erg.Add(c3);
			var c4 = new CurrencyUnit {Name = "25 Cent", SingleUnitValue = 0.25M, UnitType = CashUnitType.Coin, Icon = ""};
			erg.Add(c4);
			var c5 = new CurrencyUnit {Name = "50 Cent", SingleUnitValue = 0.5M, UnitType = CashUnitType.Coin, Icon = ""};
			erg.Add(c5);
			// This entry and the next share both the name "1 Dollar" and the value 1, and differ
			// only in UnitType. A name alone therefore does not identify a unit, and code that
			// keys units by Name meets two entries here.
			var c6 = new CurrencyUnit {Name = "1 Dollar", SingleUnitValue = 1, UnitType = CashUnitType.Coin, Icon = ""};
			erg.Add(c6);
			var c7 = new CurrencyUnit {Name = "1 Dollar", SingleUnitValue = 1, UnitType = CashUnitType.Note, Icon = ""};
			erg.Add(c7);
			var c8 = new CurrencyUnit {Name = "2 Dollar", SingleUnitValue = 2, UnitType = CashUnitType.Note, Icon = ""};
			erg.Add(c8);
			var c9 = new CurrencyUnit {Name = "5 Dollar", SingleUnitValue = 5, UnitType = CashUnitType.Note, Icon = ""};
			erg.Add(c9);
			var c10 = new CurrencyUnit {Name = "10 Dollar", SingleUnitValue = 10M, UnitType = CashUnitType.Note, Icon = ""};
			erg.Add(c10);
			var c11 = new CurrencyUnit {Name = "20 Dollar", SingleUnitValue = 20M, UnitType = CashUnitType.Note, Icon = ""};
			erg.Add(c11);
			var c12 = new CurrencyUnit {Name = "50 Dollar", SingleUnitValue = 50M, UnitType = CashUnitType.Note, Icon = ""};
			erg.Add(c12);
			var c13 = new CurrencyUnit {Name = "100 Dollar", SingleUnitValue = 100M, UnitType = CashUnitType.Note, Icon = ""};
			erg.Add(c13);
			return erg;
		}

		/// <summary>
		/// Each unit goes into the list only when its Add call runs, not when it is declared. The
		/// order of the Add calls below therefore sets the list order, whatever the variable
		/// numbering suggests.
		/// </summary>
		private static CurrencyUnitList GetEuroUnits() {
			var erg = new CurrencyUnitList();
			var c1 = new CurrencyUnit {Name = "1 Cent", SingleUnitValue = 0.01M, UnitType = CashUnitType.Coin, Icon = ""};
			var c2 = new CurrencyUnit {Name = "2 Cent", SingleUnitValue = 0.02M, UnitType = CashUnitType.Coin, Icon = ""};
			erg.Add(c2);
			var c3 = new CurrencyUnit {Name = "5 Cent", SingleUnitValue = 0.05M, UnitType = CashUnitType.Coin, Icon = ""};
			erg.Add(c3);
			var c4 = new CurrencyUnit {Name = "10 Cent", SingleUnitValue = 0.1M, UnitType = CashUnitType.Coin, Icon = ""};
			erg.Add(c4);
			var c5 = new CurrencyUnit {Name = "20 Cent", SingleUnitValue = 0.2M, UnitType = CashUnitType.Coin, Icon = ""};
			erg.Add(c5);
			var c6 = new CurrencyUnit {Name = "50 Cent", SingleUnitValue = 0.5M, UnitType = CashUnitType.Coin, Icon = ""};
			erg.Add(c6);
			var c7 = new CurrencyUnit {Name = "1 Euro", SingleUnitValue = 1M, UnitType = CashUnitType.Coin, Icon = ""};
			erg.Add(c7);
			var c8 = new CurrencyUnit {Name = "2 Euro", SingleUnitValue = 2M, UnitType = CashUnitType.Coin, Icon = ""};
			erg.Add(c8);
			var c9 = new CurrencyUnit {Name = "10 Euro", SingleUnitValue = 10M, UnitType = CashUnitType.Note, Icon = ""};
			erg.Add(c9);
			var c10 = new CurrencyUnit {Name = "5 Euro", SingleUnitValue = 5M, UnitType = CashUnitType.Note, Icon = ""};
			erg.Add(c10);
			var c11 = new CurrencyUnit {Name = "20 Euro", SingleUnitValue = 20M, UnitType = CashUnitType.Note, Icon = ""};
			erg.Add(c11);
			var c12 = new CurrencyUnit {Name = "50 Euro", SingleUnitValue = 50M, UnitType = CashUnitType.Note, Icon = ""};
			erg.Add(c12);
			var c13 = new CurrencyUnit {Name = "100 Euro", SingleUnitValue = 100M, UnitType = CashUnitType.Note, Icon = ""};
			erg.Add(c13);
			var c14 = new CurrencyUnit {Name = "200 Euro", SingleUnitValue = 200M, UnitType = CashUnitType.Note, Icon = ""};
			erg.Add(c14);
			var c15 = new CurrencyUnit {Name = "500 Euro", SingleUnitValue = 500M, UnitType = CashUnitType.Note, Icon = ""};
			erg.Add(c15);
			erg.Add(c1);
			return erg;
		}

		/// <summary>
		/// The smallest Danish unit here is 0.5, so no sub-0.5 amount can be made from these units.
		/// Values up to 20 are coins and values from 50 upward are notes.
		/// </summary>
		private static CurrencyUnitList GetDKRUnits() {
			var erg = new CurrencyUnitList();
			var c1 = new CurrencyUnit {Name = "50 Ore", SingleUnitValue = 0.5M, UnitType = CashUnitType.Coin, Icon = ""};
			erg.Add(c1);
			var c2 = new CurrencyUnit {Name = "1 Krone", SingleUnitValue = 1M, UnitType = CashUnitType.Coin, Icon = ""};
			erg.Add(c2);
			var c3 = new CurrencyUnit {Name = "2 Kronen", SingleUnitValue = 2M, UnitType = CashUnitType.Coin, Icon = ""};
			erg.Add(c3);
			var c4 = new CurrencyUnit {Name = "5 Kronen", SingleUnitValue = 5M, UnitType = CashUnitType.Coin, Icon = ""};
			erg.Add(c4);
			var c5 = new CurrencyUnit {Name = "10 Kronen", SingleUnitValue = 10M, UnitType = CashUnitType.Coin, Icon = ""};
			erg.Add(c5);
			var c6 = new CurrencyUnit {Name = "20 Kronen", SingleUnitValue = 20M, UnitType = CashUnitType.Coin, Icon = ""};
			erg.Add(c6);
			var c7 = new CurrencyUnit {Name = "50 Kronen", SingleUnitValue = 50M, UnitType = CashUnitType.Note, Icon = ""};
			erg.Add(c7);
			var c8 = new CurrencyUnit {Name = "100 Kronen", SingleUnitValue = 100M, UnitType = CashUnitType.Note, Icon = ""};
			erg.Add(c8);
			var c9 = new CurrencyUnit {Name = "200 Kronen", SingleUnitValue = 200M, UnitType = CashUnitType.Note, Icon = ""};
			erg.Add(c9);
			var c10 = new CurrencyUnit {Name = "500 Kronen", SingleUnitValue = 500M, UnitType = CashUnitType.Note, Icon = ""};
			erg.Add(c10);
			var c11 = new CurrencyUnit {Name = "1000 Kronen", SingleUnitValue = 1000M, UnitType = CashUnitType.Note, Icon = ""};
			erg.Add(c11);
			return erg;
		}

		/// <summary>
		/// Returns the first catalogue entry whose code equals pCode, found by a linear scan.
		/// </summary>
		public static Currency GetByCode(CurrencyCode pCode) {
			var erg = GetAll();
			if(erg != null) {
				foreach(var x in erg) {
					if(x.CurrencyCode == pCode) {
						return x;
					}
				}
			}
			// Fallback when no entry matches: the result has only the code and a name taken from
			// the enum member's text. It has no units, default flags and a default ID. For
			// example, CurrencyCode.Unknown yields a Currency named "Unknown".
			return new Currency {CurrencyCode = pCode, Name = pCode.ToString()};
		}

		/// <summary>
		/// Returns null, not a placeholder, for null, empty or unparseable text. Any text that
		/// parses goes on to the enum overload, so it always yields a Currency.
		/// </summary>
		public static Currency GetByCode(string pCodeAsString) {
			if(string.IsNullOrEmpty(pCodeAsString)) {
				return null;
			}
			CurrencyCode code;
			try {
				// The parse ignores case, so "chf" resolves to the Swiss entry. Enum.Parse also
				// accepts numeric text. A number that matches no catalogue entry reaches the
				// fallback in the enum overload, and the resulting name is the number's digits.
				code = (CurrencyCode)Enum.Parse(typeof(CurrencyCode), pCodeAsString, true);
			} catch(Exception) {
				// Any parse failure, such as an unknown name like "XYZ", is turned into a null
				// result instead of an exception.
				return null;
			}
			return GetByCode(code);
		}

		/// <summary>
		/// Delegates to the EUR lookup, so the caller gets a fresh euro entry with its full unit
		/// list.
		/// </summary>
		public static Currency GetStandardCurrency() {
			return GetByCode(CurrencyCode.EUR);
		}

		/// <summary>
		/// Compares names with == on strings, which is case-sensitive and exact: "Euro" matches but
		/// "euro" does not. A name unknown to the catalogue does not return null.
		/// </summary>
		public static Currency GetCurrencyByName(string pName) {
			var alcs = GetAll();
			foreach(var alc in alcs) {
				if(alc.Name == pName) {
					return alc;
				}
			}
			// Fallback keeps the requested name and sets the code to Unknown. A null pName matches
			// no catalogue entry and produces a Currency whose Name is null.
			var erg = new Currency();
			erg.Name = pName;
			erg.CurrencyCode = CurrencyCode.Unknown;
			return erg;
		}

		#endregion
	}
}
