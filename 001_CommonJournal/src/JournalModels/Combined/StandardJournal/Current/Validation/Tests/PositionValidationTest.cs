/*
 * Checks the positions of every registration receipt that has them. Each position needs text, and
 * its tax rates must be neither 0% nor lacking a TaxID. Item amounts must equal multiplier times
 * unit price, and cancel positions must reference what they cancel. A receipt without positions is
 * an error, or only a warning for training receipts, unless ReceiptMustHavePositions exempts its
 * type or copy status. DoValidation walks the receipts by index so each finding's origin info
 * carries the index, date and number, and the static helpers answer the per-receipt and per-rate
 * questions.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.StandardJournal;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.DirectAccounting;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Cancel;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.Balance;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.Invoice;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.Transfer;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Validation.Tests;
using Common_Journal.JournalModels.General.Validation.Details;
using AStandardJournalValidationTest = Common_Journal.JournalModels.Combined.StandardJournal.Current.Validation.Tests.AStandardJournalValidationTest;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Validation.Tests
{
    public class PositionValidationTest : AStandardJournalValidationTest
    {
        /// <summary>
        /// Holds the journal passed to the base constructor; DoValidation reads receipts through
        /// this property, so setting it to null makes the test return without checking.
        /// </summary>
        public StandardJournal Journal { get; set; }

        public PositionValidationTest(StandardJournal pStandardJournal) : base(pStandardJournal, "Position-validation","")
        {
            Journal = pStandardJournal;
        }

        public override void DoValidation()
        {
            // A null journal or receipt list returns before progress is initialised.
            if (Journal == null || Journal.Receipts == null) { return; }

            InitMainProcess("validating positions",Journal.Receipts.Count);

            // One empty details object is shared by every finding that has no expected or current
            // value.
            ValidationDetails emptyDetails = new ValidationDetails();
            DataOriginInfo nfo = new DataOriginInfo();

            for (int i = 0; i < Journal.Receipts.Count; i++)
            {
                ReportMainProgress(1);
                AReceipt aReceipt = Journal.Receipts[i];
                // Receipts without a header are skipped, since the origin info and the training
                // and copy checks read it.
                if ((aReceipt.Header != null) &&
                    (aReceipt is RegistrationReceiptWithPositions))
                {
                    // nfo is rebuilt for each receipt, so findings carry that receipt's date,
                    // number and list index.
                    nfo = new DataOriginInfo { ReceiptReference = new Common_Journal.JournalModels.General.OriginInfo.ReceiptReference(aReceipt.Header.DateTime,aReceipt.Header.ReceiptNumber) , IndexReference = i};

                    var positionReceipt = aReceipt as RegistrationReceiptWithPositions;

                    if (positionReceipt.Positions != null &&
                        positionReceipt.Positions.Count > 0)
                    {
                        // Every position counts toward the validated elements, including null
                        // entries.
                        IncreaseValidatedElementCount(positionReceipt.Positions.Count);
                        foreach (var aPosition in positionReceipt.Positions)
                        {
                            if (aPosition != null)
                            {
                                if (string.IsNullOrEmpty(aPosition.PositionText))
                                {
                                    AddValidationWarning("Position has no position-text", emptyDetails, nfo);
                                }

                                if (aPosition is ATaxablePosition)
                                {
                                    var taxablePosition = aPosition as ATaxablePosition;
                                    // The 0% check comes first, and the TaxID check runs only when
                                    // no rate is 0%; a position with a 0% rate and a TaxID of 0
                                    // therefore gets just the warning.
                                    if (!CheckPositionTaxrateIsNotZero(taxablePosition))
                                    {
                                        AddValidationWarning("Taxrate of a taxable-postion is 0%", emptyDetails, nfo);
                                    }
                                    else
                                    {
                                        if (!CheckPositionTaxrateReferenceIsSet(taxablePosition))
                                        {
                                            AddValidationError("Taxrate of a taxable-postion is not set", emptyDetails, nfo);
                                        }
                                    }

                                    if (taxablePosition is ATaxableItemPosition)
                                    {
                                        var itemPosition = taxablePosition as ATaxableItemPosition;
                                        decimal pMultiplier = itemPosition.Multiplier;
                                        decimal pSingleItem = itemPosition.UnitPrice;
                                        decimal pPositionValueToCheck = itemPosition.Amount;
                                        // Example: multiplier 3 and unit price 2.50 give 7.50; an
                                        // Amount of 7.49 is an error, because the decimal
                                        // comparison has no tolerance.
                                        decimal pPositionValue = pMultiplier * pSingleItem;

                                        // With a zero multiplier, any nonzero Amount gets its own
                                        // message with expected 0.
                                        if ((pMultiplier == 0) && (pPositionValueToCheck != 0))
                                        {
                                            ValidationDetails details = new ValidationDetails();
                                            details.AddExpectedAndCurrentValue(0, pPositionValueToCheck);

                                            AddValidationError("value of position is not 0 (multiplier is 0)", details, nfo);
                                        }
                                        else if (pPositionValue != pPositionValueToCheck)
                                        {
                                            ValidationDetails details = new ValidationDetails();
                                            details.AddExpectedAndCurrentValue(pMultiplier * pSingleItem, pPositionValueToCheck);

                                            AddValidationError("positionValue is not consistent with multiplier and singleitemValue", details, nfo);
                                        }
                                    }
                                    
                                }

                                if (aPosition is ACancelPosition)
                                {
                                    var cancelPosition = aPosition as ACancelPosition;
                                    // Without references, a RegistrationReceiptCancelPosition only
                                    // warns when the receipt has fewer than 2 positions, that is,
                                    // nothing besides the cancel itself, and passes otherwise.
                                    // Other cancel types without references are errors, and those
                                    // findings also receive the receipt.
                                    if (cancelPosition.CanceledPositions == null || cancelPosition.CanceledPositions.Count < 1)
                                    {
                                        if (cancelPosition is RegistrationReceiptCancelPosition)
                                        {
                                            if (positionReceipt.Positions == null || positionReceipt.Positions.Count < 2)
                                            {
                                                AddValidationWarning("The receipt has beend canceld without any positions on it", emptyDetails, nfo);
                                            }
                                        }
                                        else
                                        {
                                            AddValidationError("cancel-position has no reference to canceled positions", emptyDetails, nfo, aReceipt);
                                        }
                                    }
                                }
                                
                            }
                        }
                    }
                    else
                    {
                        // Reached when the position list is null or empty.
                        if (ReceiptMustHavePositions(aReceipt))
                        {
                            // Training receipts without positions only warn.
                            if (aReceipt.Header.IsTrainingReceipt)
                            {
                                AddValidationWarning("Expecting positions on a receipt but there are none (training)", emptyDetails, nfo);
                            }
                            else
                            {
                                AddValidationError("Expecting positions on a receipt but there are none", emptyDetails, nfo, aReceipt);
                            }
                        }
                    }
                }
            }
            ReportProcessEnded();
        }

        /// <summary>
        /// Returns false for copies of direct registration receipts and table invoices, and for
        /// table balance, merge, split, change and balance-changed receipts. Every other type,
        /// including non-copies of the first two, must have positions.
        /// </summary>
        private static bool ReceiptMustHavePositions(AReceipt pAReceipt)
        {
            if (pAReceipt is DirectRegistrationReceipt)
            {
                var drr = pAReceipt as DirectRegistrationReceipt;
                if (drr.Header != null)
                {
                    if (drr.Header.IsCopy)
                        return false;
                }
            }
            else if (pAReceipt is TableInvoice)
            {
                var ti = pAReceipt as TableInvoice;
                if (ti.Header != null)
                {
                    if (ti.Header.IsCopy)
                        return false;
                }
            }
            else if ((pAReceipt is TableBalanceChangedReceipt) ||
                     (pAReceipt is TableMergeReceipt) ||
                     (pAReceipt is TableSplitReceipt) ||
                     (pAReceipt is TableChangeReceipt) ||
                     (pAReceipt is TableBalanceReceipt))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns false as soon as any non-null rate has TaxID 0; a null position, a null list or
        /// only null entries count as set.
        /// </summary>
        private static bool CheckPositionTaxrateReferenceIsSet(ATaxablePosition pPosition)
        {
            if (pPosition != null &&
                pPosition.Taxrates != null)
            {
                foreach (var taxrate in pPosition.Taxrates)
                {
                    if (taxrate != null &&
                        (taxrate.TaxID == 0))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Does the same walk on Rate: one non-null 0% rate makes the result false, and having no
        /// rates counts as not zero.
        /// </summary>
        private static bool CheckPositionTaxrateIsNotZero(ATaxablePosition pPosition)
        {
            if (pPosition != null &&
                pPosition.Taxrates != null)
            {
                foreach (var taxrate in pPosition.Taxrates)
                {
                    if (taxrate != null &&
                        (taxrate.Rate == 0))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }
}
