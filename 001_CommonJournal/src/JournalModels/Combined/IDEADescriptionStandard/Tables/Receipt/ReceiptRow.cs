/*
 * Holds one receipt of the journal with its positions, cashflow and aggregated tax rows, and
 * derives its totals from them. Each total works as an override: a stored non-zero value wins,
 * otherwise the getter falls back to the tax or position lists. For those fallbacks to reflect the
 * receipt's content, Positions must be filled before SetTotalTaxesByPositionTaxes or
 * SetTurnoverByPositionValues runs. IsTaxableReceipt combines the receipt type, the tax totals and
 * the copy and training flags. ReceiptRowList relies on IsTaxableReceipt to sum turnover over
 * taxable receipts only.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Cashflow;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Position;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.ReceiptTaxes;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Validation.Helper;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Receipt
{
    [Serializable]
    public class ReceiptRow: AMDIdeaBaseRow
    {
        /// <summary>
        /// Stores the timestamp, data origin and optional clerk through the base row; every
        /// receipt-specific value starts at its default and the lists stay null until assigned.
        /// </summary>
        public ReceiptRow(DateTime pDateTime, string pDataOrigin, Clerk pClerk = null) : base(pDateTime, pDataOrigin, pClerk)
        {
            
        }

        /// <summary>
        /// Parameterless form that leaves the time at DateTime.MinValue, the origin empty and the
        /// clerk null.
        /// </summary>
        public ReceiptRow() : base(DateTime.MinValue, "", null)
        {

        }

        /// <summary>
        /// Of this class's own members, only the receipt type, receipt number, table number and
        /// cash register number are copied, and positions and cashflow are wrapped in new list
        /// objects. Tax lists, stored totals, IsCopy, IsTraining and TargetTable keep their
        /// defaults, so TotalTurnover and IncludingTaxes read zero on the copy until its taxes are
        /// set again.
        /// </summary>
        public ReceiptRow(ReceiptRow pOther) : base(pOther.DateTime, pOther.DataOrigin, pOther.Clerk)
        {
            this.ReceiptType = pOther.ReceiptType;
            this.ReceiptNumber = pOther.ReceiptNumber;
            this.TableNumber = pOther.TableNumber;

            this.Positions = new PositionRowList(pOther.Positions);
            this.Cashflow = new CashflowRowList(pOther.Cashflow);

            this.CashregisterNumber = pOther.CashregisterNumber;
        }

        #region #getter
        public long ReceiptNumber { get; set; }
        public long CashregisterNumber { get; set; }       
        public ReceiptType ReceiptType { get; set; }
        public string ReceiptTypeDescr => IDEAValidationHelper.ReceiptTypeToTypeDescription(this.ReceiptType);
        public long TableNumber { get; set; }

        /// <summary>
        /// Positions, Cashflow and both tax lists carry [IgnoreDataMember] and are therefore left
        /// out of data-contract serialization.
        /// </summary>
        [IgnoreDataMember]
        public PositionRowList Positions { get; set; }

        [IgnoreDataMember]
        public CashflowRowList Cashflow { get; set; }

        /// <summary>
        /// Changed only through SetReceiptTotalTaxesManually or SetTotalTaxesByPositionTaxes, and
        /// null until one of them runs.
        /// </summary>
        [IgnoreDataMember]
        public TaxRowList ReceiptTotalTaxes { get; private set; }
        
        [IgnoreDataMember]
        public TaxRowList ChargeDiscountTaxes { get; set; }
        #endregion


        #region #setter

        /// <summary>
        /// Zero serves as the "not set" marker that lets TotalTurnover fall back to the gross sum
        /// of the tax rows.
        /// </summary>
        private decimal mTurnover = decimal.Zero;
        /// <summary>
        /// A stored non-zero value wins, then the gross amount of ReceiptTotalTaxes, then zero.
        /// Because zero means "not set", assigning 0 cannot force a zero turnover: with tax rows
        /// grossing 11.90 the getter still returns 11.90.
        /// </summary>
        public decimal TotalTurnover
        {
            get
            {
                if(this.mTurnover != decimal.Zero)
                {
                    return this.mTurnover;
                }
                if(this.ReceiptTotalTaxes != null)
                {
                    return this.ReceiptTotalTaxes.GetGrossAmount();
                }
                return decimal.Zero;
            }
            set
            {
                this.mTurnover = value;
            }
        }

        /// <summary>
        /// Only SetTotalCashflow changes this, so it stays zero until that method runs with a
        /// non-null list.
        /// </summary>
        public decimal TotalCashflow { get; private set; } = decimal.Zero;
        
        /// <summary>
        /// Sum of the tax amounts of the aggregated tax rows, or zero while ReceiptTotalTaxes is
        /// null.
        /// </summary>
        public decimal IncludingTaxes
        {
            get
            {
                if (this.ReceiptTotalTaxes != null)
                {
                    return this.ReceiptTotalTaxes.GetTotalTaxamount();       
                }
                return decimal.Zero;
            }
        }

        private decimal mIncluding_cancellation = decimal.Zero;
        /// <summary>
        /// Same override pattern as TotalTurnover: a non-zero value from SetChargeDiscountAmount
        /// wins, otherwise the amount is recomputed from Positions on every read.
        /// </summary>
        public decimal InclChargeDiscount
        {
            get
            {
                if(this.mIncluding_charge_discount != decimal.Zero)
                {
                    return this.mIncluding_charge_discount;
                }

                if (this.Positions != null)
                {
                    return Positions.GetTotalChargeDiscountAmount();
                }
                return decimal.Zero;
            }
            private set
            {
                this.mIncluding_charge_discount = value;
            }
        }

        private decimal mIncluding_charge_discount = decimal.Zero;
        /// <summary>
        /// A non-zero value from SetCancellationSumManually or SetCancellationAmountMnaually wins;
        /// otherwise the cancellation amount is recomputed from Positions on every read.
        /// </summary>
        public decimal InclCancellation
        {
            get
            {
                if(this.mIncluding_cancellation != decimal.Zero)
                {
                    return this.mIncluding_cancellation;
                }

                if (this.Positions != null)
                {
                    return this.Positions.GetCancellationAmount();
                }

                return decimal.Zero;
            }
            private set
            {
                this.mIncluding_cancellation = value;
            }
        }

        /// <summary>
        /// Table-balance and proforma receipts count as taxable as soon as their tax rows carry a
        /// non-zero gross, even when flagged as copy or training. Every other case is decided by
        /// the helper's type rule and then excludes copies and training receipts.
        /// </summary>
        public bool IsTaxableReceipt
        {
            get
            {
                if (this.ReceiptType == General.ReceiptType.TableBalanceChanged || this.ReceiptType == General.ReceiptType.TableBalanceQuery ||
                    this.ReceiptType == General.ReceiptType.ProformaInvoice)
                {
                    if (this.HasTaxValues()) return true;
                }

                // A proforma invoice without tax values also reaches this point, so its result
                // then depends on the helper's type rule.
                if (!IDEAValidationHelper.IsTaxableReceiptByReceiptType(this.ReceiptType))
                {
                    return false;
                }

                if (this.IsCopy || this.IsTraining)
                {
                    return false;
                }

                return true;
            }
        }
        
        public bool IsCopy { get; set; }
        public bool IsTraining { get; set; }
        public long TargetTable { get; set; }
        #endregion

        public override string ToString()
        {
            return (base.ToString() + " " + this.ReceiptType.ToString() + ": " + this.TotalTurnover.ToString());
        }

        #region #setter methods

        /// <summary>
        /// sets the total taxes manually. NOTE: IT IS IMPORTANT THAT THE TAXES ARE AGGREGATED ALREADY. YOU HAUVE TO DO IT YOUSELF!
        /// </summary>
        /// <param name="pTaxes"></param>
        public void SetReceiptTotalTaxesManually(TaxRowList pTaxes)
        {
            // A null argument is ignored, so any earlier tax list stays in place.
            if(pTaxes == null)
            {
                return;
            }
            // The given list object itself is stored, not a copy, so ResolveAllRates below also
            // changes the caller's list.
            this.ReceiptTotalTaxes = pTaxes;

            //resolve rates..
            this.ReceiptTotalTaxes.ResolveAllRates();
        }

        public void SetCancellationSumManually(decimal pAmount)
        {
            this.InclCancellation = pAmount;
        }
        /// <summary>
        /// Sums the receipt's own Cashflow list.
        /// </summary>
        public void SetTotalCashflow()
        {
            SetTotalCashflow(this.Cashflow);
        }
        public void SetTotalCashflow(CashflowRowList pCashflow)
        {
            // A null list leaves the previous TotalCashflow unchanged rather than resetting it to
            // zero.
            if(pCashflow != null)
            {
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

        /// <summary>
        /// Stores the positions' total as the turnover override. With no positions, or a total of
        /// zero, the stored value is zero and TotalTurnover falls back to the tax rows.
        /// </summary>
        public void SetTurnoverByPositionValues()
        {
            decimal turnover = decimal.Zero;
            if(this.Positions != null)
            {
                turnover = this.Positions.GetTotalAmount();

            }
            this.TotalTurnover = turnover;
        }

        /// <summary>
        /// Rebuilds ReceiptTotalTaxes from scratch, merging the TaxRow of each taxable position
        /// through AggregateToExistingOrAdd. Without positions the result is an empty list, which
        /// still replaces any earlier one.
        /// </summary>
        public void SetTotalTaxesByPositionTaxes()
        {
            TaxRowList newRows = new TaxRowList();
            if (this.Positions != null)
            {
                foreach(PositionRow pr in this.Positions)
                {
                    if(pr == null || !IDEAValidationHelper.PositionRowIsTaxable(pr))
                    {
                        continue;
                    }
                    if(pr.TaxRow != null)
                    {
                        newRows.AggregateToExistingOrAdd(pr.TaxRow);
                    }
                    
                }
            }

            newRows.ResolveAllRates();
            this.ReceiptTotalTaxes = newRows;
        }
        #endregion
        /// <summary>
        /// True for any non-zero gross, negative totals included; false while ReceiptTotalTaxes is
        /// null.
        /// </summary>
        public bool HasTaxValues()
        {
            decimal gross = decimal.Zero;
            if (this.ReceiptTotalTaxes != null)
            {
                gross = this.ReceiptTotalTaxes.GetGrossAmount();
            }
            return (gross != decimal.Zero);
        }

        /// <summary>
        /// Compares the name case-sensitively against the public instance properties of the runtime
        /// type, so properties of derived classes count too.
        /// </summary>
        public bool PropertyExists(string pName)
        {
            foreach (PropertyInfo pi in this.GetType().GetProperties())
            {
                if (pi != null && pi.Name == pName)
                {
                    return true;
                }
            }
            return false;
        }
    }

    public class ReceiptRowList : List<ReceiptRow>
    {
        public ReceiptRowList() : base()
        {

        }

        /// <summary>
        /// gets any receipt-row by id. In Receipttable it is the PK
        /// </summary>
        /// <param name="pRowID"></param>
        /// <returns></returns>
        public ReceiptRow GetRowByID(long pRowID)
        {
            // Returns the first row whose PkID matches, or null when none does.
            foreach(ReceiptRow row in this)
            {
                if (row != null && row.PkID == pRowID)
                {
                    return row;
                }
            }
            return null;
        }

        /// <summary>
        /// Sums TotalTurnover over taxable receipts only and skips null entries, so copies and
        /// training receipts add nothing.
        /// </summary>
        public decimal GetTurnover()
        {
            decimal turnover = decimal.Zero;
            foreach(ReceiptRow row in this)
            {
                if(row == null || !row.IsTaxableReceipt)
                {
                    continue;
                }
                turnover += row.TotalTurnover;
            }
            return turnover;
        }
    }
}
