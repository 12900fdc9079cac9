/*
 * Converts cash-register process data between object models and a delimited text form carried as
 * UTF-8 bytes. Writing goes through Convert(AProcessData), which picks a string builder by runtime
 * type and then encodes the result. Reading goes through Convert(ByteList, ProcessDataDataType),
 * which decodes UTF-8, picks a parser by the type enum and falls back to plain data when parsing
 * fails. Invoices are written as three '^'-separated parts: the process type, the '_'-separated
 * tax amounts and the '_'-separated payments. Orders are written as LF-separated lines. Amounts
 * are written truncated to two decimals and read back by dropping the separators and dividing by
 * 100.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;

using CytaNex.Helper.ByteList;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.General;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Payment;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Taxes;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.MiscData;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.OrderReceipt;

namespace CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Helper
{
	/// <summary>
	///   with version number 1
	/// </summary>
	public class ProcessProcessDataStringConverter : ICashregisterSpecificProcessDataConverter<string>
	{
		/// <summary>
		///   Element separator (1)
		///   ^
		/// </summary>
		public static char ElementSeparator1 = '^';

		/// <summary>
		///   (2)
		///   _
		/// </summary>
		public static char ElementSeparator2 = '_';

		/// <summary>
		///   (3)
		///   :
		/// </summary>
		public static char ElementSeparator3 = ':';

		/// <summary>
		///   (4)
		/// </summary>
		public static char ElementSeparator4 = ';';

		/// <summary>
		///   (5)
		///   LF
		/// </summary>
		public static char ElementSeparator5 = '\n';

		#region Implementations for ICashregisterSpecificProcessDataConverter

		/// <summary>
		/// Produces "processType^taxes^payments" and returns an empty string for null input.
		/// </summary>
		public string ConvertInvoiceData(InvoiceProcessData pData)
		{
			var result = "";
			if (pData == null)
			{
				return result;
			}
			// The enum member name written here is what the reader parses back with Enum.Parse.
			result += pData.DSFinVKProcessType.ToString() + ElementSeparator1; //Kassenbeleg-V1
			result += TaxList2String(pData.Taxes) + ElementSeparator1;
			result += PaymentTypes2String(pData.PaymentAmounts);
			return result;
		}

		/// <summary>
		/// Only the positions are written, and null input gives an empty string.
		/// </summary>
		public string ConvertOrderingData(ProcessDataOrderReceipt pData)
		{
			var result = "";
			if (pData != null)
			{
				result += PositionList2String(pData.Positions);
			}
			return result;
		}

		public string ConvertPlainProcessData(PlainProcessData pData)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Parts missing from the end keep the defaults of a fresh InvoiceProcessData. An
		/// unreadable process type becomes Unknown, but tax or payment errors propagate, and
		/// Convert catches them.
		/// </summary>
		public InvoiceProcessData ConvertInvoiceData(string pFormat)
		{
			var result = new InvoiceProcessData();
			if (string.IsNullOrEmpty(pFormat))
			{
				return result;
			}
			var elements = pFormat.Split(ElementSeparator1);
			if (elements.Length == 0)
			{
				return result;
			}
			if (elements.Length >= 1) //TypeOfReceipt
			{
				var typeOfReceiptAsStr = elements[0];
				// Unknown is set before the try, so an empty type string or a failed parse leaves
				// Unknown rather than the constructor default.
				result.DSFinVKProcessType = DSFinVKProcessType.Unknown;
				try
				{
					if (!string.IsNullOrEmpty(typeOfReceiptAsStr))
						result.DSFinVKProcessType =
							(DSFinVKProcessType) Enum.Parse(typeof(DSFinVKProcessType), typeOfReceiptAsStr);
				}
				catch (Exception)
				{
				}
			}
			if (elements.Length >= 2) //Taxrates
			{
				var taxesStr = elements[1];
				result.Taxes = String2Taxrates(taxesStr);
			}
			if (elements.Length >= 3) //PaymentAmounts
			{
				var paymentAmountsStr = elements[2];
				result.PaymentAmounts = String2PaymentAmounts(paymentAmountsStr);
			}
			return result;
		}

		/// <summary>
		/// A null or empty string yields an empty position list.
		/// </summary>
		public ProcessDataOrderReceipt ConvertOrderingData(string pFormat)
		{
			return new ProcessDataOrderReceipt
			{
				Positions = String2PositionList(pFormat)
			};
		}

		public ProcessDataMiscReceipt ConvertMiscData(string pFormat)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// The text is stored as UTF-8 bytes, and an empty string gives a null ByteList through
		/// String2Utf8Bytes.
		/// </summary>
		public PlainProcessData ConvertPlainProcessData(string pAsString)
		{
			return new PlainProcessData(String2Utf8Bytes(pAsString));
		}

		/// <summary>
		/// The type checks are separate ifs, and content stays empty when none matches.
		/// String2Utf8Bytes then returns null for that empty content.
		/// </summary>
		public ByteList Convert(AProcessData pProcessData)
		{
			var content = "";
			if (pProcessData is ProcessDataMiscReceipt)
			{
				content = ConvertMiscData(pProcessData as ProcessDataMiscReceipt);
			}
			if (pProcessData is InvoiceProcessData)
			{
				content = ConvertInvoiceData(pProcessData as InvoiceProcessData);
			}
			if (pProcessData is ProcessDataOrderReceipt)
			{
				content = ConvertOrderingData(pProcessData as ProcessDataOrderReceipt);
			}
			return String2Utf8Bytes(content);
		}

		/// <summary>
		/// The misc payload is written as the hex form of its bytes, or an empty string when it is
		/// absent.
		/// </summary>
		public string ConvertMiscData(ProcessDataMiscReceipt pData)
		{
			return pData == null || pData.Data == null ? "" : pData.Data.ToHexadecimalString();
		}

		/// <summary>
		/// A null type, an unlisted enum value and any exception from a specific parser all fall
		/// back to plain data. The raw bytes are attached at the end, so the caller always gets
		/// back the exact input alongside the parsed view.
		/// </summary>
		public AProcessData Convert(ByteList pRawContent, ProcessDataDataType pType)
		{
			if (pRawContent == null)
			{
				return null;
			}
			AProcessData result = null;
			var asString = Encoding.UTF8.GetString(pRawContent.ToArray());
			if (pType == null)
			{
				return ConvertPlainProcessData(asString);
			}
			try
			{
				switch (pType.AsEnum)
				{
					case AoProcessDataType.Unknown:
						result = ConvertPlainProcessData(asString);
						break;
					case AoProcessDataType.Kassenbeleg:
						result = ConvertInvoiceData(asString);
						break;
					case AoProcessDataType.Bestellung:
						result = ConvertOrderingData(asString);
						break;
					case AoProcessDataType.SonstigerVorgang:
						result = ConvertPlainProcessData(asString);
						break;
					default:
						// The throw lands in the catch below, so unlisted types also end up as
						// plain data.
						throw new ArgumentOutOfRangeException();
				}
			}
			catch (Exception)
			{
				result = ConvertPlainProcessData(asString);
			}
			if (result == null)
			{
				result = new PlainProcessData(pRawContent);
			}
			else
			{
				result.PlainContent = pRawContent;
			}
			return result;
		}

		public int GetDataModelVersion()
		{
			return 1;
		}

		/// <summary>
		/// '_' is ElementSeparator2, so it is replaced in captions. Null gives "".
		/// </summary>
		private static string ReplaceForbiddenChars(string pAsString)
		{
			if (string.IsNullOrEmpty(pAsString))
			{
				return "";
			}
			return pAsString.Replace("_", "?");
		}

		/// <summary>
		/// Each non-null position becomes quantity;'caption';price, with LF only before entries
		/// after index 0. Example: quantity 2, caption "Tea", price 3.456 gives "2;'Tea';3.45".
		/// </summary>
		private static string PositionList2String(PositionList pDataPositions)
		{
			var result = "";
			if (pDataPositions != null)
				for (var i = 0; i < pDataPositions.Count; i++)
				{
					var position = pDataPositions[i];
					if (position != null)
					{
						if (i != 0 && i != pDataPositions.Count)
						{
							result += ElementSeparator5;
						}
						// Quantity uses the default decimal formatting of the current culture,
						// while price goes through Decimal2DecimalString.
						result += position.Quantity + ElementSeparator4.ToString() + "'" +
						          ReplaceForbiddenChars(position.Caption) +
						          "'" + ElementSeparator4 + Decimal2DecimalString(position.PricePerUnit);
					}
				}
			return result;
		}

		/// <summary>
		/// Each line must split into exactly three ';' parts. Any other count adds a Position
		/// captioned "Unexpected length", so one position is still produced per line. Captions keep
		/// the quotes as written, and a ';' inside a caption changes the part count. Quantity is
		/// parsed in the current culture and price in the invariant culture, and a bad number
		/// throws.
		/// </summary>
		private PositionList String2PositionList(string pDataPositions)
		{
			var result = new PositionList();
			if (string.IsNullOrEmpty(pDataPositions))
			{
				return result;
			}
			var positions = pDataPositions.Split(ElementSeparator5);
			foreach (var position in positions)
			{
				var elements = position.Split(ElementSeparator4);
				if (elements.Length != 3)
				{
					result.Add(new Position
					{
						Caption = "Unexpected length"
					});
					continue;
				}
				var pos = new Position
				{
					Quantity = decimal.Parse(elements[0]),
					Caption = elements[1],
					PricePerUnit = decimal.Parse(elements[2], CultureInfo.InvariantCulture)
				};
				result.Add(pos);
			}
			return result;
		}

		/// <summary>
		/// Requires a non-empty string. It uppercases the first character and keeps the rest.
		/// </summary>
		public static string FirstCharToUpper(string pInput)
		{
			return pInput.First().ToString().ToUpper() + pInput.Substring(1);
		}

		/// <summary>
		/// A two-part entry is amount:type, taken as EUR, with the type lowercased and then
		/// capitalized, so "BAR" becomes "Bar". A three-part entry is amount:type:currency, parsed
		/// verbatim. Entries with any other part count are ignored.
		/// </summary>
		private static PaymentAmounts String2PaymentAmounts(string pPayments)
		{
			var result = new PaymentAmounts();
			var rawPayments = pPayments.Split(ElementSeparator2);
			foreach (var rawPayment in rawPayments)
			{
				var elements = rawPayment.Split(ElementSeparator3);
				if (elements.Length == 2)
				{
					var typeAsString = elements[1];

					typeAsString = typeAsString.ToLower();
					typeAsString = FirstCharToUpper(typeAsString);

					// Enum.Parse throws on an unknown name, which aborts the whole invoice parse.
					var type = (DSFinVKPaymentType) Enum.Parse(typeof(DSFinVKPaymentType), typeAsString);
					result.Add(type, DecimalString2Decimal(elements[0]), CurrencyCodes.EUR);
				}
				else if (elements.Length == 3)
				{
					var pType = (DSFinVKPaymentType) Enum.Parse(
						typeof(DSFinVKPaymentType), elements[1]);
					var pCurrency = (CurrencyCodes) Enum.Parse(typeof(CurrencyCodes), elements[2]);
					result.Add(pType, DecimalString2Decimal(elements[0]), pCurrency);
				}
			}
			return result;
		}

		/// <summary>
		/// Starts from the GetTSERelevant template and demands exactly five '_' parts, throwing
		/// otherwise. Empty parts are skipped. Slot i goes to ID i+1, except the fifth slot, which
		/// goes to ID 7. Example: "1.00_0.00__0.00_2.50" puts 1.00 on 1, 0.00 on 2, 0.00 on 4 and
		/// 2.50 on 7.
		/// </summary>
		private static TaxesList String2Taxrates(string pTaxes)
		{
			var result = TaxratesByClassification.GetTSERelevant();
			var rawTaxes = pTaxes.Split(ElementSeparator2);
			if (rawTaxes.Length != 5)
			{
				throw new ArgumentException("unexpected Elementcount in taxrates");
			}
			for (var i = 0; i < rawTaxes.Length; i++)
			{
				var rawTax = rawTaxes[i];
				if (!string.IsNullOrEmpty(rawTax))
				{
					var orderingOfTaxes = i + 1;
					if (orderingOfTaxes >= 5)
					{
						orderingOfTaxes = 7;
					}
					result.AddOrAggregateByID(DecimalString2Decimal(rawTax), orderingOfTaxes);
				}
			}
			return result;
		}


		/// <summary>
		/// Null or empty input yields null rather than an empty list.
		/// </summary>
		private static ByteList String2Utf8Bytes(string pAsString)
		{
			if (string.IsNullOrEmpty(pAsString))
			{
				return null;
			}
			return new ByteList(new UTF8Encoding().GetBytes(pAsString));
		}

		/// <summary>
		/// Drops '.' and ',' and parses the digits as an int, so the input must carry exactly
		/// pPrecision decimal places, as Decimal2DecimalString writes them. Example: "12.50" gives
		/// 1250, then 12.50. Empty input gives zero, and values beyond int range throw.
		/// </summary>
		private static decimal DecimalString2Decimal(string pAsString, int pPrecision = 2)
		{
			if (string.IsNullOrEmpty(pAsString))
			{
				return decimal.Zero;
			}
			return Int2Decimal(int.Parse(pAsString.Replace(".", "").Replace(",", "")), pPrecision);
		}

		/// <summary>
		/// Multiplies by 100, truncates toward zero, divides back, formats with two decimals and
		/// turns any culture comma into a dot. Example: 3.456 gives 345.6, then 345, then "3.45";
		/// -1.239 gives "-1.23".
		/// </summary>
		public static string Decimal2DecimalString(decimal pAsDecimal, int pPrecision = 2)
		{
			return
				(Math.Truncate(new decimal(100) * pAsDecimal) / new decimal(100)).ToString("F2")
				.Replace(",", ".");
		}

		/// <summary>
		/// Writes entries in SortPaymentAmounts order with '_' between them. EUR entries are
		/// amount:type and others are amount:type:currency, so String2PaymentAmounts can tell them
		/// apart by part count. Example: 10 in Bar and EUR gives "10.00:Bar".
		/// </summary>
		private static string PaymentTypes2String(PaymentAmounts pDataPaymentAmounts)
		{
			var result = "";
			var sortedTypes = SortPaymentAmounts(pDataPaymentAmounts, CurrencyCodes.EUR);
			if (sortedTypes != null)
				for (var i = 0; i < sortedTypes.Count; i++)
				{
					var paymentType = sortedTypes[i];
					if (paymentType != null)
					{
						if (i != 0 && i != sortedTypes.Count)
						{
							result += ElementSeparator2;
						}
						if (paymentType.CurrencyCode == CurrencyCodes.EUR)
						{
							result += Decimal2DecimalString(paymentType.Amount) + ElementSeparator3 +
							          paymentType.PaymentType;
						}
						else
						{
							result += Decimal2DecimalString(paymentType.Amount) + ElementSeparator3 +
							          paymentType.PaymentType + ElementSeparator3 + paymentType.CurrencyCode;
						}
					}
				}
			return result;
		}

		/// <summary>
		/// The order is Bar in the home currency, then Bar in other currencies sorted by currency
		/// code, then other types in the home currency, then other types in other currencies
		/// sorted. Null input gives null.
		/// </summary>
		private static PaymentAmounts SortPaymentAmounts(PaymentAmounts pAmounts,
			CurrencyCodes pHomeCurrency)
		{
			if (pAmounts == null)
			{
				return null;
			}
			var rBarAmounts = pAmounts.GetPaymentAmountsByPaymentType(DSFinVKPaymentType.Bar);
			PaymentAmounts rBarAmountsInHomeCurrency = null;
			PaymentAmounts rBarAmountsInOtherCurrencies = null;
			if (rBarAmounts != null)
			{
				rBarAmountsInHomeCurrency = rBarAmounts.GetByCurrency(pHomeCurrency);
				rBarAmountsInOtherCurrencies = rBarAmounts.GetByExcludedCurrency(pHomeCurrency);
			}
			if (rBarAmountsInOtherCurrencies != null)
			{
				rBarAmountsInOtherCurrencies.SortByCurrencyCode();
			}
			PaymentAmounts rOtherAmountsInHomeCurrency = null;
			PaymentAmounts rOtherAmountsInOtherCurrencies = null;
			var rOtherAmounts = pAmounts.GetPaymentAmountsByExcludingPaymentType(DSFinVKPaymentType.Bar);
			if (rOtherAmounts != null)
			{
				rOtherAmountsInHomeCurrency = rOtherAmounts.GetByCurrency(pHomeCurrency);
				rOtherAmountsInOtherCurrencies = rOtherAmounts.GetByExcludedCurrency(pHomeCurrency);
			}
			var result = new PaymentAmounts();
			result.Add(rBarAmountsInHomeCurrency);
			if (rBarAmountsInOtherCurrencies != null)
			{
				result.AddRange(rBarAmountsInOtherCurrencies);
			}
			if (rOtherAmountsInHomeCurrency != null)
			{
				result.Add(rOtherAmountsInHomeCurrency);
			}
			if (rOtherAmountsInOtherCurrencies != null)
			{
				rOtherAmountsInOtherCurrencies.SortByCurrencyCode();
				result.Add(rOtherAmountsInOtherCurrencies);
			}
			return result;
		}

		/// <summary>
		/// The TSE-relevant template fixes the order and number of slots, and the given list is
		/// aggregated into it by class. One gross amount is written per slot with '_' between them.
		/// String2Taxrates accepts exactly five parts, so the slot count must match.
		/// </summary>
		private static string TaxList2String(TaxesList pList)
		{
			var result = "";
			var sortedTaxes = TaxratesByClassification.GetTSERelevant();
			if (sortedTaxes == null)
			{
				return "";
			}
			sortedTaxes.AddOrAggregateByClass(pList);
			for (var i = 0; i < sortedTaxes.Count; i++)
			{
				var tax = sortedTaxes[i];
				if (tax != null)
				{
					var taxAsDecimal = Decimal2DecimalString(tax.GrossAmount);
					result += taxAsDecimal;
					if (i != sortedTaxes.Count - 1)
					{
						result += ElementSeparator2;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// GetPrecisionFactor returns decimal, so the division is decimal rather than integer: 1250
		/// / 100m gives 12.50.
		/// </summary>
		private static decimal Int2Decimal(int pAsInt, int pPrecision)
		{
			return pAsInt / GetPrecisionFactor(pPrecision);
		}

		/// <summary>
		/// Computes 10 to the given power through double and casts it. A precision of 2 gives 100.
		/// </summary>
		private static decimal GetPrecisionFactor(int pPrecision)
		{
			return (decimal) Math.Pow(10, pPrecision);
		}

		#endregion
	}
}
