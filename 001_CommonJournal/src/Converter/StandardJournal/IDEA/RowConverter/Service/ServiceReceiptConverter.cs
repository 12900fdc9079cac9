/*
 * Converts a service receipt into a ReceiptRow that carries the header's end time, clerk info and
 * receipt number, with the type preset to Service. Only SalesClearReceipt gets further work. The
 * three held sub-converters run over every receipt the sales clear covers and accumulate tax,
 * cashflow and position rows. Those rows are then negated and tagged as sales-clear entries, so
 * the resulting row cancels the totals of the cleared receipts. Positions are also collapsed to
 * one row per tax rate before they are negated.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Common_Journal.Converter.StandardJournal.IDEA.RowConverter.General;
using Common_Journal.Converter.StandardJournal.IDEA.RowConverter.RegistrationReceipt;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Service;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Service.SalesClear;
using Common_Journal.Converter.StandardJournal.IDEA.RowConverter.Cashflow;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.Tables.Position;
using Common_Journal.JournalModels.Tables.Cashflow;
using Common_Journal.JournalModels.Tables.Receipt;
using Common_Journal.JournalModels.Tables.ReceiptTaxes;

namespace Common_Journal.Converter.StandardJournal.IDEA.RowConverter.Service
{
    public class ServiceReceiptConverter : ARowConverter<ReceiptRow, ServiceReceipt>
    {
        #region constructors
        #endregion

        #region members

        #region for sales clear
        /// <summary>
        /// One sub-converter per concern (taxes, cashflow, positions). They are created once per
        /// instance and reused on every Convert call.
        /// </summary>
        private readonly TaxableReceipt2TaxRows mTaxableReceipt2TaxRows = new TaxableReceipt2TaxRows();
        private readonly PayableReceipt2CashflowRowConverter mPayableReceipt2CashflowRows = new PayableReceipt2CashflowRowConverter();
        private readonly ReceiptWithPositions2PositionRows mPositionReceipt2PositionRows = new ReceiptWithPositions2PositionRows();
        #endregion

        #endregion



        #region private methods

        #region creation

        protected override ReceiptRow CreateNewRow(JournalModels.StandardJournal.Current.Receipt.HeaderFooter.Header.ReceiptHeader pHeader)
        {
            // A null header throws before any row is built. The receipt number is copied, unlike
            // in the report converter.
            if (pHeader == null) throw new ArgumentNullException("pHeader");

            ReceiptRow resultRow = new ReceiptRow(
                pHeader.EndDateTime,
                "",
                pHeader.ClerkInfo)
            {
                ReceiptNumber = pHeader.ReceiptNumber
            };
            return resultRow;
        }
        #endregion

        #region conversion
        public override ReceiptRow Convert(ServiceReceipt pReceipt)
        {
            // pReceipt must be non-null because its Header is read directly.
            ReceiptRow result = CreateNewRow(pReceipt.Header);

            result.ReceiptType = ReceiptType.Service; // presetting, can change in the the special conversion

            #region sales clear reports
            // Other service receipt subtypes skip this branch and keep only the header data and
            // the Service type.
            if (pReceipt is SalesClearReceipt)
            {
                result = ProgrammingReceipt2SalesClearReceipt(pReceipt as SalesClearReceipt, result);
                result.ReceiptType = ReceiptType.SalesClear; // more detailed type
            }
            #endregion

            #region dfk individual code
            #endregion

            #region dfk module status
            #endregion

            #region dfk test
            #endregion

            #region dfk testing device
            #endregion

            #region dfk testing mode
            #endregion

            #region receipt print report activation
            #endregion

            #region training mode
            #endregion

            #region key test
            #endregion

            #region program selection key
            #endregion

            #region dfk request voucher receipt
            #endregion


            return result;

        }
        #endregion

        #region internal methods to convert into row

        #region sales clear
        /// <summary>
        /// 
        /// The one thing to remember is: the sales clear shows the sums of the tax/cashflow/positions, that has to be cancelled
        /// So all values have to be -1 multipiled. The rest of the calculations is normal aggregation . 
        /// For adding additional positions/tax rows to match the closing receipt, no aggregation is needed, because this rows 
        /// replace missing "cancellation" rows in this receipt. 
        /// 
        /// </summary>
        /// <param name="pReceipt"></param>
        /// <param name="pResult"></param>
        /// <returns></returns>
        private ReceiptRow ProgrammingReceipt2SalesClearReceipt(SalesClearReceipt pReceipt, ReceiptRow pResult)
        {
            // e.g. totals for which this sales clear cancels
            var cumulatedTaxRows = new TaxRowList();
            var cumulatedCashflowRows = new CashflowRowList();
            var cumulatedPositionRows = new PositionRowList();
            // If ClearedReceipts is null the row is still returned with type SalesClear, but
            // taxes, cashflow, positions and cancellation are left unset.
            pResult.ReceiptType = ReceiptType.SalesClear;

            if (pReceipt.ClearedReceipts != null)
            {
                #region sets cancellation amount
                // The cancellation sum is negated. For example, if the cleared receipts sum to
                // 12.50, the row stores -12.50.
                decimal totalCancellation = pReceipt.ClearedReceipts.GetTotalCancellationSum();
                pResult.SetCancellationAmountMnaually(totalCancellation * -1);
                #endregion

                #region go through all receipt in current the list of previous receipts

                // The three type tests are separate ifs, not else-ifs, so one cleared receipt can
                // add tax rows, cashflow rows and positions at the same time.
                foreach (var aReceipt in pReceipt.ClearedReceipts)
                {
                    // handle taxable receipts
                    if (aReceipt is TaxableReceipt)
                    {
                        var newTaxRows = mTaxableReceipt2TaxRows.Convert(aReceipt as TaxableReceipt);
                        // Tax rows from all cleared receipts are merged into one list before the
                        // sign change.
                        cumulatedTaxRows.AggregateToExistingOrAdd(newTaxRows);
                    }

                    // handle payable receipts
                    if (aReceipt is PayableReceipt)
                    {
                        var newCashflowRows = mPayableReceipt2CashflowRows.Convert(aReceipt as PayableReceipt);
                        // Cashflow rows are merged the same way, through AddOrAggregate.
                        cumulatedCashflowRows.AddOrAggregate(newCashflowRows);
                    }

                    // handle positions
                    if (aReceipt is RegistrationReceiptWithPositions)
                    {
                        // convert positions with position converter
                        var regWithPosition = aReceipt as RegistrationReceiptWithPositions;
                        var newPositionRows = mPositionReceipt2PositionRows.Convert(regWithPosition);

                        // A null position result is skipped. Positions are appended unaggregated
                        // here and collapsed per rate later.
                        if (newPositionRows != null)
                            cumulatedPositionRows.AddRange(newPositionRows);
                    }



                }
                #endregion

                #region reverse all cumulated rows, as cancellation has negative flags


                // Negation runs once, after all receipts are accumulated, so each merged value
                // changes sign exactly once.
                cumulatedTaxRows.ReverseValues();
                cumulatedTaxRows.SetEntryTypeToAll(TaxRowOriginType.SalesClearTaxAdjustment);

                pResult.SetReceiptTotalTaxesManually(cumulatedTaxRows);
                #endregion

                #region Drawer reset / clearical cashflow cancellation 
                // Cashflow is negated and tagged DrawerReset, then replaces the row's Cashflow
                // outright.
                cumulatedCashflowRows.ReverseValues();
                cumulatedCashflowRows.SetEntryTypeToAll(
                                JournalModels.Tables.Cashflow.CashflowEntryType.DrawerReset);

                pResult.Cashflow = cumulatedCashflowRows;
                #endregion

                #region aggregate and reverse positions

                // Collapses the positions to one row per tax rate before the text, type and sign
                // are applied. For example, cleared positions summing to 30.00 at one rate and
                // 10.00 at another become two rows, which are reversed below to -30.00 and -10.00.
                cumulatedPositionRows = AggregatePositionsByTaxRate(cumulatedPositionRows, pReceipt.Header);

                foreach ( var pos in cumulatedPositionRows)
                {
                    if (pos != null && pos.TaxRow != null)
                    {
                        // The label uses the rate of the position's tax row. Positions without a
                        // TaxRow keep their default text.
                        pos.PositionText = "Sales-clear adjustment for rate " + pos.TaxRow.Rate;
                    }
                }

                // The type is set first, then values are reversed, then the tax entry type is set
                // on every position.
                cumulatedPositionRows.SetEntryTypeToAll(JournalModels.Tables.Position.PositionType.SalesClear);
                cumulatedPositionRows.ReverseValues();
                cumulatedPositionRows.SetTaxEntryTypeToAll(TaxRowOriginType.SalesClearTaxAdjustment);

                pResult.Positions = cumulatedPositionRows;

                #endregion

            }

            return pResult;
        }

        private static PositionRowList AggregatePositionsByTaxRate(PositionRowList pPositions, JournalModels.StandardJournal.Current.Receipt.HeaderFooter.Header.ReceiptHeader pHeader)
        {
            // Groups the positions by tax rate and makes one SalesClear row per group, with the
            // group total as the amount and a multiplier of 1. Groups that total zero are dropped.
            PositionRowList resultList = new PositionRowList();

            var ratesToPositions = pPositions.GroupPositionsByTaxrate();

            // A null grouping returns an empty list.
            if (ratesToPositions != null)
            {
                foreach (KeyValuePair<Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Tax.RegistrationReceiptTaxRate, PositionRowList> entry in ratesToPositions)
                {
                    // The new row carries the sales clear receipt's header time and clerk, not
                    // those of the cleared receipts.
                    var newPosition = new PositionRow(pHeader.EndDateTime, "", pHeader.ClerkInfo, PositionType.SalesClear);

                    // If the amounts in one group cancel out, for example +5.00 and -5.00 at the
                    // same rate, the total is 0 and no row is added for that rate.
                    decimal singleRowTotalAmount = entry.Value.GetTotalAmount();
                    var currentTaxRate = entry.Key;

                    // avoid zero positions
                    if (singleRowTotalAmount != 0)
                    {
                        // aggregate positions
                        newPosition.SetValue_PriceMultiplier(
                            singleRowTotalAmount,
                            1,
                            currentTaxRate.Rate,
                            currentTaxRate.TaxID
                            );                    
                        resultList.Add(newPosition);
                    }
                }

            }
            return resultList;
        }

        #endregion

        #endregion
        #endregion



    }
}
