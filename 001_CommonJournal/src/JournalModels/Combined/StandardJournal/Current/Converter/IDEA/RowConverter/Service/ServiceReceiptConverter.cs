/*
 * Turns a service receipt into one receipt row built from its header and typed Service. A
 * sales-clear receipt gets more: each of its cleared receipts feeds up to three lists (taxes,
 * cashflows and positions). Once all are gathered, the lists are sign-reversed, tagged as
 * sales-clear entries and attached to the row. Positions are first merged into one per tax rate.
 * The three helper converters are created once per instance and reused for every cleared receipt.
 */
using System;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Cashflow;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Position;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Receipt;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.ReceiptTaxes;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Converter.IDEA.RowConverter.Cashflow;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Converter.IDEA.RowConverter.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Converter.IDEA.RowConverter.RegistrationReceipt;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Service;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Service.SalesClear;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Converter.IDEA.RowConverter.Service
{
    /// <summary>
    /// Converts <see cref="ServiceReceipt"/> of all kind into IDEA rows.
    /// </summary>
    public class ServiceReceiptConverter : ARowConverter<ReceiptRow, ServiceReceipt>
    {

        #region Attributes

        /// <summary>
        /// Reused for each cleared receipt; one cleared receipt can pass more than one of the type
        /// checks below and so feed several lists.
        /// </summary>
        readonly TaxableReceipt2TaxRows mTaxableReceipt2TaxRows = new TaxableReceipt2TaxRows();
        readonly PayableReceipt2CashflowRowConverter mPayableReceipt2CashflowRows = new PayableReceipt2CashflowRowConverter();
        readonly ReceiptWithPositions2PositionRows mPositionReceipt2PositionRows = new ReceiptWithPositions2PositionRows();

        #endregion  
        
        #region from ARowConverter

        /// <summary>
        /// Convert calls this first, so a service receipt without a header fails with
        /// ArgumentNullException before any type check.
        /// </summary>
        protected override ReceiptRow CreateNewRow(Receipt.HeaderFooter.Header.ReceiptHeader pHeader)
        {
            if (pHeader == null)
            {
                throw new ArgumentNullException("pHeader");
            }

            // Text is left empty; only the date/time, clerk info and receipt number come from the
            // header.
            return new ReceiptRow(pHeader.DateTime, "", pHeader.ClerkInfo) { ReceiptNumber = pHeader.ReceiptNumber };
        }

        #endregion


        #region Conversion
        
        public override ReceiptRow Convert(ServiceReceipt pReceipt)
        {            
            ReceiptRow res = CreateNewRow(pReceipt.Header);
            // Stays Service unless the receipt is a sales clear.
            res.ReceiptType = ReceiptType.Service;

            if (pReceipt is SalesClearReceipt)
            {
                res = ProgrammingReceipt2SalesClearReceipt(
                    (SalesClearReceipt)pReceipt,
                    res);
                res.ReceiptType = ReceiptType.SalesClear;
            }

            return res;
        }

        /// <summary>
        /// Converts the <see cref="SalesClearReceipt"/> into an IDEA <see cref="ReceiptRow"/>
        /// </summary>
        private ReceiptRow ProgrammingReceipt2SalesClearReceipt(
            SalesClearReceipt pReceipt,
            ReceiptRow pResult)
        {
            TaxRowList receiptTaxListForSalesClearRows = new TaxRowList();
            CashflowRowList receiptCashflowListForSalesClearRows = new CashflowRowList();
            PositionRowList positionRowsForSalesClear = new PositionRowList();

            pResult.ReceiptType = ReceiptType.SalesClear;

            // With no cleared receipts the row keeps only header data and the SalesClear type;
            // taxes, cashflow, positions and the cancellation amount are not set.
            if (pReceipt.ClearedReceipts != null)
            {
                decimal CancellationSum = pReceipt.ClearedReceipts.GetTotalCancellationSum();

                // The total is negated because the sales clear reverses the cleared receipts, e.g.
                // 25.00 becomes -25.00.
                pResult.SetCancellationAmountMnaually(CancellationSum*-1);

                foreach (var item in pReceipt.ClearedReceipts)
                {
                    // Add one tax for Sales-clear.
                    if (item is Receipt.Registration.Abstract.TaxableReceipt)
                    {
                        TaxRowList t = mTaxableReceipt2TaxRows.Convert(item as Receipt.Registration.Abstract.TaxableReceipt);
                        // Each taxable receipt's taxes go into one running list instead of being
                        // kept per receipt.
                        receiptTaxListForSalesClearRows.AggregateToExistingOrAdd(t);
                    }

                    if (item is Receipt.Registration.Abstract.PayableReceipt)
                    {
                        var cf = mPayableReceipt2CashflowRows.Convert(item as Receipt.Registration.Abstract.PayableReceipt);
                        receiptCashflowListForSalesClearRows.AddOrAggregate(cf);
                    }

                    if (item is Receipt.Registration.Abstract.RegistrationReceiptWithPositions)
                    {
                        var positionreceipt = item as Receipt.Registration.Abstract.RegistrationReceiptWithPositions;
                        PositionRowList r = this.mPositionReceipt2PositionRows.Convert(positionreceipt);
                        // A null result adds no positions for that receipt.
                        if (r != null)
                        {
                            positionRowsForSalesClear.AddRange(r);
                        }
                    }
                }

                // Reversal happens only after every receipt has been aggregated, so the totals are
                // built with their original signs and then flipped once.
                receiptTaxListForSalesClearRows.ReverseValues();
                receiptTaxListForSalesClearRows.SetEntryTypeToAll(TaxRowOriginType.SalesClearTaxAdjustment);
                pResult.SetReceiptTotalTaxesManually(receiptTaxListForSalesClearRows);

                // Cashflows follow the same order as taxes: aggregate, reverse, then mark every
                // entry as a drawer reset.
                receiptCashflowListForSalesClearRows.ReverseValues();
                receiptCashflowListForSalesClearRows.SetEntryTypeToAll(CashflowEntryType.DrawerReset);
                pResult.Cashflow = receiptCashflowListForSalesClearRows;

                // Positions collapse to one per tax rate while still carrying original signs; the
                // reversal at the later step applies to these merged rows.
                positionRowsForSalesClear = AggregatePositionsByTaxRate(positionRowsForSalesClear, pReceipt.Header);

                // Set Position Text 
                foreach (var item in positionRowsForSalesClear)
                {
                    if (item != null && item.TaxRow != null)
                    {
                        // The text uses the rate's default ToString, so its formatting follows the
                        // current culture.
                        item.PositionText = "Sales-clear adjustment for rate " + item.TaxRow.Rate.ToString();
                    }
                }

                positionRowsForSalesClear.SetEntryTypeToAll(PositionType.SalesClear);
                // Called after aggregation, so the zero check in AggregatePositionsByTaxRate works
                // on unreversed sums.
                positionRowsForSalesClear.ReverseValues();
                positionRowsForSalesClear.SetTaxEntryTypeToAll(TaxRowOriginType.SalesClearTaxAdjustment);
                pResult.Positions = positionRowsForSalesClear;
            }
            return pResult;
        }

        /// <summary>
        /// aggregates all <see cref="PositionRow.Turnover"/> and their <see cref="TaxRow"/> into one position for each <see cref="TaxRow.Rate"/>
        /// </summary>
        private static PositionRowList AggregatePositionsByTaxRate(PositionRowList pPositions, Receipt.HeaderFooter.Header.ReceiptHeader pHeader)
        {
            var r = new PositionRowList();

            // A null grouping yields an empty list rather than an exception.
            Rate2PositionsMapping rate2List = pPositions.GroupPositionsByTaxrate();

            if (rate2List != null)
            {
                foreach (var item in rate2List)
                {
                    // Each new position takes the sales-clear receipt's date and clerk, not those
                    // of the cleared receipts.
                    var p = new PositionRow(pHeader.DateTime,
                        "", pHeader.ClerkInfo,
                        PositionType.SalesClear);

                    // Sums the group's amounts, e.g. positions of 10.00 and 5.00 at the same rate
                    // become one position of 15.00 with multiplier 1.
                    decimal itemSum = item.Value.GetTotalAmount();

                    var taxRate = item.Key;

                    // A rate whose positions cancel out (10.00 and -10.00) produces no position at
                    // all.
                    if (itemSum != decimal.Zero)
                    {
                        p.SetValue_PriceMultiplier(itemSum, decimal.One, taxRate.Rate, taxRate.TaxID);
                        r.Add(p);
                    }
                }
            }

            // Holds at most one position per rate and is empty when every group summed to zero.
            return r;
        }
        #endregion
    }
}
