/*
 * Converts a Sam4POS journal into a standard journal. Convert walks the source entries, sends
 * transactions to TransactionEntryToReceipt and reports to ReportEntryToReceipt, and appends each
 * non-null result to the target's receipt list. Transactions become direct registration receipts
 * built from the head, per-VAT tax amounts, PLU item positions and payments. Financial reports
 * become financial reports whose measures are mapped one type at a time. Both paths use
 * Sam4POSHead2Head for the header. No state is kept between calls, and every helper builds new
 * objects from its input alone.
 */
using System;
using Common_Journal.Converter.General;
using Common_Journal.Converter.ResultParameter;
using Common_Journal.General;
using Common_Journal.General.Enumerals;
using Common_Journal.JournalModels;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.Sam4POS;
using Common_Journal.JournalModels.Sam4POS.Entries;
using Common_Journal.JournalModels.Sam4POS.Entries.Head;
using Common_Journal.JournalModels.Sam4POS.Entries.Report;
using Common_Journal.JournalModels.Sam4POS.Entries.Transaction;
using Common_Journal.JournalModels.Combined.StandardJournal.Current;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.HeaderFooter.Header;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.DirectAccounting;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment.Elements;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Plu;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.PositionList;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.FinancialReport;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Drawer;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.List;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure.Total;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Positive;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Cashflow;
using Clerk = Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Clerk;

namespace Common_Journal.Converter.Sam4POS
{
    public class Sam4POSConverter : AJournalConverter
    {
        /// <summary>
        /// Passes the standard-journal metadata first and the Sam4POS-journal metadata second to
        /// the base converter.
        /// </summary>
        public Sam4POSConverter() : base(DatamodelFactory.GetMetadataByType(FiscalDataModel.StandardJournal), DatamodelFactory.GetMetadataByType(FiscalDataModel.Sam4POSJournal))
        { 
        }

        /// <summary>
        /// Always returns a result carrying a standard journal with a receipt list. If the source
        /// is not a Sam4POSJournal or has no entries, that list is simply empty rather than null.
        /// </summary>
        public override ConversionResult Convert(ConversionParameter pPara)
        {
            var retVal = new ConversionResult(pPara);
            // The as-cast yields null for any other model type, and the null check below turns
            // that into an empty result.
            var sourceModel = pPara.SourceModel as Sam4POSJournal;
            var targetModel = new Common_Journal.JournalModels.Combined.StandardJournal.Current.StandardJournal {Receipts = new ReceiptList()};

            if (sourceModel != null && sourceModel.Entries != null)
            {
                foreach (var sam4POSJournalEntry in sourceModel.Entries)
                {
                    // Stays null for entry types that are not converted and for entries whose
                    // runtime class does not match their Type tag.
                    AReceipt newReceipt = null;
                    switch (sam4POSJournalEntry.Type)
                    {
                        case Sam4POSEntryType.Transaction:
                            // Both the Type tag and the runtime class must agree. An entry tagged
                            // Transaction that is not a TransactionEntry is skipped silently.
                            if (sam4POSJournalEntry is TransactionEntry)
                            {
                                newReceipt = TransactionEntryToReceipt(sam4POSJournalEntry as TransactionEntry);
                            }
                            break;
                        case Sam4POSEntryType.Report:
                            if (sam4POSJournalEntry is ReportEntry)
                            {
                                newReceipt = ReportEntryToReceipt(sam4POSJournalEntry as ReportEntry);
                            }
                            break;
                        // Programming, Action and Unknown entries produce no receipt and are
                        // dropped.
                        case Sam4POSEntryType.Programming:
                            break;
                        case Sam4POSEntryType.Action:
                            break;
                        case Sam4POSEntryType.Unknown:
                            break;
                        default:
                            // A Type value outside the listed members, such as a cast integer,
                            // throws out of Convert. Receipts gathered so far are lost with it.
                            throw new ArgumentOutOfRangeException();
                    }

                    if (newReceipt != null)
                    {
                        targetModel.Receipts.Add(newReceipt);
                    }

                }
            }

            retVal.ConvertedData = targetModel;
            return retVal;
        }

        /// <summary>
        /// Returns null for a null entry or missing Information, and for every report type except
        /// Financial. The header is attached only after a report was actually built.
        /// </summary>
        private AReport ReportEntryToReceipt(ReportEntry reportEntry)
        {
            if (reportEntry == null || reportEntry.Information == null)
            {
                return null;
            }

            AReport retVal=null;
            switch (reportEntry.Information.ReportType)
            {
                case ReportType.Financial:
                    retVal = ReportEntry2FinancialReport(reportEntry);
                    break;
                // Unknown, like any report type not listed, leaves retVal null, so the caller adds
                // no receipt.
                case ReportType.Unknown:
                    break;
            }

            if (retVal != null)
            {
                retVal.Header = Sam4POSHead2Head(reportEntry.Head);
            }

            return retVal;
        }

        /// <summary>
        /// Only the measures are filled here; ReportEntryToReceipt attaches the header afterwards.
        /// </summary>
        private FinancialReport ReportEntry2FinancialReport(ReportEntry reportEntry)
        {
            return new FinancialReport {Measures = Sam4POSMeasure2ReportMeasures(reportEntry.Measures)};
        }

        /// <summary>
        /// Builds one standard measure per recognised source measure and seeds it with the source
        /// value. A null input gives an empty list. For example, a Tax2Sales measure of 19.00
        /// becomes a TaxAmountMeasure with 19.00 added. Tax1Sales through Tax5Sales and TaxTotal
        /// all map to the same TaxAmountMeasure class, and this method records nothing about which
        /// slot they came from.
        /// </summary>
        private static MeasureList Sam4POSMeasure2ReportMeasures(Common_Journal.JournalModels.Sam4POS.Entries.Report.Measure.ReportMeasures pMeasures)
        {
            var retVal = new MeasureList();
            if (pMeasures != null)
            {
                foreach (var sam4POSMeasure in pMeasures)
                {
                    AMeasure newMeasure = null;
                    switch (sam4POSMeasure.Type)
                    {
                        case Common_Journal.JournalModels.Sam4POS.Entries.Report.Measure.MeasureType.PositivePluTotal:
                            newMeasure = new PositivePluMeasure();
                            break;
                        case Common_Journal.JournalModels.Sam4POS.Entries.Report.Measure.MeasureType.Tax1Sales:
                            newMeasure = new TaxAmountMeasure();
                            break;
                        case Common_Journal.JournalModels.Sam4POS.Entries.Report.Measure.MeasureType.Tax2Sales:
                            newMeasure = new TaxAmountMeasure();
                            break;
                        case Common_Journal.JournalModels.Sam4POS.Entries.Report.Measure.MeasureType.Tax3Sales:
                            newMeasure = new TaxAmountMeasure();
                            break;
                        case Common_Journal.JournalModels.Sam4POS.Entries.Report.Measure.MeasureType.Tax4Sales:
                            newMeasure = new TaxAmountMeasure();
                            break;
                        case Common_Journal.JournalModels.Sam4POS.Entries.Report.Measure.MeasureType.Tax5Sales:
                            newMeasure = new TaxAmountMeasure();
                            break;
                        case Common_Journal.JournalModels.Sam4POS.Entries.Report.Measure.MeasureType.TaxTotal:
                            newMeasure = new TaxAmountMeasure();
                            break;
                        case Common_Journal.JournalModels.Sam4POS.Entries.Report.Measure.MeasureType.NetSales:
                            newMeasure = new NetSalesTotalMeasure();
                            break;
                        case Common_Journal.JournalModels.Sam4POS.Entries.Report.Measure.MeasureType.GrossSales:
                            newMeasure = new GrossSalesMeasure();
                            break;
                        case Common_Journal.JournalModels.Sam4POS.Entries.Report.Measure.MeasureType.CashInDrawer:
                            newMeasure = new CashInDrawerMeasure();
                            break;
                        case Common_Journal.JournalModels.Sam4POS.Entries.Report.Measure.MeasureType.DrawerTotal:
                            newMeasure = new TotalDrawerValueMeasure();
                            break;
                        // AverageSales, and any type not named in the switch, leaves newMeasure
                        // null, so the measure is dropped.
                        case Common_Journal.JournalModels.Sam4POS.Entries.Report.Measure.MeasureType.AverageSales:
                            break;
                    }
                    if (newMeasure != null)
                    {
                        // The value is added to the freshly created measure through AddToValue
                        // rather than assigned to a property.
                        newMeasure.AddToValue(sam4POSMeasure.Value);
                        retVal.Add(newMeasure);
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// The header is always built. Taxes, positions and payment are filled only when
        /// TransactionData exists; otherwise they keep whatever DirectRegistrationReceipt sets by
        /// default.
        /// </summary>
        private AReceipt TransactionEntryToReceipt(TransactionEntry sam4POSJournalEntry)
        {
            var retVal = new DirectRegistrationReceipt {Header = Sam4POSHead2Head(sam4POSJournalEntry.Head)};

            if (sam4POSJournalEntry.TransactionData != null)
            {
                // Each helper enumerates its collection directly with foreach, so AmountsPerVatID,
                // Items and PaymentTypes must all be non-null here or a NullReferenceException
                // ends the conversion.
                retVal.Taxes = S4POSTaxes2Taxes(sam4POSJournalEntry.TransactionData.AmountsPerVatID);
                retVal.Positions = S4POSItems2Positions(sam4POSJournalEntry.TransactionData.Items);
                retVal.ReceiptPayment = S4POSPayment2Payment(sam4POSJournalEntry.TransactionData.PaymentTypes);
            }

            return retVal;
        }

        /// <summary>
        /// Produces one PaymentElement per source payment type, in source order. The amount and
        /// name are copied unchanged.
        /// </summary>
        private static ReceiptPayment S4POSPayment2Payment(System.Collections.Generic.IEnumerable<Common_Journal.JournalModels.Sam4POS.Entries.Transaction.Payment.PaymentType> paymentTypes)
        {
            var retVal = new ReceiptPayment {Elements = new PaymentElementList()};
            foreach (var sam4POSPayment in paymentTypes)
            {
                var newPaymentListElement = new PaymentElement
                {
                    Amount = sam4POSPayment.Amount,
                    CashflowType = PaymentTypeEnum2CashflowType(sam4POSPayment.Type),
                    PaymentTypeName = sam4POSPayment.Name
                };
                retVal.Elements.Add(newPaymentListElement);
            }
            return retVal;
        }

        /// <summary>
        /// Only cash maps to a specific cash-flow type. Every other payment kind becomes Unknown,
        /// and its name survives only in PaymentTypeName.
        /// </summary>
        private static CashFlowType PaymentTypeEnum2CashflowType(Common_Journal.JournalModels.Sam4POS.Entries.Transaction.Payment.PaymentTypeEnum type)
        {
            switch (type)
            {
                case Common_Journal.JournalModels.Sam4POS.Entries.Transaction.Payment.PaymentTypeEnum.cash:
                    return CashFlowType.Cash;
                default:
                    return CashFlowType.Unknown;
            }
        }

        /// <summary>
        /// Keeps source item order. An item that Item2Position cannot handle throws and aborts the
        /// whole conversion.
        /// </summary>
        private static RegistrationReceiptPositionList S4POSItems2Positions(Common_Journal.JournalModels.Sam4POS.Entries.Transaction.Items.Items items)
        {
            var retVal = new RegistrationReceiptPositionList();
            foreach (var sam4POSItem in items)
            {
                var newPosition = Item2Position(sam4POSItem);
                retVal.Add(newPosition);
            }
            return retVal;
        }

        /// <summary>
        /// Only PLU items are supported; any other ItemType throws ArgumentOutOfRangeException.
        /// </summary>
        private static ARegistrationReceiptPosition Item2Position(Common_Journal.JournalModels.Sam4POS.Entries.Transaction.Items.Item item)
        {
            ARegistrationReceiptAmountPosition retVal;
            switch (item.ItemType)
            {
                case Common_Journal.JournalModels.Sam4POS.Entries.Transaction.Items.ItemType.PLU:
                    retVal = Item2PluPosition(item);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            return retVal;
        }

        /// <summary>
        /// The position text is the literal prefix "Group: " followed by the group name. The PLU
        /// item carries the group ID and name plus the item number as its ID.
        /// </summary>
        private static PluPosition Item2PluPosition(Common_Journal.JournalModels.Sam4POS.Entries.Transaction.Items.Item item)
        {
            var retVal = new PluPosition
            {
                Taxrates = S4POSTaxes2Taxes(item.BaseAmountsPerVatID),
                PositionText = "Group: " + item.GroupName,
                Item = new JournalModels.Combined.StandardJournal.Current.General.AccountableItems.Plu.Plu {BelongsToGroupID = item.GroupID, BelongsToGroupName = item.GroupName, ID = item.Number},
                Multiplier = item.Quantity,
                UnitPrice = item.PricePerUnit
                
            };
            // Amount is derived after the initializer because it reads the two properties set
            // there. For example, a quantity of 3 at a unit price of 2.50 gives 7.50.
            retVal.Amount = retVal.UnitPrice*retVal.Multiplier;
            return retVal;
        }

        /// <summary>
        /// Produces one tax-rate entry per VAT ID amount, in source order. The same helper serves
        /// both receipt-level and item-level amounts.
        /// </summary>
        private static TaxrateList S4POSTaxes2Taxes(Common_Journal.JournalModels.Sam4POS.Entries.Transaction.Data.AmountsPerVatID amountsPerVatID)
        {
            var retVal = new TaxrateList();
            foreach (var amountPerVat in amountsPerVatID)
            {
                var newTax = AmountPerVat2Taxrate(amountPerVat);
                retVal.Add(newTax);
            }
            return retVal;
        }

        /// <summary>
        /// TaxID is the VAT ID cast to int, and gross, net and tax amounts are copied as they are.
        /// The calculation mode is fixed to ExclusiveTax for every entry.
        /// </summary>
        private static RegistrationReceiptTaxRate AmountPerVat2Taxrate(Common_Journal.JournalModels.Sam4POS.Entries.Transaction.Data.AmountPerVatID amount)
        {
            var retVal = new RegistrationReceiptTaxRate
            {
                TaxID = (int)amount.VatID,
                GrossAmount = amount.InclusiveVat,
                NetAmount = amount.ExclusiveVat,
                TaxAmount = amount.Vat,
                TaxCalculationMode = TaxCalculationMode.ExclusiveTax
            };
            // Must run after the initializer, because GetPresumedTaxRate is called on the object
            // whose amounts were just set.
            retVal.Rate = retVal.GetPresumedTaxRate();
            return retVal;
        }

        /// <summary>
        /// Copies the date-time and receipt number and converts the clerk. The head must be
        /// non-null, since its members are read without a check.
        /// </summary>
        private ReceiptHeader Sam4POSHead2Head(Common_Journal.JournalModels.Sam4POS.Entries.Head.Head head)
        {
            var retVal = new ReceiptHeader
            {
                DateTime = head.DateTime,
                ClerkInfo = S4POSClerk2Clerk(head.Clerk),
                ReceiptNumber = head.ReceiptNumber
            };
            return retVal;
        }

        private static Clerk S4POSClerk2Clerk(Common_Journal.JournalModels.Sam4POS.Entries.Head.Clerk clerk)
        {
            // The clerk ID is text parsed with long.Parse, so "42" becomes 42. A null ID throws
            // ArgumentNullException, and an empty or non-numeric one throws FormatException, which
            // ends the whole conversion.
            return new Clerk {ClerkID = long.Parse(clerk.ID), ClerkName = clerk.Name};
        }
    }
}
