/*
 * Presents an item position on a receipt for binding. SetValues reads the wrapped PluPosition into
 * change-notifying properties: the item ID, the department name and ID, and the PluType as text.
 * It then passes the model on to the taxable item base. The side dish and cooking message lists
 * are built lazily from Model on first read and hidden when empty. ToDataTransferObject returns
 * the stored model itself, and the property setters shown here write only to the view model's
 * fields, not into that model.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.AccountableItems.Abstract;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.AccountableItems.Plu;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Plu;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position.Abstract.Taxable;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position.Abstract.TaxableItem;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position.CookingMessage;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position.Plu.Standard.SideDish;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position.Plu.Standard
{
    public class PluPositionVM : ATaxableItemPositionVM, IConvertableViewModel<PluPosition>
    {
        private long mItemNumber;
        private string mDepartmentGroupname;
        /// <summary>
        /// Cached child lists: null until the matching getter first runs, then kept until replaced
        /// through the setter, so a later SetValues does not rebuild them.
        /// </summary>
        private CookingMessagePositionListVM mCookingMessages;
        private SideDishPositionListVM mSideDishes;
        private long mDepartmentID;
        private string mPluTypeAsString;
        
        public PluPositionVM(PluPosition pModel, ReceiptPositionListVM pOwner) : base(pModel, pOwner)
        {
            SetValues(pModel);
        }

        public SideDishPositionListVM SideDishes
        {
            get
            {
                if (mSideDishes == null)
                {
                    // Built from the current Model, so the first read must come after SetValues;
                    // side dishes share this position's owner list.
                    mSideDishes = new SideDishPositionListVM(Model.SideDishes, Owner);
                    if (!mSideDishes.AnyItemsExist)
                    {
                        // An empty list is still returned, only made invisible.
                        mSideDishes.SetInvisible();
                    }
                }
                return mSideDishes;

            }

            set
            {
                mSideDishes = value;
                // Replacing the list raises a change notification; unlike the getter, it does not
                // hide an empty list.
                ThrowPropertyChangedEvent("SideDishes");
            }
        }

        public CookingMessagePositionListVM CookingMessages
        {
            get
            {
                if (mCookingMessages == null)
                {
                    // Unlike side dishes, cooking messages are built without the owner list; empty
                    // ones are hidden the same way.
                    mCookingMessages = new CookingMessagePositionListVM(Model.CookingMessages);
                    if (!mCookingMessages.AnyItemsExist)
                    {
                        mCookingMessages.SetInvisible();
                    }
                }
                return mCookingMessages;

            }

            set
            {
                mCookingMessages = value;
                ThrowPropertyChangedEvent("CookingMessages");
            }
        }

        public long ItemNumber
        {
            get { return mItemNumber; }
            set
            {
                mItemNumber = value;
                ThrowPropertyChangedEvent("ItemNumber");
            }
        }

        public long DepartmentID
        {
            get { return mDepartmentID; }
            set
            {
                mDepartmentID = value;
                ThrowPropertyChangedEvent("DepartmentID");
            }
        }

        public string DepartmentGroupname
        {
            get { return mDepartmentGroupname; }
            set
            {
                mDepartmentGroupname = value;
                ThrowPropertyChangedEvent("DepartmentGroupname");
            }
        }

        public PluPosition Model { get; set; }

        public void SetValues(PluPosition pModel)
        {
            // A null model becomes an empty PluPosition, and that substitute is also what reaches
            // base.SetValues.
            if (pModel == null)
            {
                pModel = new PluPosition();
            }

            Model = pModel;
            if (Model.Item != null)
            {
                // Assumes Item derives from AListItem; any other type throws an
                // InvalidCastException here.
                ItemNumber = ((AListItem)Model.Item).ID;
            }

            // Only an item of type Plu supplies department and PluType; for other items these
            // properties keep their earlier values.
            Common_Journal.JournalModels.Combined.StandardJournal.Current.General.AccountableItems.Plu.Plu plu = Model.Item as Common_Journal.JournalModels.Combined.StandardJournal.Current.General.AccountableItems.Plu.Plu;
            if (plu != null)
            {
                // Without a department, name and ID are left as they were rather than cleared.
                if (plu.BelongsToDepartment != null)
                {
                    DepartmentGroupname = ((AListItem)plu.BelongsToDepartment).Name;
                    DepartmentID = ((AListItem)plu.BelongsToDepartment).ID;
                }
                
                // PluType is stored as its ToString text.
                PluTypeAsString = plu.PluType.ToString();
            }
            // The base runs last, after the item-specific properties are filled.
            base.SetValues(pModel);
        }

        public string PluTypeAsString
        {
            get { return mPluTypeAsString; }
            set
            {
                mPluTypeAsString = value;
                ThrowPropertyChangedEvent("PluTypeAsString");
            }
        }

        public PluPosition ToDataTransferObject()
        {
            return Model;
        }

        public override string ToString()
        {
            // Falls back to the fixed text "No text" when PositionText is null or empty.
            if (!string.IsNullOrEmpty(PositionText))
            {
                return PositionText;
            }
            else
            {
                return "No text";
            }
        }
    }
}
