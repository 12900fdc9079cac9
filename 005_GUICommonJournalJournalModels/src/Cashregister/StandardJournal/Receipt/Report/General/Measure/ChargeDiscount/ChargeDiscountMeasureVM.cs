/*
 * Wraps a ChargeDiscountMeasure and builds its display caption once in the constructor from three
 * parts: "Aufschlag" or "Rabatt" chosen by the sign of the value, the value itself as currency or
 * percent, and the scope label. SetValues replaces only Model, so Caption keeps the text built at
 * construction.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.ChargeDiscount;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.ChargeDiscount
{
    public class ChargeDiscountMeasureVM : AChargeDiscountMeasureVM, IConvertableViewModel<ChargeDiscountMeasure>
    {
        #region Constructors

        public ChargeDiscountMeasureVM(ChargeDiscountMeasure pModel, AReportWithMeasuresVM pOwner)
            : base(pModel, pOwner)
        {
            Model = pModel;
            // Model must be assigned before this call because each caption helper reads it.
            Caption = GetCaption();
        }

        #region Methods

        private string GetCaption()
        {
            // The prefix and the value are joined without a space, and only the scope is set
            // apart; a value of -10 as a percentage with Sum scope gives "Rabatt-10% ZWS".
            return GetChargeOrDiscount()
                   +GetChargeDiscountValue()
                   + " "
                   + GetScopeAsString();
        }

        private string GetChargeDiscountValue()
        {
            // A zero value adds nothing, so the caption becomes, for example, "Rabatt Position".
            if (Model == null
                || Model.ChargeDiscountValue == decimal.Zero)
            {
                return "";
            }

            if (Model.ValueType == ChargeDiscountValueType.Absolute)
            {
                return Model.ChargeDiscountValue.ToString("C");
            }

            // Any value type other than Absolute is shown as the raw decimal followed by a percent
            // sign.
            return Model.ChargeDiscountValue + "%";
        }

        private string GetChargeOrDiscount()
        {
            // Only strictly positive values count as a charge; zero and negative values are
            // labelled as a discount.
            if (Model.ChargeDiscountValue > decimal.Zero)
            {
                return "Aufschlag";
            }

            return "Rabatt";
        }

        private string GetScopeAsString()
        {
            string vScopeString;
            switch (Model.Scope)
            {
                case ChargeDiscountScope.Item:
                    vScopeString = "Position";
                    break;
                case ChargeDiscountScope.Sum:
                    vScopeString = "ZWS";
                    break;
                default:
                    vScopeString = "";
                    break;
            }
            return vScopeString;
        }

        #endregion

        #endregion

        #region Properties

        public ChargeDiscountMeasure Model { get; set; }

        #endregion

        #region Methods

        public void SetValues(ChargeDiscountMeasure pModel)
        {
            Model = pModel;            
        }

        public ChargeDiscountMeasure ToDataTransferObject()
        {
            return Model;
        }

        #endregion
    }
}
