/*
 * Converts a registration receipt into a ReceiptRow in fixed stages. A row is created from the
 * header, then positions and, for non-canceled payable receipts, cashflow are attached. A
 * type-specific step sets ReceiptType and table data, tax rows are added, and a partial-receipt
 * marker is applied last. Later stages overwrite earlier ones, so the Invoice type set by the
 * shared positional helper is replaced for proforma, table-balance and waste receipts, and
 * PartialReceipt overrides every earlier type. Kinds outside the handled set throw
 * NotImplementedException.
 */
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.Tables.Receipt;
using System;
using Common_Journal.JournalModels.Tables.ReceiptTaxes;
using Common_Journal.Converter.StandardJournal.IDEA.RowConverter.Cashflow;
using Common_Journal.Converter.StandardJournal.IDEA.RowConverter.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.DirectAccounting;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Table.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Table.Invoice;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Table.Balance;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Table.Transfer;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.NoSale;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.ClerkChange;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.PayinPayout;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Waste;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.PartialReceipt;
using Common_Journal.JournalModels.Tables.Cashflow;

namespace Common_Journal.Converter.StandardJournal.IDEA.RowConverter.RegistrationReceipt
{
    public class RegistrationReceipt2ReceiptRow : ARowConverter<ReceiptRow, ARegistrationReceipt>
    {
        private readonly ReceiptWithPositions2PositionRows mPositionConverter = new ReceiptWithPositions2PositionRows();

        private readonly PayableReceipt2CashflowRowConverter mPayableReceipt2CashflowConverter = new PayableReceipt2CashflowRowConverter();

        private readonly TaxableReceipt2TaxRows mTaxableReceiptToTaxRowConverter = new TaxableReceipt2TaxRows();

        public override ReceiptRow Convert(ARegistrationReceipt pReceipt)
        {
            if (pReceipt == null) { throw new ArgumentNullException("pReceipt"); }
            if (pReceipt.Header == null)
            {
                throw new ArgumentException();
            }

            // The row starts with receipt number, register number, clerk and training flag from
            // the header. Every later step modifies and returns this same object.
            ReceiptRow result = this.CreateNewRow(pReceipt.Header);

            // Positions are attached before the type branch, so SetTurnoverByPositionValues in the
            // proforma and waste paths only runs once Positions has been assigned.
            if (pReceipt is RegistrationReceiptWithPositions)
            {
                result.Positions = this.mPositionConverter.Convert(pReceipt as RegistrationReceiptWithPositions);
            }
            // Canceled payable receipts get no cashflow here. The pay-in/pay-out step below
            // therefore finds nothing to retype for them.
            if (pReceipt is PayableReceipt)
            {
                var payableReceipt = pReceipt as PayableReceipt;
                if (!payableReceipt.Canceled)
                {
                    result.Cashflow = this.mPayableReceipt2CashflowConverter.Convert(payableReceipt);
                }
            }

            // Exactly one of these branches runs. A registration receipt of any other kind throws
            // NotImplementedException at the end of the chain.
            if (pReceipt is DirectRegistrationReceipt)
            {
                result = this.PositionalReceiptToRegistrationReceiptTableRow(pReceipt as DirectRegistrationReceipt, result);
            }
            else if (pReceipt is ATableReceipt)
            {
                var tableReceipt = pReceipt as ATableReceipt;

                // Table invoices keep the Invoice type set by the helper. Proforma invoices are
                // the exception: they are retyped and their turnover is recomputed.
                if (pReceipt is TableInvoice)
                {
                    var tableInvoice = pReceipt as TableInvoice;
                    result = this.PositionalReceiptToRegistrationReceiptTableRow(tableInvoice, result);
                    result.TableNumber = tableInvoice.TableNumber;

                    if (pReceipt is ProformaInvoice)
                    {
                        result.ReceiptType = ReceiptType.ProformaInvoice;
                        result.SetTurnoverByPositionValues();
                    }
                }
                else if (pReceipt is TableBalanceReceipt)
                {
                    // TableBalanceChangedReceipt is tested before the general case. A plain
                    // balance receipt is recorded as a balance query.
                    if (pReceipt is TableBalanceChangedReceipt)
                    {
                        var tableBalanceRechangedReceipt = pReceipt as TableBalanceChangedReceipt;

                        result = this.PositionalReceiptToRegistrationReceiptTableRow(tableBalanceRechangedReceipt, result);
                        result.ReceiptType = ReceiptType.TableBalanceChanged;
                        result.TableNumber = tableBalanceRechangedReceipt.TableNumber;
                    }
                    else
                    {
                        var tableBalanceReceipt = pReceipt as TableBalanceReceipt;

                        result = this.PositionalReceiptToRegistrationReceiptTableRow(tableBalanceReceipt, result);
                        result.ReceiptType = ReceiptType.TableBalanceQuery;
                        result.TableNumber = tableBalanceReceipt.TableNumber;
                    }
                }
                else if (pReceipt is TableMergeReceipt)
                {
                    // Merge, change and split receipts don't pass through the positional helper,
                    // so IsCopy is not copied from the header for them. Each records its source
                    // table and its target table.
                    var tableMergeReceipt = pReceipt as TableMergeReceipt;

                    result.ReceiptType = ReceiptType.TableMerge;
                    result.TableNumber = tableMergeReceipt.TableNumber;
                    result.TargetTable = tableMergeReceipt.TargetTable;
                }
                else if (pReceipt is TableChangeReceipt)
                {
                    var tableChangeReceipt = pReceipt as TableChangeReceipt;

                    result.ReceiptType = ReceiptType.TableChange;
                    result.TableNumber = tableChangeReceipt.TableNumber;
                    result.TargetTable = tableChangeReceipt.TargetTable;
                }
                else if (pReceipt is TableSplitReceipt)
                {
                    var tableSplitReceipt = pReceipt as TableSplitReceipt;

                    result.ReceiptType = ReceiptType.TableSplit;
                    result.TableNumber = tableSplitReceipt.TableNumber;
                    result.TargetTable = tableSplitReceipt.TargetTable;
                }

                // Every table receipt gets a note such as "Part 1 of 2" built from Part and
                // TotalParts. This includes a kind matched by none of the inner tests, which gets
                // no ReceiptType in this branch.
                result.Notes.AddNote(NoteSender.Transformation, "Part " + tableReceipt.Part + " of " + tableReceipt.TotalParts);
            }
            else if (pReceipt is NoSaleReceipt)
            {
                result = NoSaleReceiptToRegistrationReceiptRow(pReceipt as NoSaleReceipt, result);
            }
            else if (pReceipt is ClerkChangeReceipt)
            {
                result = ReceiptToClerkChangeRow(pReceipt as ClerkChangeReceipt, result);
            }
            else if (pReceipt is PayinPayoutReceipt)
            {
                result = ReceiptToPayInPayOutReceiptRow(pReceipt as PayinPayoutReceipt, result);
            }
            else if (pReceipt is WasteReceipt)
            {
                result = ReceiptToWasteReceiptRow(pReceipt as WasteReceipt, result);
            }
            else
            {
                throw new NotImplementedException();
            }

            // Taxes are converted after the type branch and stored as the receipt totals through
            // SetReceiptTotalTaxesManually. The null check skips this step when a helper returned
            // no row.
            if (pReceipt is TaxableReceipt && result != null)
            {
                TaxRowList receiptTaxes = this.mTaxableReceiptToTaxRowConverter.Convert(pReceipt as TaxableReceipt);
                result.SetReceiptTotalTaxesManually(receiptTaxes);
            }

            // This runs last, so a partial receipt ends up as ReceiptType.PartialReceipt whatever
            // type an earlier step gave it. It also gets a "Part x of y" note.
            if (pReceipt is PartialReceipt)
            {
                var partialReceipt = pReceipt as PartialReceipt;

                result.ReceiptType = ReceiptType.PartialReceipt;
                result.Notes.AddNote(NoteSender.Transformation, "Part " + partialReceipt.Part + " of " + partialReceipt.TotalParts);
            }

            return result;
        }

        /// <summary>
        /// Waste receipts reuse the positional helper for IsCopy and IsTraining. They then switch
        /// the type from Invoice to WasteReceipt before calling SetTurnoverByPositionValues.
        /// </summary>
        private ReceiptRow ReceiptToWasteReceiptRow(WasteReceipt pWasteReceipt, ReceiptRow pResult)
        {
            ReceiptRow result = this.PositionalReceiptToRegistrationReceiptTableRow(pWasteReceipt, pResult);
            result.ReceiptType = ReceiptType.WasteReceipt;
            result.SetTurnoverByPositionValues();
            return result;
        }

        /// <summary>
        /// Pay-in/pay-out receipts are recorded as direct drawer access. When cashflow was attached
        /// earlier, SetEntryTypeToAll gives it the DirectDrawerAccess entry type too, so the row
        /// and its cashflow carry the same type.
        /// </summary>
        private ReceiptRow ReceiptToPayInPayOutReceiptRow(PayinPayoutReceipt pAPayoutPayinReceipt, ReceiptRow pRow)
        {
            var result = pRow;
            result.ReceiptType = JournalModels.General.ReceiptType.DirectDrawerAccess;
            if (result.Cashflow != null)
            {
                result.Cashflow.SetEntryTypeToAll(CashflowEntryType.DirectDrawerAccess);
            }
            return result;
        }

        private static ReceiptRow ReceiptToClerkChangeRow(ClerkChangeReceipt pClerkChangeReceipt, ReceiptRow pRow)
        {
            pRow.ReceiptType = JournalModels.General.ReceiptType.ClerkChange;
            return pRow;
        }

        /// <summary>
        /// No-sale receipts share the DirectDrawerAccess type with pay-in/pay-out receipts, but no
        /// cashflow is retyped for them here.
        /// </summary>
        private static ReceiptRow NoSaleReceiptToRegistrationReceiptRow(NoSaleReceipt pReceipt, ReceiptRow pRow)
        {
            pRow.ReceiptType = JournalModels.General.ReceiptType.DirectDrawerAccess;
            return pRow;
        }
        
        /// <summary>
        /// Shared step for receipts with positions: it copies IsCopy and IsTraining from the header
        /// and sets ReceiptType to Invoice, which callers may overwrite afterwards. It returns null
        /// if the header or row is missing, but Convert has already rejected a null header and
        /// passes a freshly created row.
        /// </summary>
        private ReceiptRow PositionalReceiptToRegistrationReceiptTableRow(RegistrationReceiptWithPositions pReceipt, ReceiptRow pRow)
        {
            if (pReceipt.Header == null || pRow == null) { return null; }
            pRow.IsCopy = pReceipt.Header.IsCopy;
            pRow.IsTraining = pReceipt.Header.IsTrainingReceipt;
            pRow.ReceiptType = ReceiptType.Invoice;
            return pRow;
        }

        /// <summary>
        /// Unlike Receipt2ReceiptRow.CreateNewRow, this copies the clerk into a new Clerk, or null
        /// when ClerkInfo is absent. It also fills ReceiptNumber, and fills CashregisterNumber from
        /// the header's ECRNumber.
        /// </summary>
        protected override ReceiptRow CreateNewRow(JournalModels.StandardJournal.Current.Receipt.HeaderFooter.Header.ReceiptHeader pHeader)
        {
            if (pHeader == null) { throw new System.ArgumentNullException("pHeader"); }

            Clerk clerk = null;
            if (pHeader.ClerkInfo != null)
            {
                clerk = new Clerk(pHeader.ClerkInfo.ClerkID, pHeader.ClerkInfo.ClerkName);
            }
            var result = new ReceiptRow(pHeader.EndDateTime, "", clerk)
            {
                ReceiptNumber = pHeader.ReceiptNumber,
                CashregisterNumber = pHeader.ECRNumber,
            };
            result.IsTraining = pHeader.IsTrainingReceipt;
            return result;
        }
    }
}
