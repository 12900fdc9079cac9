/*
 * Shows a surcharge or discount record as a receipt position. The constructor hands the record and
 * its owning list to the taxable base and then calls SetValues. SetValues stores the record, using
 * an empty one when given null. It then sets PositionText from the record, or builds one from the
 * amount sign, the value type and the scope. ToDataTransferObject hands back the same stored
 * instance.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.ChargeDiscount;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position.Abstract.Taxable;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position.ChargeDiscount
{
    /// <summary>
    /// Surcharge or discount line; its display text is taken from the record, or generated when the record has none.
    /// </summary>
    public class ChargeDiscountPositionVM : TaxablePositionVM, IConvertableViewModel<ChargeDiscountPosition>
    {
        /// <summary>
        /// 
        /// </summary>
        public ChargeDiscountPosition Model { get; set; }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="pModel"></param>
        public void SetValues(ChargeDiscountPosition pModel)
        {
            // Replacing null with a fresh record lets GetPositionText read Model's fields without
            // further null checks.
            if (pModel == null)
                pModel = new ChargeDiscountPosition();
            Model = pModel;

            // A null or empty stored text counts as missing, so only then is the text generated.
            if (string.IsNullOrEmpty(Model.PositionText))
                PositionText = GetPositionText();
            else
                PositionText = Model.PositionText;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public ChargeDiscountPosition ToDataTransferObject()
        {
            // Returns the held reference, so any edits made to Model's fields are part of the
            // result.
            return Model;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="pDTO"></param>
        public ChargeDiscountPositionVM(ChargeDiscountPosition pDTO, ReceiptPositionListVM pOwner) : base(pDTO, pOwner)
        {
            // Runs after the base constructor, so Model and PositionText are set once the taxable
            // base has been built.
            SetValues(pDTO);
        }

        private string GetPositionText()
        {
            // Builds "kind value scope"; e.g. Amount -5, percentage value 10, AffectedPositions
            // null and Scope Item give "Rabatt 10% POS".
            string retVal = "";
            // Only a negative Amount counts as a discount; zero or positive Amount yields
            // "Aufschlag".
            if (Model.Amount < 0)
                retVal += "Rabatt";
            else
                retVal += "Aufschlag";

            string type = "";
            // A non-null AffectedPositions list takes precedence over Scope; three entries give "3
            // Positionen", and an empty list gives "0 Positionen".
            if (Model.AffectedPositions != null)
                type += Model.AffectedPositions.Count.ToString() + " Positionen";
            else
            {
                // Any scope other than Item falls through to "ZWS".
                if (Model.Scope == ChargeDiscountScope.Item)
                    type += "POS";
                else
                    type += "ZWS";
            }

            string val = "";
            // Absolute values use the current culture's currency format; every other value type
            // prints the raw number with a "%" suffix.
            if (Model.ChargeDiscountValueType == ChargeDiscountValueType.Absolute)
                val = Model.ChargeDiscountValue.ToString("C");
            else
                val = Model.ChargeDiscountValue.ToString() + "%";

            return retVal + " " + val + " " + type;
        }
    }
}
