/*
 * A single journal record whose RecordClassification, made of the P1 record type and the P2
 * content type, decides which predicates hold and where fields sit in Content. Subclasses supply
 * the date and receipt number. GetLineText, GetMultiplier and GetItemPrice read positional content
 * fields whose index depends on the content type. They return an empty string or zero for other
 * types or when Content is null. The constructor creates Classification and Notes, yet the checks
 * still tolerate either being set to null later.
 */
using System;
using Common_Journal.Exceptions;
using Common_Journal.General.Exceptions;
using Common_Journal.Helper.Converter;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Helper;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.General.OriginInfo;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record
{
    public abstract class P1P2BasedRecord
    {
        #region INDIVIDUAL FIELDS

        public RecordClassification Classification { get; set; }

        public RecordContent Content { get; set; }

        public DataOriginInfo DataOrigin { get; set; }

        public ByteList PlainBytes { get; set; }

        public NoteList Notes { get; set; }

        /// <summary>
        /// Used for the header text in ToString and, in the model, for header sorting and receipt
        /// lookup.
        /// </summary>
        public abstract long GetReceiptNumber();

        public abstract DateTime GetDate();

        protected P1P2BasedRecord()
        {
            Classification = new RecordClassification();

            Notes = new NoteList();
        }

        public override string ToString()
        {
            string returnValue = "";

            // Headers print their date and receipt number. Every other record prints its
            // classification and the number of content fields, which is 0 when Content is null.
            if (IsHeader())
            {
                returnValue += "Header: " + GetDate().ToString() + ": " + GetReceiptNumber().ToString();
            }
            else
            {
                int fieldCount = (Content != null) ? Content.Count : 0;

                returnValue = "" + Classification + "\n Fields: " + fieldCount;
            }

            return returnValue;
        }



        #endregion

        #region INHERITED METHODS

        /// <summary>
        /// Checks if the current record has the type Checksum
        /// </summary>
        /// <returns></returns>
        public bool IsCheckSum()
        {
            if (Classification != null)
            {
                return Classification.ContentType == P2ContentType.Checksum;
            }

            return false;
        }

        public bool IsHeader()
        {
            if (Classification != null)
            {
                return Classification.ContentType == P2ContentType.Header;
            }

            return false;
        }

        public bool IsAnyPayment()
        {
            // Eight content types count as payments, including ChangeMoney and CardSalesMeasure,
            // so change given back is treated as a payment record here.
            if (Classification != null)
            {
                switch (Classification.ContentType)
                {
                    case P2ContentType.Cash:
                    case P2ContentType.CreditPayment:
                    case P2ContentType.ChangeMoney:
                    case P2ContentType.CardSalesMeasure:
                    case P2ContentType.CheckPayment:
                    case P2ContentType.ForeignCurrencyPayment:
                    case P2ContentType.CashPayment:
                    case P2ContentType.PaymentElement:
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        ///   Is a RecordTaxRecord
        /// </summary>
        /// <returns></returns>
        public bool IsReceiptTaxRecord()
        {
            if (Classification == null) return false;

            return Classification.ContentType == P2ContentType.TaxRate;
        }

        /// <summary>
        /// Determines if a record contains QRCode data
        /// </summary>
        /// <returns></returns>
        public bool IsVerificationText()
        {
            if (Classification == null) return false;

            return Classification.ContentType == P2ContentType.ReceiptVerificationText;
        }

        /// <summary>
        ///   Determines if the current record is a RecordChangeMoney record
        /// </summary>
        /// <returns></returns>
        public bool IsChangeMoney()
        {
            if (Classification == null) return false;

            return Classification.ContentType == P2ContentType.ChangeMoney;
        }

        /// <summary>
        ///   Determintes if the current record holds an Record_ForeignCurrencyFactor_41 as data
        /// </summary>
        /// <returns></returns>
        public bool IsForeignCurrencyPayment()
        {
            if (Classification == null) return false;

            return Classification.ContentType == P2ContentType.ForeignCurrencyPayment;
        }

        public bool IsReceiptCancelRecord()
        {
            if (Classification == null) return false;

            return Classification.ContentType == P2ContentType.ReceiptCancel;
        }

        public string GetLineText()
        {
            string returnValue = "";

            if (Content == null) return returnValue;

            // The text field index depends on the type: PLU and PLU void read field 1, item
            // discounts field 2, and sum discounts field 1. Any other type yields an empty string.
            if (IsPluPosition())
            {
                returnValue = Content.GetContentAsString(1);
            }
            else if (IsChargeDiscount())
            {
                int indexOnLineText = 2;

                if (IsSumDiscount())
                {
                    indexOnLineText = 1; //This is different because discount on sum does _not_ have an article number
                }

                returnValue = Content.GetContentAsString(indexOnLineText);
            }
                
            return returnValue;
        }

        private bool IsSumDiscount()
        {
            return IsContentType(P2ContentType.AbsoluteChargeDiscountOnSum) ||
                   IsContentType(P2ContentType.PercentualChargeDiscountOnSum);
        }

        public bool IsItemDiscount()
        {
            return IsContentType(P2ContentType.AbsoluteChargeDiscountOnItem) ||
                   IsContentType(P2ContentType.PercentualChargeDiscountOnItem);
        }

        private bool IsChargeDiscount()
        {
            return IsSumDiscount() || IsItemDiscount();
        }

        private bool IsPluPosition()
        {
            return IsContentType(P2ContentType.Plu) || IsContentType(P2ContentType.PluVoid);
        }

        public decimal GetMultiplier()
        {
            decimal returnValue = decimal.Zero;

            // PLU records return the stored multiplier from field 2, and charge or discount
            // records return a computed -1 or 1. Any other type, or missing content, returns 0.
            if (Content == null) return returnValue;

            if (IsPluPosition())
            {
                // Multiplier holds information about additive or substractive item price. 
                returnValue = Content.GetContentAsDecimal(2);
            }
            else if (IsChargeDiscount())
            {
                if (IsPercentualDiscount())
                {
                    // For example, a field 3 of -10 with a field 4 of 25.00 gives -1. A field 3 of
                    // -10 with a field 4 of 0, or any non-negative field 3, falls through to 1.
                    var discountValue = Content.GetContentAsDecimal(3);

                    var sumValue = Content.GetContentAsDecimal(4);

                    //Since Percentual Discounts _always_ imply a multiplier, we have to determine it here
                    if (discountValue < decimal.Zero && sumValue > decimal.Zero) return decimal.MinusOne;
                }

                //All other discounts have a specific price value.
                return decimal.One;
            }

            return returnValue;
        }

        private bool IsPercentualDiscount()
        {
            if (Classification == null) return false;

            switch (Classification.ContentType)
            {
                case P2ContentType.PercentualChargeDiscountOnSum:
                case P2ContentType.PercentualChargeDiscountOnItem:
                    return true;
            }

            return false;
        }

        public decimal GetItemPrice()
        {
            decimal returnValue = decimal.Zero;

            if (Content == null) return returnValue;

            // The price is read from field 3 for PLU and sum-discount records and from field 4 for
            // item discounts. Every other type returns 0.
            if (IsPluPosition() || IsChargeDiscount())
            {
                int priceIndex = 3;

                if (IsItemDiscount())
                {
                    priceIndex = 4; // Item discounts have the UST at second position therefore its shifted to 4 (instead of the default 3)
                }

                if (Content == null)
                {
                    return decimal.Zero;
                }

                returnValue = Content.GetContentAsDecimal(priceIndex);
            }

            return returnValue;
        }

        public bool IsContentType(P2ContentType pType)
        {
            if (Classification == null) return false;

            return Classification.ContentType == pType;
        }

        public bool IsReceiptType(P1ContentType pType)
        {
            if (Classification == null) return false;

            // Compares against the P1 record type, unlike IsContentType, which checks the P2
            // content type.
            return Classification.RecordType == pType;
        }

        /// <summary>
        /// Determines if the current record holds any information from training records
        /// </summary>
        /// <returns></returns>
        public bool IsAnyTrainingRecord()
        {
            if (Classification == null) return false;

            // Sixteen training record types qualify. Only the P1 record type is checked, so the
            // content type does not matter.
            switch (Classification.RecordType)
            {
                case P1ContentType.TrainingCancelReceipt:
                case P1ContentType.TrainingEqualPayment:
                case P1ContentType.TrainingNoSale:
                case P1ContentType.TrainingPayin:
                case P1ContentType.TrainingPayout:
                case P1ContentType.TrainingBottleReturn:
                case P1ContentType.TrainingProforma:
                case P1ContentType.TrainingTableBlalance:
                case P1ContentType.TrainingCookingMessage:
                case P1ContentType.TrainingLoan:
                case P1ContentType.TrainingPickup:
                case P1ContentType.TrainingTableInvoice:
                case P1ContentType.TrainingTableSplit:
                case P1ContentType.TrainingTableChange:
                case P1ContentType.TrainingTableMerge:
                case P1ContentType.TrainingReceipt:
                    return true;

            }

            return false;
        }

        /// <summary>
        /// Determines if the element can be used for checksum creation
        /// </summary>
        /// <returns>true, if yes. false, if no</returns>
        public bool IsChecksumElement()
        {
            // A record without a classification still counts as checksum material. Only
            // initialization records and init file content are excluded.
            if (Classification == null) return true;

            if (Classification.RecordType == P1ContentType.Initialization) return false;

            if (Classification.ContentType == P2ContentType.InitFileContent) return false;

            return true;
        }

        public void AddNote(NoteSender pSender, string pNote)
        {
            // Recreates the list if it was set to null, so the note is still stored.
            if (Notes == null) Notes = new NoteList();

            Notes.AddNote(pSender, pNote);
        }

        /// <summary>
        /// Determines if the current record is classified as a table receipt
        /// </summary>
        /// <returns></returns>
        public bool IsTableReceipt()
        {
            // Passes the classification, which may be null, to the shared query helper.
            return P1P2BasedModelQueryHelper.IsTableReceipt(Classification);
        }

        #endregion
    }
}
