/*
 * Shows a department sale record as a receipt position. The constructor passes the record and
 * owner to the taxable-item base and keeps the record in Model. For a non-null record it builds an
 * item number view model from the record's item ID and collapses both the inherited item-value
 * element and the department-group area. ItemID, DepartmentGroupVisibility and DepartmentGroupname
 * each raise a change notification when set.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.AccountableItems.Abstract;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Department;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position.Abstract.TaxableItem;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position.Plu.Elements;
using System.Windows;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position.DepartmentPosition
{
    using DepartmentPosition = Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Department.DepartmentPosition;
    /// <summary>
    /// Unlike the other position view models shown, this one does not implement
    /// IConvertableViewModel, so it has no SetValues or ToDataTransferObject.
    /// </summary>
    public class DepartmentPositionVM : ATaxableItemPositionVM
    {
        /// <summary>
        /// 
        /// </summary>
        public DepartmentPosition Model { get; set; }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="pModel"></param>
        /// <param name="pOwner"></param>
        public DepartmentPositionVM(DepartmentPosition pModel, ReceiptPositionListVM pOwner) : base(pModel, pOwner)
        {
            // Model is stored before the null check, so it stays null when null is passed in.
            Model = pModel;

            // With a null record the constructor stops here, leaving ItemID null and both
            // visibilities untouched.
            if (Model == null)
                return;

            // ItemID is only created when the record has an item; otherwise it stays null.
            if (pModel.Item != null)
                ItemID = new ItemNumberVM(pModel.Item.ID);
            // Hides the inherited item-value element for department positions.
            ItemValue.VMVisibility = System.Windows.Visibility.Collapsed;
            DepartmentGroupVisibility = Visibility.Collapsed;
        }

        /// <summary>
        /// 
        /// </summary>
        private ItemNumberVM mItemID;
        /// <summary>
        /// 
        /// </summary>
        public ItemNumberVM ItemID
        {
            get { return mItemID; }
            set
            {
                // Each setter below assigns and then notifies, with no check for an equal value.
                mItemID = value;
                ThrowPropertyChangedEvent("ItemID");
            }
        }

        /// <summary>
        /// 
        /// </summary>
        private Visibility mDepartmentGroupVisibility;
        /// <summary>
        /// 
        /// </summary>
        public Visibility DepartmentGroupVisibility
        {
            get { return mDepartmentGroupVisibility; }
            set
            {
                mDepartmentGroupVisibility = value;
                ThrowPropertyChangedEvent("DepartmentGroupVisibility");
            }
        }

        /// <summary>
        /// 
        /// </summary>
        private string mDepartmentGroupname;
        /// <summary>
        /// 
        /// </summary>
        public string DepartmentGroupname
        {
            get { return mDepartmentGroupname; }
            set
            {
                // Nothing in this class assigns this name, so it stays null unless set from
                // outside.
                mDepartmentGroupname = value;
                ThrowPropertyChangedEvent("DepartmentGroupname");
            }
        }
    }
}
