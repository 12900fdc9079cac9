/*
 * Specialises taxable positions for item lines that have a unit price and a multiplier. After the
 * base constructors have run, SetValues stores the model and shows a quantity caption only for
 * multipliers other than 1 and -1. It also replaces the position text: the model's PositionText
 * wins, otherwise the item name is used, otherwise a fixed placeholder. ItemValue wraps the unit
 * price in a ValueVM on first read.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.AccountableItem;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position.General;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position.Abstract.Taxable;
using System.Windows;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position.Abstract.TaxableItem
{
    public abstract class ATaxableItemPositionVM : TaxablePositionVM, IConvertableViewModel<ATaxableItemPosition>
    {
        protected ATaxableItemPositionVM(ATaxableItemPosition pModel, ReceiptPositionListVM pOwner) : base(pModel, pOwner)
        {
            SetValues(pModel);
        }

        #region Model Part

        private ValueVM mValue;

        private decimal mMultiplier;

        private decimal mUnitPrice;

        /// <summary>
        /// Built once from Model.UnitPrice; later SetValues calls do not refresh it.
        /// </summary>
        public ValueVM ItemValue
        {
            get
            {
                if (mValue == null)
                {
                    mValue = new ValueVM(Model.UnitPrice);
                }
                return mValue;
            }

            set
            {
                mValue = value;
                ThrowPropertyChangedEvent("ItemValue");
            }
        }

        public ATaxableItemPosition Model { get; set; }

        private Visibility mMultiplierVisibility;

        public Visibility MultiplierVisibility
        {
            get { return mMultiplierVisibility; }
            set
            {
                mMultiplierVisibility = value;
                ThrowPropertyChangedEvent("MultiplierVisibility");
            }
        }

        private string mMultiplierCaption;

        public string MultiplierCaption
        {
            get { return mMultiplierCaption; }
            set
            {
                mMultiplierCaption = value;
                ThrowPropertyChangedEvent("MultiplierCaption");
            }
        }

        /// <summary>
        /// Runs after the position base has already set PositionText, so the fallback here replaces
        /// the type-name fallback with the item name. A null model returns before any caption or
        /// text changes.
        /// </summary>
        public void SetValues(ATaxableItemPosition pModel)
        {
            Model = pModel;
            if (Model == null)
            {
                return;
            }

            SetMultiplierCaption();

            if (string.IsNullOrEmpty(Model.PositionText))
            {
                PositionText = GeneratePositionText();
            }
            else
            {
                PositionText = Model.PositionText;
            }
        }

        /// <summary>
        /// Returns the placeholder when Model or Model.Item is null. An item whose name is null
        /// yields null.
        /// </summary>
        private string GeneratePositionText()
        {
            string tItemName = "kein Text";
            if (Model != null && Model.Item != null)
                tItemName = Model.Item.Name;
            return tItemName;
        }

        /// <summary>
        /// A multiplier of 3 with a unit price of 2.5 gives "3*2,50 €" under de-DE and shows the
        /// caption. For 1 and -1 the caption is hidden, but any text set by an earlier call stays.
        /// </summary>
        private void SetMultiplierCaption()
        {
            if (Model.Multiplier != 1 && Model.Multiplier != -1)
            {
                var tMultiplierAsText = Model.Multiplier.ToString() + "*" + Model.UnitPrice.ToString("C");
                MultiplierCaption = tMultiplierAsText;
                MultiplierVisibility = Visibility.Visible;
            }
            else
            {
                MultiplierVisibility = Visibility.Collapsed;
            }
        }

        #endregion Model Part

        #region Methods

        public ATaxableItemPosition ToDataTransferObject()
        {
            return Model;
        }

        #endregion Methods
    }
}
