/*
 * Converts registration receipts into receipt rows by branching on the receipt's runtime type.
 * Convert first builds a header-based row, then attaches position rows, and for payable receipts
 * that are not canceled it attaches cashflow rows, using the sibling converters held in fields.
 * The type-specific branch then sets the receipt type, table numbers and flags. After that,
 * taxable receipts get their tax rows and partial receipts are relabeled. Because each later step
 * can overwrite the receipt type set by an earlier one, the order of steps decides the final type.
 * TaxableReceipt2TaxRows turns each tax entry of a receipt into one tax row.
 */
using System;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Receipt;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Converter.IDEA.RowConverter.Cashflow;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Converter.IDEA.RowConverter.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.HeaderFooter.Header;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Programming;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.ClerkChange;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.DirectAccounting;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.NoSale;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.PartialReceipt;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.PayinPayout;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.Balance;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.Invoice;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.Transfer;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Waste;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Converter.IDEA.RowConverter.Cashflow;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.ReceiptTaxes;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Cashflow;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Converter.IDEA.RowConverter.RegistrationReceipt
{
    public class RegistrationReceipt2ReceiptRow : ARowConverter<ReceiptRow, ARegistrationReceipt>
    {
        /// <summary>
        /// The three helper converters are created once per instance and reused for every receipt
        /// passed to Convert.
        /// </summary>
        private readonly ReceiptWithPositions2PositionRows mPositionConverter = new ReceiptWithPositions2PositionRows();
        private readonly PayableReceipt2CashflowRowConverter mPayableReceipt2CashflowConverter = new PayableReceipt2CashflowRowConverter();
        private readonly TaxableReceipt2TaxRows mTaxableReceiptToTaxRowConverter = new TaxableReceipt2TaxRows();

        public override ReceiptRow Convert(ARegistrationReceipt pReceipt)
        {
            if (pReceipt == null)
            {
                throw new ArgumentNullException(nameof(pReceipt));
            }

            if (pReceipt.Header == null)
            {
                throw new ArgumentException();
            }

            ReceiptRow _Return = CreateNewRow(pReceipt.Header);

            // Positions and cashflow are attached before the type branch, so the branch helpers
            // can read or adjust them; ReceiptToPayInPayOutReceiptRow relies on Cashflow already
            // being set.
            if (pReceipt is RegistrationReceiptWithPositions)
            {
                _Return.Positions = mPositionConverter.Convert(pReceipt as RegistrationReceiptWithPositions);
            }

            if (pReceipt is PayableReceipt)
            {
                PayableReceipt payableReceipt = pReceipt as PayableReceipt;
                // A canceled payable receipt gets no cashflow rows, and Cashflow keeps whatever
                // value the new ReceiptRow starts with.
                if (!payableReceipt.Canceled)
                {
                    _Return.Cashflow = mPayableReceipt2CashflowConverter.Convert(payableReceipt);
                }
            }

            // The branches are tested in order and only the first match applies. A type that
            // matches none of them throws NotSupportedException, after the positions and cashflow
            // have already been converted.
            if (pReceipt is DirectRegistrationReceipt)
            {
                _Return = PositionalReceiptToRegistrationReceiptTableRow(pReceipt as DirectRegistrationReceipt, _Return);
            }
            else if (pReceipt is ATableReceipt)
            {
                ATableReceipt tableReceipt = pReceipt as ATableReceipt;
                // A TableInvoice is labeled Invoice by the helper. A ProformaInvoice reaching this
                // point is relabeled afterwards and its turnover is recomputed from the position
                // values.
                if (pReceipt is TableInvoice)
                {
                    TableInvoice tableInvoice = pReceipt as TableInvoice;
                    _Return = PositionalReceiptToRegistrationReceiptTableRow(tableInvoice, _Return);
                    _Return.TableNumber = tableInvoice.TableNumber;

                    if (pReceipt is ProformaInvoice)
                    {
                        _Return.ReceiptType = ReceiptType.ProformaInvoice;
                        _Return.SetTurnoverByPositionValues();
                    }
                }
                else if (pReceipt is TableBalanceReceipt)
                {
                    // The changed-balance subtype is tested first, because a
                    // TableBalanceChangedReceipt also passes the enclosing TableBalanceReceipt
                    // test and would otherwise be labeled a balance query.
                    if (pReceipt is TableBalanceChangedReceipt)
                    {
                        TableBalanceChangedReceipt tableBalanceChanged = pReceipt as TableBalanceChangedReceipt;
                        _Return = PositionalReceiptToRegistrationReceiptTableRow(tableBalanceChanged, _Return);
                        _Return.ReceiptType = ReceiptType.TableBalanceChanged;
                        _Return.TableNumber = tableBalanceChanged.TableNumber;
                    }
                    else
                    {
                        TableBalanceReceipt tableBalance = pReceipt as TableBalanceReceipt;
                        _Return = PositionalReceiptToRegistrationReceiptTableRow(tableBalance, _Return);
                        _Return.ReceiptType = ReceiptType.TableBalanceQuery;
                        _Return.TableNumber = tableBalance.TableNumber;
                    }
                }
                else if (pReceipt is TableMergeReceipt)
                {
                    TableMergeReceipt tableMerge = pReceipt as TableMergeReceipt;
                    _Return.ReceiptType = ReceiptType.TableMerge;
                    _Return.TableNumber = tableMerge.TableNumber;
                    _Return.TargetTable = tableMerge.TargetTable;
                }
                else if (pReceipt is TableChangeReceipt)
                {
                    TableChangeReceipt tableMerge = pReceipt as TableChangeReceipt;
                    _Return.ReceiptType = ReceiptType.TableChange;
                    _Return.TableNumber = tableMerge.TableNumber;
                    _Return.TargetTable = tableMerge.TargetTable;
                }
                else if (pReceipt is TableSplitReceipt)
                {
                    TableSplitReceipt tableMerge = pReceipt as TableSplitReceipt;
                    _Return.ReceiptType = ReceiptType.TableSplit;
                    _Return.TableNumber = tableMerge.TableNumber;
                    _Return.TargetTable = tableMerge.TargetTable;
                }
                // Every table receipt gets this note, including one that matched no subtype and so
                // keeps its initial receipt type. Part 2 with TotalParts 3 gives "Part 2 of 3".
                _Return.Notes.AddNote(NoteSender.Transformation, "Part " + tableReceipt.Part + " of " + tableReceipt.TotalParts);
            }
            else if (pReceipt is NoSaleReceipt)
            {
                _Return = NoSaleReceiptToRegistrationReceiptRow(pReceipt as NoSaleReceipt, _Return);
            }
            else if (pReceipt is ClerkChangeReceipt)
            {
                _Return = ReceiptToClerkChangeRow(pReceipt as ClerkChangeReceipt, _Return);
            }
            else if (pReceipt is PayinPayoutReceipt)
            {
                _Return = ReceiptToPayInPayOutReceiptRow(pReceipt as PayinPayoutReceipt, _Return);
            }
            else if (pReceipt is WasteReceipt)
            {
                _Return = ReceiptToWasteReceiptRow(pReceipt as WasteReceipt, _Return);
            }
            else
            {
                throw new NotSupportedException();
            }

            // Taxes are attached after the type branch, so they are added to whatever row the
            // branch returned, and they are skipped if that row is null.
            if (pReceipt is TaxableReceipt)
            {
                if (_Return != null)
                {
                    TaxRowList taxRowList = mTaxableReceiptToTaxRowConverter.Convert(pReceipt as TaxableReceipt);
                    _Return.SetReceiptTotalTaxesManually(taxRowList);
                }
            }

            // Runs last, so the PartialReceipt type replaces any type set above, and it adds a
            // part note in the same format as the table receipts.
            if (pReceipt is PartialReceipt)
            {
                PartialReceipt partialReceipt = pReceipt as PartialReceipt;
                _Return.ReceiptType = ReceiptType.PartialReceipt;
                _Return.Notes.AddNote(NoteSender.Transformation, "Part " + partialReceipt.Part + " of " + partialReceipt.TotalParts);
            }

            return _Return;
        }

        /// <summary>
        /// The waste row starts as an invoice, is relabeled WasteReceipt, and has its turnover
        /// taken from the position values.
        /// </summary>
        private ReceiptRow ReceiptToWasteReceiptRow(WasteReceipt pWasteReceipt, ReceiptRow pResult)
        {
            ReceiptRow _Return = PositionalReceiptToRegistrationReceiptTableRow(pWasteReceipt, pResult);
            _Return.ReceiptType = ReceiptType.WasteReceipt;
            _Return.SetTurnoverByPositionValues();
            return _Return;
        }

        /// <summary>
        /// Overwrites the Payment and ReturnedMoney entry types that the payable converter
        /// produced, so every cashflow row of this receipt reads DirectDrawerAccess.
        /// </summary>
        private ReceiptRow ReceiptToPayInPayOutReceiptRow(PayinPayoutReceipt pAPayoutPayinReceipt, ReceiptRow pRow)
        {
            ReceiptRow _Return = pRow;
            _Return.ReceiptType = ReceiptType.DirectDrawerAccess;

            if (_Return.Cashflow != null)
            {
                _Return.Cashflow.SetEntryTypeToAll(CashflowEntryType.DirectDrawerAccess);
            }

            return _Return;
        }

        private static ReceiptRow ReceiptToClerkChangeRow(ClerkChangeReceipt pClerkChangeReceipt, ReceiptRow pRow)
        {
            pRow.ReceiptType = ReceiptType.ClerkChange;
            return pRow;
        }

        /// <summary>
        /// A no-sale receipt gets the same DirectDrawerAccess type as a pay-in/pay-out receipt, but
        /// its cashflow entries are left as they are.
        /// </summary>
        private static ReceiptRow NoSaleReceiptToRegistrationReceiptRow(NoSaleReceipt pReceipt, ReceiptRow pRow)
        {
            pRow.ReceiptType = ReceiptType.DirectDrawerAccess;
            return pRow;
        }

        /// <summary>
        /// Sets the shared positional defaults: copy and training flags from the header, plus type
        /// Invoice, which callers may override afterwards. It returns null when the header or row
        /// is missing.
        /// </summary>
        private ReceiptRow PositionalReceiptToRegistrationReceiptTableRow(RegistrationReceiptWithPositions pReceipt, ReceiptRow pRow)
        {
            if (pReceipt.Header == null || pRow == null)
            {
                return null;
            }

            pRow.IsCopy = pReceipt.Header.IsCopy;
            pRow.IsTraining = pReceipt.Header.IsTrainingReceipt;
            pRow.ReceiptType = ReceiptType.Invoice;

            return pRow;
        }

        /// <summary>
        /// A header without ClerkInfo produces a row with a null clerk. The cash register number is
        /// taken from ECRNumber.
        /// </summary>
        protected override ReceiptRow CreateNewRow(ReceiptHeader pHeader)
        {
            if (pHeader == null)
            {
                throw new ArgumentNullException(nameof(pHeader));
            }

            Clerk clerk = null;
            if (pHeader.ClerkInfo != null)
            {
                clerk = new Clerk(pHeader.ClerkInfo.ClerkID, pHeader.ClerkInfo.ClerkName);
            }

            return new ReceiptRow(pHeader.DateTime, "", clerk)
            {
                ReceiptNumber = pHeader.ReceiptNumber,
                CashregisterNumber = pHeader.ECRNumber,
                IsTraining = pHeader.IsTrainingReceipt
            };
        }
    }

    public class TaxableReceipt2TaxRows : ARowConverter<TaxRowList, TaxableReceipt>
    {
        protected override TaxRowList CreateNewRow(ReceiptHeader pHeader)
        {
            throw new NotSupportedException();
        }

        private TaxRow CreateRow(ReceiptHeader pHeader)
        {
            return new TaxRow(pHeader.DateTime, "", pHeader.ClerkInfo);
        }

        public override TaxRowList Convert(TaxableReceipt pTaxableReceipt)
        {
            if (pTaxableReceipt == null)
            {
                throw new ArgumentNullException(nameof(pTaxableReceipt));
            }

            var _Return = new TaxRowList();

            // Null taxes yield an empty list rather than null, so callers can always pass the
            // result on.
            if (pTaxableReceipt.Taxes == null)
            {
                return _Return;
            }

            // The header is not checked here, but it must be non-null whenever Taxes has entries,
            // because CreateRow reads its fields.
            var _Header = pTaxableReceipt.Header;

            foreach (var _Current in pTaxableReceipt.Taxes)
            {
                TaxRow _CurrRow = CreateRow(_Header);
                _CurrRow.Rate = _Current.Rate;
                _CurrRow.TaxID = _Current.TaxID;
                _CurrRow.GrossAmount = _Current.GrossAmount;
                _CurrRow.NetAmount = _Current.NetAmount;
                _CurrRow.TaxAmount = _Current.TaxAmount;
                // Each row is marked as a receipt tax, and its amounts and rate are copied
                // unchanged from the receipt's tax entry.
                _CurrRow.Type = TaxRowOriginType.ReceiptTax;
                _Return.Add(_CurrRow);
            }

            return _Return;
        }
    }
}
