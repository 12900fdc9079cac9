/*
 * Order receipt for a table: keeps positions and a table number, and signals completion through
 * the shared ReceiptFinished event. The journal starts the TSE order with the table number and,
 * when the event fires, sends the converted positions to finish it.
 */
using MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.ReceiptComponents.Positions;
using TSE_GUICommon.Commands.AdditionalCommands.Connect.Para;
using MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.General;
using MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.Service.ERInit;

namespace MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.Table
{
    public class OrderReceiptVM : AReceiptVM
    {
        private PositionListVM mPositions;
        private long mTableNumber;

        /// <summary>
        /// Created lazily, so the getter never returns null, even after null is assigned.
        /// </summary>
        public PositionListVM Positions
        {
            get
            {
                if(mPositions == null)
                {
                    mPositions = new PositionListVM();
                }
                return mPositions;
            }
            set
            {
                mPositions = value;
                ThrowPropertyChangedEvent("Positions");
            }
        }

        public long TableNumber
        {
            get { return mTableNumber; }
            set
            {
                mTableNumber = value;
                ThrowPropertyChangedEvent("TableNumber");
            }
        }

        public void AddPosition(PositionVM pos)
        {
            Positions.Add(pos);
        }

        

        /// <summary>
        /// Raises ReceiptFinished; for a receipt added to the journal, this triggers the TSE finish
        /// of the order.
        /// </summary>
        public void FinishOrder()
        {
            ThrowReceiptFinished();
        }

        public bool ContainsAnyPositions()
        {
            return Positions != null && Positions.AnyItemsExists();
        }
    }
}
