/*
 * Holds one table's state: its number, the receipt ID and start time of the order it belongs to,
 * an open flag and its list of positions. The accounting model fills these values when a table is
 * opened, adds or reverses positions, and calls Reset after invoicing.
 */
using System;
using MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.ReceiptComponents.Positions;
using MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.ReceiptComponents.Taxes;
using TSE_GUICommon.General;

namespace MD_TSE_GUI.VM.Host.CRFunctions.Registration.Tables
{
    public class TableVM : ABaseVM
    {

        #region Members

        private long mInternalID;
        private long mTableNumber;
        private DateTime mProcessStartDate;
        private RelayCommand mCancelSinglePositionCommand;
        private RelayCommand mCancelAllCommand;
        private RelayCommand mInvoiceTableTaxSwitchedCommand;
        private PositionListVM mPositions;

        #endregion

        #region Properties

        public TableListVM Owner { get; set; }

        public TableVM(TableListVM pOwner, int pTableNumber)
        {
            TableNumber = pTableNumber;
            Owner = pOwner;
        }

        /// <summary>
        /// Created on first read, so Positions is never null through this getter, even right after
        /// Reset sets it to null.
        /// </summary>
        public PositionListVM Positions
        {
            get
            {
                if (mPositions == null)
                {
                    mPositions = new PositionListVM();
                }
                return mPositions;
            }
            set { mPositions = value; ThrowPropertyChangedEvent("Positions"); }
        }

        public DateTime ProcessStartDate
        {
            get { return mProcessStartDate; }
            set { mProcessStartDate = value; ThrowPropertyChangedEvent("ProcessStartDate"); }
        }

        public Int64 TableNumber
        {
            get { return mTableNumber; }
            set { mTableNumber = value; ThrowPropertyChangedEvent("TableNumber"); }
        }
        
        public Int64 InternalID
        {
            get { return mInternalID; }
            set { mInternalID = value; ThrowPropertyChangedEvent("InternalID"); }
        }

        /// <summary>
        /// Unlike the other properties, it raises no change notification, so bound views and
        /// command states see changes only when something else refreshes them.
        /// </summary>
        public Boolean TableIsOpen { get; set; }

        #endregion

        #region Member

        /// <summary>
        /// Counts every entry, including cancelled positions and their reversals.
        /// </summary>
        public Boolean HasPositions()
        {
            return Positions.Items.Count > 0;
        }

        public void Reset()
        {
            // Zeroing InternalID makes IsInUse false; the table number and start date are kept.
            InternalID = 0;
            TableIsOpen = false;
            Positions = null;
        }

        #endregion

        /// <summary>
        /// A table counts as in use from opening until Reset, because only opening sets a nonzero
        /// receipt ID.
        /// </summary>
        public bool IsInUse()
        {
            return InternalID != 0;
        }

        public void AddPosition(PositionVM pos)
        {
            Positions.Add(pos);
        }

        public PositionVM GetLastUncanceledPosition()
        {
            if (Positions != null)
            {
                return Positions.GetLastUncanceledPosition();
            }
            return null;
        }

        /// <summary>
        /// Overwrites the tax ID and rate of every tax entry of every position, cancelled ones
        /// included.
        /// </summary>
        public void SetTaxIDAllPositions(int pTaxID, decimal pTaxrate)
        {
            if (Positions != null)
            {
                if (Positions.Items != null)
                {
                    foreach (var pos in Positions.Items)
                    {
                        foreach (var tax in pos.Taxes.Items)
                        {
                            tax.TaxID = pTaxID;
                            tax.Rate = pTaxrate;
                        }
                    }
                }
            }
        }
    }
}
