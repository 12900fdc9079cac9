/*
 * Keeps a list of position view models in step with a PositionList model. SetValues wraps each
 * model position in a PositionVM, and ToDataTransferObject rebuilds the model list from the
 * current items. Between those two calls the items, not the model, hold the state, so positions
 * added through the command, Add or AddRange reach the model only after ToDataTransferObject.
 * GetTotalValue sums the items for callers such as the order receipt view model.
 */
namespace TSE_GUICommon.CertifiedData.Transaction.ProcessData.AEAO146a.Order.Positions
{
    using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.OrderReceipt;

    using TSE_GUICommon.General;
    using TSE_GUICommon.General.List;

    /// <summary>
    /// 
    /// </summary>
    public class PositionsVM : ListVM<PositionVM>, IConvertableViewModel<PositionList>
    {
        #region Constructor
        #region PositionsVM(PositionList pModel)
        /// <summary>
        /// 
        /// </summary>
        /// <param name="pModel"></param>
        public PositionsVM(PositionList pModel):this()
        {
            this.SetValues(pModel);
        }
        #endregion PositionsVM(PositionList pModel)

        #region PositionsVM()
        /// <summary>
        /// 
        /// </summary>
        public PositionsVM()
        {
        }
        #endregion PositionsVM()
        #endregion Constructor

        #region Commands
        #region AddNewCommand
        /// <summary>
        /// 
        /// </summary>
        private RelayCommand mAddNewCommand;

        /// <summary>
        /// 
        /// </summary>
        public RelayCommand AddNewCommand
        {
            get
            {
                if (this.mAddNewCommand == null)
                {
                    // Created once on first read and then reused, so bindings see the same command
                    // instance; the command is always enabled, because AddNewCommandCanExecute
                    // returns true.
                    this.mAddNewCommand = new RelayCommand(new System.Action<object>(this.AddNewCommandExecute),
                        new System.Predicate<object>(AddNewCommandCanExecute));
                }

                return this.mAddNewCommand;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="obj"></param>
        private void AddNewCommandExecute(object obj)
        {
            // Adds a fixed sample position with quantity 1, unit price 1.99 and the caption
            // "Cola".
            var aNewPosition = new Position
            {
                Quantity = 1m,
                PricePerUnit = 1.99m,
                Caption = "Cola"
            };
            this.AddNew(aNewPosition);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="pPosition"></param>
        private void AddNew(Position pPosition)
        {
            this.Add(new PositionVM(pPosition));
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private static bool AddNewCommandCanExecute(object obj)
        {
            return true;
        }
        #endregion AddNewCommand
        #endregion Commands

        #region Conversion
        #region Model
        /// <summary>
        /// 
        /// </summary>
        public PositionList Model { get; set; }
        #endregion Model

        #region SetValues(PositionList pModel)
        /// <summary>
        /// 
        /// </summary>
        /// <param name="pModel"></param>
        public void SetValues(PositionList pModel)
        {
            // A null model is replaced by an empty list, so Model is not null after this call and
            // no items are added.
            if (pModel == null)
            {
                pModel = new PositionList();
            }

            this.Model = pModel;

            // Items are appended to any that are already present, because the list is not cleared
            // first.
            foreach (var aPosition in this.Model)
            {
                this.Add(new PositionVM(aPosition));
            }
        }
        #endregion SetValues(PositionList pModel)

        #region ToDataTransferObject()
        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public PositionList ToDataTransferObject()
        {
            if (this.Model == null)
            {
                this.Model = new PositionList();
            }

            // The model list is cleared and refilled in item order, so the same PositionList
            // instance comes back with one entry per current item. If Items is null, the model is
            // returned untouched.
            if (this.Items != null)
            {
                this.Model.Clear();
                foreach (var aPosition in this.Items)
                {
                    this.Model.Add(aPosition.ToDataTransferObject());
                }
            }

            return this.Model;
        }
        #endregion ToDataTransferObject()
        #endregion Conversion

        #region Add(int pItem, decimal d, string cola)
        /// <summary>
        /// 
        /// </summary>
        /// <param name="pItem"></param>
        /// <param name="d"></param>
        /// <param name="cola"></param>
        public void Add(int pItem, decimal d, string cola)
        {
            // Quantity takes the int argument converted to decimal; for example, Add(2, 1.50m,
            // "Water") adds a position of 2 at 1.50.
            var aNewPosition = new Position
            {
                Quantity = pItem,
                PricePerUnit = d,
                Caption = cola
            };
            this.Add(new PositionVM(aNewPosition));
        }
        #endregion Add(int pItem, decimal d, string cola)

        #region AddRange(PositionsVM positions, bool pCopyItems = false)
        /// <summary>
        /// 
        /// </summary>
        /// <param name="positions"></param>
        /// <param name="pCopyItems"></param>
        public void AddRange(PositionsVM positions, bool pCopyItems = false)
        {
            if (positions != null && positions.Items != null)
            {
                // Each source item is wrapped in a new PositionVM constructed from it before it is
                // added to this list.
                foreach (var aPosition in positions.Items)
                {
                    this.Add(new PositionVM(aPosition));
                }
            }
        }
        #endregion AddRange(PositionsVM positions, bool pCopyItems = false)

        #region GetTotalValue()
        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public decimal GetTotalValue()
        {
            decimal aResult = 0;
            if (this.Items != null)
            {
                foreach (var aPosition in this.Items)
                {
                    // Each item adds Amount times PricePerUnit. For example, items of 2 × 1.50 and
                    // 1 × 1.99 give 4.99, and an empty or null item list gives 0.
                    aResult += aPosition.Amount * aPosition.PricePerUnit;
                }
            }

            return aResult;
        }
        #endregion GetTotalValue()
    }
}
