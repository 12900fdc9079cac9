/*
 * Models one receipt and works out its totals from whichever source is filled in. TotalTurnover,
 * InclChargeDiscount and InclCancellation each return a manually set nonzero value first, then a
 * value derived from ReceiptTotalTaxes or Positions, and otherwise 0. ReceiptTotalTaxes is set
 * either from outside through SetReceiptTotalTaxesManually or by aggregating the position tax rows
 * per rate. Both paths resolve rates afterwards. IsTaxableReceipt decides which receipts
 * ReceiptRowList.GetTurnover counts.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.Tables.Cashflow;
using Common_Journal.JournalModels.Tables.Position;
using Common_Journal.JournalModels.Tables.ReceiptTaxes;
using Common_Journal.JournalModels.Validation.Helper;

namespace Common_Journal.JournalModels.Tables.Receipt
{
	[Serializable]
	public class ReceiptRow : AMDIdeaBaseRow
	{
		#region constructors

		public ReceiptRow(DateTime pDateTime, String pDataOrigin, Clerk pClerk = null)
			: base(pDateTime, pDataOrigin, pClerk)
		{

		}

		public ReceiptRow()
			: base(DateTime.MinValue, "", null)
		{

		}

		public ReceiptRow(ReceiptRow pOther)
			: this(pOther.DateTime, pOther.DataOrigin, pOther.Clerk)
		{
			this.ReceiptType = pOther.ReceiptType;
			this.ReceiptNumber = pOther.ReceiptNumber;
			this.TableNumber = pOther.TableNumber;
			this.Positions = new PositionRowList(pOther.Positions);
			this.Cashflow = new CashflowRowList(pOther.Cashflow);
			this.CashregisterNumber = pOther.CashregisterNumber;
		}
		#endregion

		#region properties

		public Int64 ReceiptNumber { get; set; }
		public Int64 CashregisterNumber { get; set; }

		public ReceiptType ReceiptType { get; set; }

		public String ReceiptTypeDescr
		{
			get
			{
				return IDEAValidationHelper.ReceiptTypeToTypeDescription(this.ReceiptType);
			}
		}

		public Int64 TableNumber { get; set; }

		[IgnoreDataMember]
		public PositionRowList Positions { get; set; }

		[IgnoreDataMember]
		public CashflowRowList Cashflow { get; set; }

		[IgnoreDataMember]
		public TaxRowList ReceiptTotalTaxes { get; private set; }

		[IgnoreDataMember]
		public TaxRowList ChargeDiscountTaxes { get; set; }

	    private decimal mTurnover;
		/// <summary>
		/// A stored value of 0 means "not set", so assigning 0 makes the getter fall back to the
		/// gross sum of ReceiptTotalTaxes. For example, with gross rows of 10 and 5 it returns 15.
		/// </summary>
		public Decimal TotalTurnover
		{
		    get
		    {
                if (mTurnover != 0)
                {
                    return mTurnover;
                }

                if(ReceiptTotalTaxes != null) return ReceiptTotalTaxes.GetGrossAmount();

		        return 0;
		    }
		    set
		    {
		        mTurnover = value;
		    }
		}

		public Decimal TotalCashflow { get; private set; }

		/// <summary>
		/// Sum of TaxAmount over ReceiptTotalTaxes, or 0 when no tax list has been set.
		/// </summary>
		public Decimal IncludingTaxes
		{
            get
            {
                if (ReceiptTotalTaxes != null) return ReceiptTotalTaxes.GetTotalTaxamount();

                return 0;
            }
		}

	    private decimal mIncluding_charge_discount;
		/// <summary>
		/// Like TotalTurnover, a nonzero stored value wins over the amount derived from Positions.
		/// </summary>
		public Decimal InclChargeDiscount
		{
            
            get
            {
                if (mIncluding_charge_discount != 0)
                {
                    return mIncluding_charge_discount;
                }
				if (this.Positions != null) return this.Positions.GetTotalChargeDiscountAmount();

                return 0;
            }
			private set
            {
                this.mIncluding_charge_discount = value;
            }
		}

        private decimal mIncluding_cancellation;
		public Decimal InclCancellation
		{
            get
            {
                if (this.mIncluding_cancellation != 0) return this.mIncluding_cancellation;
				if (this.Positions != null) return this.Positions.GetCancellationAmount();

                return 0;
            }
			private set
            {
                this.mIncluding_cancellation = value;
            }
		}

		public bool IsTaxableReceipt
		{
			get
			{
                // For table balance and proforma receipts, any nonzero tax gross makes the receipt
                // taxable before the type, copy and training checks below are reached.
                if (this.ReceiptType == ReceiptType.TableBalanceChanged || this.ReceiptType == ReceiptType.TableBalanceQuery || this.ReceiptType == ReceiptType.ProformaInvoice) {
                    if (this.HasTaxValues()) {
                        return true;
                    }
                }

				bool taxableReceipt = IDEAValidationHelper.IsTaxableReceiptByReceiptType(this.ReceiptType);
				if (taxableReceipt == false) {
					return false;
				}

				if (this.IsCopy || this.IsTraining) {
					return false;
				}

				return true;
			}
		}

		public Boolean IsCopy { get; set; }

		public Boolean IsTraining { get; set; }

		public Int64 TargetTable { get; set; }

		public override String ToString()
		{
			return base.ToString() + " " + this.ReceiptType + ": " + this.TotalTurnover;
		}

		#endregion

		#region methods
		
		public void SetReceiptTotalTaxesManually(TaxRowList pTaxes)
		{
		    // A null argument leaves the previously assigned tax list in place.
		    if (pTaxes == null)
		    {
		        return ;
		    }

			this.ReceiptTotalTaxes = pTaxes;
			this.ReceiptTotalTaxes.ResolveAllRates();
		}

	    public void SetCancellationSumManually(decimal pAmount)
		{
			this.InclCancellation = pAmount;
		}


		public void SetTotalCashflow()
		{
			this.SetTotalCashflow(this.Cashflow);
		}

		public void SetTotalCashflow(CashflowRowList pCashflow)
		{
            // A null list leaves TotalCashflow at its previous value instead of resetting it.
            if (pCashflow != null) {
				this.TotalCashflow = pCashflow.GetTotalCashflow();
            }
		}

        public void SetChargeDiscountAmount(decimal pValue)
        {
            this.InclChargeDiscount = pValue;
        }

        public void SetCancellationAmountMnaually(decimal pCancellationAmount)
        {
            this.InclCancellation = pCancellationAmount;
        }
        
		public void SetTurnoverByPositionValues()
		{
            decimal amount = 0;
            if (this.Positions != null)
            {
                amount = this.Positions.GetTotalAmount();
            }

			// With no positions this stores 0, which TotalTurnover treats as unset, so it then
			// reports the tax gross instead.
			this.TotalTurnover = amount;
		}

		public void SetTotalTaxesByPositionTaxes()
		{
            // The result is built in a fresh list. AggregateToExistingOrAdd creates new rows per
            // rate, so the positions' own TaxRow objects are not changed. The result replaces
            // ReceiptTotalTaxes even when it is empty.
            TaxRowList resultTaxes = new TaxRowList();

            if (Positions != null)
            {
                foreach (PositionRow position in Positions)
                {
                    if (position == null) continue;
                    if (IDEAValidationHelper.PositionRowIsTaxable(position) && position.TaxRow != null)
                    {
                        resultTaxes.AggregateToExistingOrAdd(position.TaxRow);
                    }
                }
            }

            resultTaxes.ResolveAllRates();

            this.ReceiptTotalTaxes = resultTaxes;
		}

        public Boolean HasTaxValues()
        {
            Decimal result = 0;
            if (ReceiptTotalTaxes != null)
                result = ReceiptTotalTaxes.GetGrossAmount();

            // Only the summed gross is checked, so rows of +10 and -10 cancel out and count as
            // having no tax values.
            return result != 0;
        }

		/// <summary>
		/// Looks up public properties of the runtime type by exact, case-sensitive name.
		/// </summary>
		public bool PropertyExists(String pName)
		{
			Type tType = this.GetType();
			System.Reflection.PropertyInfo[] aProps = tType.GetProperties();
			foreach (System.Reflection.PropertyInfo p in aProps) {
				if (p != null && p.Name == pName) return true;
			}

			return false;
		}

		#endregion
	}


	/// <summary>
	/// Adds lookup and turnover helpers over a list of receipts. Null entries are skipped.
	/// </summary>
	public class ReceiptRowList : List<ReceiptRow>
	{
		public ReceiptRow GetRowByID(Int64 pRowID)
		{
			foreach (ReceiptRow row in this) {
				// Returns the first receipt with a matching PkID, or null.
				if (row != null && row.PkID == pRowID) {
					return row;
				}
			}
			return null;
		}

		public Decimal GetTurnover()
		{
			decimal amt = 0;
			foreach (ReceiptRow row in this) {
				// Only receipts for which IsTaxableReceipt holds contribute. Copies and training
				// receipts of ordinary types are therefore excluded.
				if (row != null && row.IsTaxableReceipt) {
					amt += row.TotalTurnover;
				}
			}

			return amt;
		}
	}
}
