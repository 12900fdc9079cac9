/*
 * View model for a standard PLU receipt position. It keeps the typed PluPosition, copies the
 * item's ID and group name into bindable properties, and passes the model on to the taxable-item
 * base. Side dishes and cooking messages become list view models only when first read, and each
 * list is hidden at once if it has no entries. ToString returns the position text.
 */
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Plu;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Position.Abstract.TaxableItem;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Position.CookingMessage;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Position.Plu.Standard.SideDish;
using PluItem = Common_Journal.JournalModels.StandardJournal.Current.General.AccountableItems.Plu.Plu;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Position.Plu.Standard
{
    public class PluPositionVM : ATaxableItemPositionVM, IConvertableViewModel<PluPosition>
    {
        private long mItemNumber;
        private string mDepartmentGroupname;
        private CookingMessagePositionListVM mCookingMessages;
        private SideDishPositionListVM mSideDishes;

        /// <summary>
        /// SetValues runs after the base constructor, so a null pModel is swapped for an empty
        /// PluPosition only for this class's Model and for the later base.SetValues call.
        /// </summary>
        public PluPositionVM(PluPosition pModel, ReceiptPositionListVM pOwner) : base(pModel, pOwner)
        {
            SetValues(pModel);
        }

        public SideDishPositionListVM SideDishes
        {
            get
            {
                if(mSideDishes == null)
                {
                    // Built on first read with this position's Owner, and hidden at once if it has
                    // no entries.
                    mSideDishes = new SideDishPositionListVM(Model.SideDishes, Owner);
                    if (!mSideDishes.AnyItemsExists())
                    {
                        mSideDishes.SetInvisible();
                    }
                }
                return mSideDishes;
            }

            set
            {
                // A list assigned here is used as given; the empty check only applies to lists
                // that the getter builds.
                mSideDishes = value;
                ThrowPropertyChangedEvent("SideDishes");
            }
        }

        public CookingMessagePositionListVM CookingMessages
        {
            get
            {
                if (mCookingMessages == null)
                {
                    // Unlike the side dish list, this one is built without an owner.
                    mCookingMessages = new CookingMessagePositionListVM(Model.CookingMessages);
                    if(!mCookingMessages.AnyItemsExists())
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

        public string DepartmentGroupname
        {
            get { return mDepartmentGroupname; }
            set
            {
                mDepartmentGroupname = value;
                ThrowPropertyChangedEvent("DepartmentGroupname");
            }
        }

        private string GetDepartmentGroupName()
        {
            // A null Item, or an item of another type, yields an empty group name.
            PluItem plu = Model.Item as PluItem;
            if(plu != null)
            {
                return plu.BelongsToGroupName;
            }
            return "";
        }

        public PluPosition Model { get; set; }

        public void SetValues(PluPosition pModel)
        {
            if (pModel == null)
            {
                pModel = new PluPosition();
            }
            // Lists already built by SideDishes or CookingMessages are not rebuilt for a new
            // model.
            Model = pModel;
            // Without an item, ItemNumber keeps its earlier value, which is 0 on the first call.
            if (Model.Item != null)
            {
                ItemNumber = pModel.Item.ID;
            }
            DepartmentGroupname = GetDepartmentGroupName();
            base.SetValues(pModel);
        }

        public PluPosition ToDataTransferObject()
        {
            // Returns the held instance; ItemNumber and DepartmentGroupname are not written back.
            return Model;
        }

        public override string ToString()
        {
            return PositionText;
        }
    }
}
