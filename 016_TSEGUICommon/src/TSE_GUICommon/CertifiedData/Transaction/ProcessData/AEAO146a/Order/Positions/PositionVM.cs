/*
 * Shows one order position (quantity, caption, price per unit) as a bindable view model over a
 * Position record. SetValues loads the values, and ToDataTransferObject writes them back into
 * Model. ReverseValues and IsPositive support cancellations, and the invoice uses PricePerUnit
 * times Amount as the position's gross value.
 */
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.OrderReceipt;
using TSE_GUICommon.General;
using TSE_GUICommon.General.List;
using Position = CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.OrderReceipt.Position;

namespace TSE_GUICommon.CertifiedData.Transaction.ProcessData.AEAO146a.Order.Positions {
    public class PositionVM : ListVM<PositionVM>, IConvertableViewModel<Position> {
        private decimal mAmount;
        private string mCaption1;
        private decimal mPricePerUnit;

        /// <summary>
        /// Stores a new Position built from pModel, not pModel itself.
        /// </summary>
        public PositionVM(Position pModel) {
            var copiedModel = new Position(pModel);
            SetValues(copiedModel);
        }

        /// <summary>
        /// Reading the other's DTO first flushes its current values into its Model.
        /// </summary>
        public PositionVM(PositionVM pOther) {
            var model = pOther.ToDataTransferObject();
            SetValues(new Position(model));
        }

        public decimal Amount {
            get => mAmount;
            set {
                mAmount = value;
                ThrowPropertyChangedEvent(nameof(Amount));
            }
        }

        public string Caption {
            get => mCaption1;
            set {
                mCaption1 = value;
                ThrowPropertyChangedEvent(nameof(Caption));
            }
        }

        public decimal PricePerUnit {
            get => mPricePerUnit;
            set {
                mPricePerUnit = value;
                ThrowPropertyChangedEvent(nameof(PricePerUnit));
            }
        }

        public Position Model { get; set; }

        public void SetValues(Position pModel) {
            if (pModel == null) {
                pModel = new Position();
            }
            Model = pModel;
            PricePerUnit = Model.PricePerUnit;
            Caption = Model.Caption;
            Amount = Model.Quantity;
        }


        /// <summary>
        /// Assumes Model is non-null, which both constructors ensure through SetValues.
        /// </summary>
        public Position ToDataTransferObject() {
            Model.Quantity = Amount;
            Model.PricePerUnit = PricePerUnit;
            Model.Caption = Caption;
            return Model;
        }

        public override string ToString() {
            Model = ToDataTransferObject();
            return Model.ToString();
        }


        /// <summary>
        /// Negates the quantity only, e.g. 3 × 2.50 becomes -3 × 2.50 = -7.50.
        /// </summary>
        public void ReverseValues() {
            Amount *= -1;
        }

        /// <summary>
        /// Zero counts as not positive, and two negative factors give a positive value, e.g. -2 ×
        /// -1.00 = 2.
        /// </summary>
        public bool IsPositive() {
            return GetPositionValue() > 0;
        }

        private decimal GetPositionValue() {
            return this.Amount * this.PricePerUnit;
        }
    }
}
