/*
 * Holds the journal's receipt-tax table and the tax-row types that feed it. Each TaxRow carries a
 * rate, tax, gross and net amount, plus the receipt it belongs to and its origin type. TaxRowList
 * sums rows per rate, always into new row objects. TaxesTable appends rows from a receipt's total
 * taxes, charge/discount taxes or position taxes. Each add stamps the receipt key and origin type
 * on the row and assigns a 1-based row key. The query methods then filter the table by receipt,
 * key or origin type, or re-aggregate it per rate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.IDEADesctiptionStandard.MD_IDEA.General;
using Common_Journal.JournalModels.Tables.Position;
using Common_Journal.JournalModels.Tables.Receipt;
using Common_Journal.JournalModels.Validation.Helper;
using ServiceStack.Text;

namespace Common_Journal.JournalModels.Tables.ReceiptTaxes
{
	public class TaxesTable : AMDIdeaTable
	{
		private const bool FILTER_ZERO_VALUES = false;

		private TaxRowList mRows;
		/// <summary>
		/// Created lazily, so the getter never returns null.
		/// </summary>
		public TaxRowList Rows {
			get {
				if (this.mRows == null) {
					this.mRows = new TaxRowList();
				}

				return this.mRows;
			}
			set {
				this.mRows = value;
			}
		}

		public TaxesTable(EVVAVEXDataModel pEVVAVEXDataModel)
			: base("Data_Receipt_Taxes", "Detail-Tabelle über Steuerwerte nach Steuersätzen. Auch werden hier erwartete Werte der Berichte dargestellt", pEVVAVEXDataModel)
		{
		}

		public void AddRange(List<TaxRow> pRows)
		{
			if (pRows != null) {
				foreach (TaxRow row in pRows) {
					this.Add(row);
				}
			}
		}

		/// <summary>
		/// The rows are the caller's own objects. Their FkReceiptID, Type and PkID are overwritten
		/// in place, and they are stored without being copied.
		/// </summary>
		public void Add(List<TaxRow> pPositionTaxes, Int64 pReceiptID, TaxRowOriginType pType)
		{
			if (pPositionTaxes == null) {
				throw new ArgumentNullException("pPositionTaxes");
			}

			// A receipt key of 0 is rejected, so the receipt must already have its PkID before its
			// taxes are added.
			if (pReceiptID == 0) {
				throw new Exception("Taxrow has to have a relation to a receipt");
			}

			foreach (TaxRow taxRow in pPositionTaxes) {
				if (taxRow == null) {
					continue;
				}
				taxRow.FkReceiptID = pReceiptID;
				taxRow.Type = pType;
				this.Add(taxRow);
			}
		}

		private TaxRowList AggregateTaxesFromPositions(PositionRowList pPositions)
		{
			TaxRowList retval = new TaxRowList();

			if (pPositions != null) {
				foreach (PositionRow position in pPositions) {
					if (position == null) continue;
					if (!IDEAValidationHelper.PositionRowIsTaxable(position)) {
						continue;
					}

					TaxRow taxRow = position.TaxRow;
					if (taxRow != null) {
						retval.AggregateToExistingOrAdd(taxRow);
					}
				}
			}

			return retval;
		}

		public void AddReceiptTotalTaxes(ReceiptRow pReceiptRow)
		{
			if (pReceiptRow == null) {
				return;
			}

			// A receipt that already carries total taxes is stored as is. Otherwise the totals are
			// first rebuilt from the positions, which also replaces the receipt's
			// ReceiptTotalTaxes.
			if (pReceiptRow.ReceiptTotalTaxes != null && pReceiptRow.ReceiptTotalTaxes.Count > 0) {
				this.Add(pReceiptRow.ReceiptTotalTaxes, pReceiptRow.PkID, TaxRowOriginType.ReceiptTax);
				return;
			}

			pReceiptRow.SetTotalTaxesByPositionTaxes();

			// The rebuilt list is only added when positions exist. Add still throws if the
			// receipt's PkID is 0.
			if (pReceiptRow.Positions != null) {
				this.Add(pReceiptRow.ReceiptTotalTaxes, pReceiptRow.PkID, TaxRowOriginType.ReceiptTax);
			}
		}

		public void AddChargeDiscountAmounts(ReceiptRow pReceiptRow)
		{
			if (pReceiptRow != null && pReceiptRow.ChargeDiscountTaxes != null) {
				this.Add(pReceiptRow.ChargeDiscountTaxes, pReceiptRow.PkID, TaxRowOriginType.ChargeDiscountTaxAdjustment);
			}
		}

		public void AddPositionTaxes(ReceiptRow pReceiptRow)
		{
			if (pReceiptRow == null) {
				return;
			}
			if (pReceiptRow.Positions != null) {
				foreach (PositionRow positionRow in pReceiptRow.Positions) {
					if (positionRow != null) {
						TaxRow taxesByReceiptRow = positionRow.TaxRow;
						if (taxesByReceiptRow != null) {
							// For SalesClear receipts the position row keeps whatever Type it
							// already had. All other receipts mark it as PositionTax.
							if (pReceiptRow.ReceiptType != ReceiptType.SalesClear) {
								taxesByReceiptRow.Type = TaxRowOriginType.PositionTax;
							}
							taxesByReceiptRow.FkReceiptID = pReceiptRow.PkID;
							// The position's own TaxRow object is stored and re-keyed. Unlike Add
							// with a list, this path does no check for a zero receipt key.
							this.Add(taxesByReceiptRow);
						}
					}
				}
			}
		}

		public long Add(TaxRow pRow)
		{
			// The key is the new 1-based position in Rows. For example, with 3 rows present the
			// added row gets PkID 4.
			pRow.PkID = this.GetNextRowID();
			this.Rows.Add(pRow);
			return pRow.PkID;
		}
		public override DateTime GetStartDate()
		{
			DateTime retval = DateTime.MinValue;
			if (this.Rows == null) {
				return retval;
			}
			// Earliest row timestamp, or DateTime.MinValue when the table is empty.
			List<TaxRow> list = this.Rows.OrderBy(x => x.DateTime).ToList();
			if (list.Count > 0) {
				retval = list[0].DateTime;
			}
			return retval;
		}
		protected override string SerializeToCSVString()
		{
			// Uses ServiceStack.Text to write all rows, one CSV record each.
			string retval = CsvSerializer.SerializeToCsv(this.Rows);
			return retval;
		}

		public override DateTime GetEndDate()
		{
			DateTime retval = DateTime.MinValue;
			if (this.Rows == null) {
				return retval;
			}
			List<TaxRow> list = this.Rows.OrderByDescending(x => x.DateTime).ToList();
			if (list.Count > 0) {
				retval = list[0].DateTime;
			}
			return retval;
		}

		private long GetNextRowID()
		{
			int count = this.Rows.Count;
			return count + 1;
		}

		public override bool ColumnExists(string pName)
		{
			// Column names come from the first row only, so an empty table reports that no column
			// exists.
			List<PropertyInfo> allVisibleColumns = GetAllVisibleColumns();
			if (allVisibleColumns != null) {
				foreach (PropertyInfo info in allVisibleColumns) {
					if (info != null && info.Name == pName) {
						return true;
					}
				}
			}

			return false;
		}

		public override int GetRowCount()
		{
			int retval = 0;
			if (this.Rows != null) {
				retval = this.Rows.Count;
			}
			return retval;
		}

		public List<TaxRow> GetRowsByBelongsToPkID(Int64 pPkID)
		{
			List<TaxRow> retval = new List<TaxRow>();

			// A key of 0 always yields an empty list.
			if (pPkID == 0) {
				return retval;
			}

			if (this.Rows != null) {
				foreach (TaxRow row in this.Rows) {
					if (row == null) continue;
					if (row.BelongsToPkID != pPkID) {
						continue;
					}
					retval.Add(row);
				}
			}

			return retval;
		}


		public TaxRow GetRowByPK(long pKey)
		{
			if (this.Rows != null) {
				foreach (TaxRow row in this.Rows) {
					if (row.PkID == pKey) {
						return row;
					}
				}
			}

			return null;
		}

		public decimal GetRateByPK(long pPrimaryKey)
		{
			TaxRow taxRow = this.GetRowByPK(pPrimaryKey);
			if (taxRow != null) {
				return taxRow.Rate;
			}
			return 0;
		}

		public List<TaxRow> GetTaxesByReceiptRow(ReceiptRow pRegistrationReceiptRow, TaxRowOriginType pReceiptTax)
		{
			List<TaxRow> retval = new List<TaxRow>();

			// The unfiltered lookup returns null when nothing matches. That case is turned into an
			// empty list here.
			List<TaxRow> taxesByReceiptRow = this.GetTaxesByReceiptRow(pRegistrationReceiptRow);
			if (taxesByReceiptRow != null) {
				foreach (TaxRow taxRow in taxesByReceiptRow) {
					if (taxRow != null && taxRow.Type == pReceiptTax) {
						retval.Add(taxRow);
					}
				}
			}

			return retval;
		}

		public TaxRowList GetReceiptTaxesReceiptFK(long pFkReceiptID)
		{
			TaxRowList retval = new TaxRowList();
			if (this.Rows != null) {
				foreach (TaxRow taxRow in this.Rows) {
					// Only rows of origin ReceiptTax are returned, not position or charge/discount
					// rows of the same receipt.
					if (taxRow != null && taxRow.FkReceiptID == pFkReceiptID && taxRow.Type == TaxRowOriginType.ReceiptTax) {
						retval.Add(taxRow);
					}
				}
			}

			return retval;
		}

		public TaxRowList GetTotalTurnoverPerTaxrate(TaxRowOriginType pType, Int64 pFromReceiptNumber = 0)
		{
			TaxRowList retval = new TaxRowList();
			if (this.Rows != null) {
				foreach (TaxRow taxRow in this.Rows) {
					if (taxRow != null) {
						// When pFromReceiptNumber is nonzero, it is compared with each row's
						// FkReceiptID, and only rows at or above it pass. Matching rows are summed
						// per rate. For example, rows at rate 20 with gross 120 and 60 plus a row
						// at rate 10 with gross 11 give two rows: 20 → 180 and 10 → 11.
						if (pFromReceiptNumber == 0 || taxRow.FkReceiptID >= pFromReceiptNumber) {
							if (taxRow.Type == pType) {
								retval.AggregateToExistingOrAdd(taxRow);
							}
						}
					}
				}
			}

			return retval;
		}

		public override List<PropertyInfo> GetAllVisibleColumns()
		{
			// Returns null for an empty table or a null first row. ColumnExists treats this as "no
			// columns".
			if (this.Rows == null || this.Rows.Count < 1) {
				return null;
			}
			var row = this.Rows[0];
			if (row == null) {
				return null;
			}

			return row.GetAllVisiblyColumns();
		}

		public List<TaxRow> GetTaxesByReceiptRow(ReceiptRow pReceiptRow)
		{
			if (pReceiptRow == null) {
				throw new ArgumentNullException("pReceiptRow");
			}

			List<TaxRow> retval = new List<TaxRow>();
			if (this.Rows != null) {
				foreach (TaxRow row in this.Rows) {
					if (row != null && row.FkReceiptID == pReceiptRow.PkID) {
						retval.Add(row);
					}
				}
			}

			// Returns null rather than an empty list when the receipt has no tax rows. Callers
			// must check for this.
			if (retval.Count < 1) {
				return null;
			}

			return retval;
		}
	}

	public class TaxRow : AMDIdeaBaseRow
	{
		private decimal mRate;
		public decimal Rate {
			get { return this.mRate; }
			set {
				// Rates are kept to two decimals with midpoint rounding away from zero. For
				// example, 19.995 becomes 20.00 and 7.125 becomes 7.13. Per-rate matching compares
				// these rounded values exactly.
				this.mRate = Math.Round(value, 2, MidpointRounding.AwayFromZero);
			}
		}

		public decimal TaxAmount { get; set; }
		public decimal GrossAmount { get; set; }
		public decimal NetAmount { get; set; }

		public Int64 FkReceiptID { get; set; }

		public TaxRowOriginType Type { get; set; }

		public int TaxID { get; set; }

		public override String ToString()
		{
			String info = "Rate: " + this.Rate + " Gross: " + this.GrossAmount + " Net: " + this.NetAmount + " tax: " + this.TaxAmount;
			return info;
		}

		public TaxRow(DateTime pDateTime, String pDataOrigin, Clerk pClerk = null)
			: base(pDateTime, pDataOrigin, pClerk)
		{
		}

		/// <summary>
		/// Copies the receipt key, amounts and rate. Type, TaxID and PkID keep their defaults.
		/// </summary>
		public TaxRow(TaxRow pOther)
			: this(pOther.DateTime, pOther.DataOrigin, pOther.Clerk)
		{
			this.FkReceiptID = pOther.FkReceiptID;

			this.NetAmount = pOther.NetAmount;
			this.GrossAmount = pOther.GrossAmount;
			this.TaxAmount = pOther.TaxAmount;
			this.Rate = pOther.Rate;
		}

		public TaxRow()
			: base(DateTime.MinValue, "", null)
		{

		}

		public bool HasValues()
		{
			return this.Rate != 0 || this.TaxAmount != 0 || this.GrossAmount != 0 || this.NetAmount != 0;
		}

		public void ReverseValues()
		{
			// Only the amounts change sign. The rate stays positive, so reversed rows still
			// aggregate under the same rate.
			TaxAmount *= -1;
			GrossAmount *= -1;
			NetAmount *= -1;
		}
	}

	public class TaxRowList : List<TaxRow>
	{
		public void AggregateToExistingOrAdd(decimal pRate, decimal pGrossAmount)
		{
			// The generated row only has Rate and GrossAmount. Its tax and net amounts stay 0
			// unless ResolveAllRates later fills them in.
			TaxRow taxRow = new TaxRow(DateTime.Now, "Generated-data", null) { Rate = pRate, GrossAmount = pGrossAmount };
			this.AggregateToExistingOrAdd(taxRow);
		}

		public void AggregateToExistingOrAdd(Dictionary<decimal, decimal> pTaxesToAdd)
		{
			if (pTaxesToAdd != null) {
				// Each key is a rate and each value a gross amount.
				foreach (KeyValuePair<decimal, decimal> taxDef in pTaxesToAdd) {
					this.AggregateToExistingOrAdd(taxDef.Key, taxDef.Value);
				}
			}
		}


		public void AggregateToExistingOrAdd(List<TaxRow> pTaxesToAdd)
		{
			if (pTaxesToAdd != null) {
				foreach (TaxRow taxRow in pTaxesToAdd) {
					this.AggregateToExistingOrAdd(taxRow);
				}
			}
		}

		public void AggregateToExistingOrAdd(TaxRow pTaxsRowToAdd)
		{
			if (pTaxsRowToAdd == null) {
				return;
			}

			// The first row whose rate is exactly equal receives the sum. Otherwise a new row is
			// appended, and the incoming row itself is never stored in the list.
			TaxRow singleRowByRate = GetSingleRowByRate(pTaxsRowToAdd.Rate);

			if (singleRowByRate == null) {
				TaxRow newRow = new TaxRow(pTaxsRowToAdd.DateTime, pTaxsRowToAdd.DataOrigin, pTaxsRowToAdd.Clerk);
				AddValuesTo(pTaxsRowToAdd, newRow);
				this.Add(newRow);
			}
			else {
				AddValuesTo(pTaxsRowToAdd, singleRowByRate);
			}
		}

		private static void AddValuesTo(TaxRow pTaxsRowToAdd, TaxRow pInfo)
		{
			if (pTaxsRowToAdd == null || pInfo == null) {
				return;
			}

			TaxRow result = pInfo;
			result.GrossAmount += pTaxsRowToAdd.GrossAmount;
			result.TaxAmount += pTaxsRowToAdd.TaxAmount;
			result.NetAmount += pTaxsRowToAdd.NetAmount;

			// Rate and TaxID are overwritten by the incoming row, so the TaxID of the last
			// aggregated row wins. The Type of a newly created row stays at its default.
			result.Rate = pTaxsRowToAdd.Rate;
			result.TaxID = pTaxsRowToAdd.TaxID;
		}

		public TaxRow GetSingleRowByRate(decimal pRate)
		{
			foreach (TaxRow taxRow in this) {
				if (taxRow != null && taxRow.Rate == pRate) {
					return taxRow;
				}
			}

			return null;
		}

		public decimal GetTotalTaxamount()
		{
			decimal retval = 0;
			foreach (TaxRow taxRow in this) {
				if (taxRow != null) {
					retval += taxRow.TaxAmount;
				}
			}

			return retval;
		}

		public TaxRow GetRowByID(long pRecordID)
		{
			foreach (TaxRow row in this) {
				if (row != null && row.PkID == pRecordID) {
					return row;
				}
			}

			return null;
		}

		private decimal GetTotalTaxAmount(TaxRowOriginType pCalcBy)
		{
			decimal retval = 0;
			foreach (TaxRow row in this) {
				if (row.Type == pCalcBy) {
					retval += row.TaxAmount;
				}
			}
			return retval;
		}

		private decimal GetTotalNetAmount(TaxRowOriginType pCalcBy)
		{
			decimal retval = 0;
			foreach (TaxRow row in this) {
				if (row.Type == pCalcBy) {
					retval += row.NetAmount;
				}
			}
			return retval;
		}

		private decimal GetTotalGrossAmount(TaxRowOriginType pAll)
		{
			decimal retval = 0;
			foreach (TaxRow row in this) {
				if (row.Type == pAll) {
					retval += row.GrossAmount;
				}
			}
			return retval;
		}

		public decimal GetGrossAmount()
		{
			decimal retval = 0;
			foreach (TaxRow taxRow in this) {
				if (taxRow != null) {
					retval += taxRow.GrossAmount;
				}
			}
			return retval;
		}

		public void SetEntryTypeToAll(TaxRowOriginType pType)
		{
			foreach (TaxRow taxRow in this) {
				if (taxRow != null) {
					taxRow.Type = pType;
				}
			}
		}

		/// <summary>
		/// Negates the amounts of every non-null row in place. See TaxRow.ReverseValues.
		/// </summary>
		public void ReverseValues()
		{
			foreach (TaxRow taxRow in this) {
				if (taxRow != null) {
					taxRow.ReverseValues();
				}
			}
		}

		public void ResolveAllRates()
		{
			foreach (TaxRow taxRow in this) {
				// Each row is passed to the validation helper, which works out the rate for that
				// row.
				IDEAValidationHelper.CalculateTaxrate(taxRow);
			}
		}

		public bool ContainsRate(decimal pRate)
		{
			foreach (TaxRow taxRow in this) {
				if (taxRow != null && taxRow.Rate == pRate) {
					return true;
				}
			}

			return false;
		}

	}
}
