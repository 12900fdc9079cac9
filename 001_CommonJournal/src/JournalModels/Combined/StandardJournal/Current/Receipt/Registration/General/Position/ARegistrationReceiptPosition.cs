/*
 * Defines the base that every receipt registration position shares: a number, a display text, a
 * cancel flag, the clerk and a timestamp. The XmlInclude list names the subtypes so that
 * XmlSerializer can write and read them through references typed as this base, which is how
 * RegistrationReceiptPositionList holds them. RegistrationReceiptPositionList sets PositionNumber
 * when positions are added. Subtypes call the copy constructor to duplicate these shared fields.
 * Equals supplies the identity that the list's comparisons and lookups rely on.
 */
using System;
using System.Xml.Serialization;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Cancel;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.ChargeDiscount;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Clerk;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Offert;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.PayinPayoutPosition;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.PaymentChange;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Plu;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Return;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.SubTotal;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Table;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.TakeOut;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Tip;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position
{
    /// <summary>
    /// XmlSerializer has to know each subtype that is written through a reference typed as this
    /// base, and this attribute list names them for that purpose.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(PluPosition))]
    [XmlInclude(typeof(ACancelPosition))]
    [XmlInclude(typeof(InstantCancelPosition))]
    [XmlInclude(typeof(RegistrationReceiptCancelPosition))]
    [XmlInclude(typeof(RowCancelPosition))]
    [XmlInclude(typeof(TableCancelAfterBalancePosition))]
    [XmlInclude(typeof(ChargeDiscountPosition))]
    [XmlInclude(typeof(ClerkChangePosition))]
    [XmlInclude(typeof(PluOffertPosition))]
    [XmlInclude(typeof(PayinPayoutPosition.PayinPayoutPosition))]
    [XmlInclude(typeof(PaymentChangePosition))]
    [XmlInclude(typeof(LinkPluPosition))]
    [XmlInclude(typeof(PreparationPluPosition))]
    [XmlInclude(typeof(ReturnPosition))]
    [XmlInclude(typeof(SubTotalPosition))]
    [XmlInclude(typeof(PartialReceiptPosition))]
    [XmlInclude(typeof(TableChangePosition))]
    [XmlInclude(typeof(TableOldBalance))]
    [XmlInclude(typeof(PluTakeOutPosition))]
    [XmlInclude(typeof(TakeOutPosition))]
    [XmlInclude(typeof(TipPosition))]
    public abstract class ARegistrationReceiptPosition
    {
        /// <summary>
        /// Backing field for PositionNumber, which RegistrationReceiptPositionList overwrites with
        /// the position's 1-based list index whenever it adds with numbering.
        /// </summary>
        private int mPosition_number;

        #region Constructors

        /// <summary>
        /// Copies the base fields from pModel for subtype copy constructors. DateTime is not taken
        /// over and stays at its default value, and pModel must not be null because it is
        /// dereferenced at once.
        /// </summary>
        protected ARegistrationReceiptPosition(ARegistrationReceiptPosition pModel)
        {
            Clerk = pModel.Clerk;
            IsCanceled = pModel.IsCanceled;
            PositionText = pModel.PositionText;
            PositionNumber = pModel.PositionNumber;
        }

        /// <summary>
        /// Gives subtypes a way to have parameterless constructors, which XmlSerializer requires of
        /// the concrete types it creates.
        /// </summary>
        protected ARegistrationReceiptPosition()
        {
        }

        #endregion

        #region Public Properties

        public string PositionText { get; set; }

        /// <summary>
        /// Plain wrapper with no checks, so zero, negative and repeated numbers are all accepted.
        /// </summary>
        public int PositionNumber
        {
            get => mPosition_number;
            set => mPosition_number = value;
        }

        public bool IsCanceled { get; set; }
        public Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Clerk Clerk { get; set; }
        public DateTime DateTime { get; set; }

        #endregion

        #region Life Cycle

        /// <summary>
        /// Produces "#", the number, a space, the text and a newline, e.g. "#3 Cola\n", or "#3 \n"
        /// when the text is null. Subtypes such as ATaxablePosition and TableChangePosition append
        /// their own text after this.
        /// </summary>
        public override string ToString()
        {
            var lRet = "";

            lRet = lRet + "#" + PositionNumber + " " + PositionText + "\n";

            return lRet;
        }

        #endregion

        /// <summary>
        /// Positions are equal when their number, text and clerk (ID and name) are equal; null is
        /// never equal.
        /// </summary>
        public bool Equals(ARegistrationReceiptPosition pOther)
        {
            if (pOther == null)
            {
                return false;
            }

            // IsCanceled, DateTime and subtype fields are not compared, so a canceled position
            // equals its uncanceled twin. Two positions that both have no clerk match each other,
            // because both null-conditional reads yield null.
            return PositionNumber == pOther.PositionNumber
                   && string.Equals(PositionText, pOther.PositionText)
                   && Clerk?.ClerkID == pOther.Clerk?.ClerkID
                   && Clerk?.ClerkName == pOther.Clerk?.ClerkName;
        }
    }
}
