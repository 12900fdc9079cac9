/*
 * Presents an order receipt's process data as a list of positions, with the list operations a
 * caller needs while building or cancelling an order. The positions view model is created lazily
 * from the model on first read and serves as the working copy; ToDataTransferObject writes it back
 * into Model.Positions. Merge appends another receipt's positions, and CancelAll appends a
 * reversed copy of every existing position. This class's Model hides the base class's Model, and
 * both refer to the passed model after construction.
 */
namespace TSE_GUICommon.CertifiedData.Transaction.ProcessData.AEAO146a.Order
{
    using System.Collections.Generic;
    using System.Linq;

    using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.OrderReceipt;

    using TSE_GUICommon.CertifiedData.Transaction.ProcessData.AEAO146a.Order.Positions;
    using TSE_GUICommon.General;

    public class ProcessDataOrderReceiptVM : AProcessDataVM, IConvertableViewModel<ProcessDataOrderReceipt>
    {
        #region Constructor
        #region ProcessDataOrderReceiptVM(ProcessDataOrderReceipt pModel)
        /// <summary>
        /// 
        /// </summary>
        /// <param name="pModel"></param>
        public ProcessDataOrderReceiptVM(ProcessDataOrderReceipt pModel) : base(pModel)
        {
            // Runs after the base constructor, so both the base Model and this class's Model refer
            // to pModel.
            this.SetValues(pModel);
        }
        #endregion ProcessDataOrderReceiptVM(ProcessDataOrderReceipt pModel)
        #endregion Constructor

        #region Properties
        #region Position
        /// <summary>
        /// 
        /// </summary>
        private PositionsVM mPositions;

        /// <summary>
        /// 
        /// </summary>
        public PositionsVM Positions
        {
            get
            {
                // Built on first read from Model.Positions; a null positions list in the model
                // yields an empty view model, because PositionsVM substitutes an empty list.
                if (this.mPositions == null)
                {
                    this.mPositions = new PositionsVM(this.Model.Positions);
                }

                return this.mPositions;
            }
            set
            {
                // Replacing the view model does not touch Model.Positions until
                // ToDataTransferObject is called.
                this.mPositions = value;
                this.ThrowPropertyChangedEvent("Positions");
            }
        }
        #endregion Position
        #endregion Properties

        #region Conversion
        #region Model
        /// <summary>
        /// 
        /// </summary>
        public ProcessDataOrderReceipt Model { get; set; }
        #endregion Model

        #region SetValues(ProcessDataOrderReceipt pModel)
        /// <summary>
        /// 
        /// </summary>
        /// <param name="pModel"></param>
        public void SetValues(ProcessDataOrderReceipt pModel)
        {
            this.Model = pModel;
        }
        #endregion SetValues(ProcessDataOrderReceipt pModel)

        #region ToDataTransferObject()
        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public ProcessDataOrderReceipt ToDataTransferObject()
        {
            // Reading Positions here builds it from the model if it was never read, so the round
            // trip keeps the model's positions; if it was read and edited, the edited items
            // replace them.
            this.Model.Positions = this.Positions.ToDataTransferObject();

            return this.Model;
        }
        #endregion ToDataTransferObject()
        #endregion Conversion

        #region ToString()
        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return this.Model.ToString();
        }
        #endregion ToString()

        #region AProcessDataVM Members

        #region Merge(AProcessDataVM pOther)
        /// <summary>
        /// 
        /// </summary>
        /// <param name="pOther"></param>
        public override void Merge(AProcessDataVM pOther)
        {
            var aOther = pOther as ProcessDataOrderReceiptVM;
            if (aOther != null)
            {
                // Only another order receipt view model is merged, and any other process-data type
                // is ignored. The other receipt's positions are wrapped anew and appended after
                // this receipt's positions.
                this.Positions.AddRange(aOther.Positions, true);
            }
        }
        #endregion Merge(AProcessDataVM pOther)
        #endregion AProcessDataVM Members

        #region AddPosition(PositionVM samplePosition)
        /// <summary>
        /// 
        /// </summary>
        /// <param name="samplePosition"></param>
        public void AddPosition(PositionVM samplePosition)
        {
            if (this.Positions == null)
            {
                this.Positions = new PositionsVM();
            }

            this.Positions.Add(samplePosition);
        }
        #endregion AddPosition(PositionVM samplePosition)

        #region Clear()
        /// <summary>
        /// 
        /// </summary>
        public override void Clear()
        {
            // Drops all positions by switching to a fresh, empty view model; the model keeps its
            // old list until ToDataTransferObject writes the empty one back.
            this.Positions = new PositionsVM();
        }
        #endregion Clear()

        #region HasPositions()
        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public bool HasPositions()
        {
            return this.Positions != null && this.Positions.AnyItemsExists() == true;
        }
        #endregion HasPositions()

        #region GetLastPosition()
        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public PositionVM GetLastPosition()
        {
            if (this.Positions != null)
            {
                if (this.Positions.Items != null)
                {
                    // Returns the final item by index, or null when there are no items.
                    var aCount = this.Positions.Items.Count;
                    if (aCount > 0)
                    {
                        return this.Positions.Items[aCount - 1];
                    }
                }
            }

            return null;
        }
        #endregion GetLastPosition()

        #region PositionsExists()
        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public bool PositionsExists()
        {
            var aPosition = this.GetLastPosition();
            return aPosition != null;
        }
        #endregion PositionsExists()

        #region HasPositiveValue()
        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public bool HasPositiveValue()
        {
            // True only when GetTotalValue is above zero; an empty list sums to 0 and gives false.
            return this.Positions.GetTotalValue() > 0;
        }
        #endregion HasPositiveValue()

        #region GetLastPositivePosition()
        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public PositionVM GetLastPositivePosition()
        {
            if (this.Positions == null)
            {
                return null;
            }

            if (this.Positions.Items == null)
            {
                return null;
            }

            if (this.Positions.Items.Count < 1)
            {
                return null;
            }

            // Scans from the last item backwards and returns the first item whose IsPositive is
            // true, so the latest positive position wins; if none is positive, the method returns
            // null.
            foreach (var aPosition in this.Positions.Items.Reverse())
            {
                if (aPosition.IsPositive())
                {
                    return aPosition;
                }
            }

            return null;
        }
        #endregion GetLastPositivePosition()

        #region CancelAll()
        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public PositionsVM CancelAll()
        {
            var aResult = new PositionsVM();
            if (this.Positions != null && this.Positions.Items != null)
            {
                // Each position gets a new PositionVM built from it, and ReverseValues is applied
                // to that new object.
                foreach (var aPosition in this.Positions.Items)
                {
                    var aCancelPosition = new PositionVM(aPosition);
                    aCancelPosition.ReverseValues();
                    aResult.Add(aCancelPosition);
                }
                // The cancel copies are appended only after the loop, so Positions is not changed
                // while it is being enumerated. Afterwards Positions holds the existing positions
                // followed by their cancel copies; for example, three positions become six.
                this.Positions.AddRange(aResult, false);
            }

            // The returned list holds only the cancel copies, while Positions received separate
            // wrappers that AddRange built from them.
            return aResult;
        }
        #endregion CancelAll()
    }
}
