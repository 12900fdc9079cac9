/*
 * Filters the receipt list by clerk, either by clerk number or by clerk name. The chosen mode
 * lives in an enum selection whose change event toggles which of the two input fields is visible.
 * ToDataTransferObject and SetValues copy mode, name, number and the active flag between these
 * properties and a ClerkFilterDTO. ApplyFilter collapses each receipt in the owner's owner's
 * visible list whose header clerk does not match.
 */
using System;
using System.Windows;
using Common_Journal.JournalModels.StandardJournal.Current.JournalFilter;
using GUI_Common_Journal.Common.EnumSelection;
using GUI_Common_Journal.Common.ListViewModel;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.List.Filter.Abstract;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.List.Filter.Clerk
{
    public class ClerkFilterVM : AFilterVM<ClerkFilterDTO>
    {
        #region fields

        private Visibility mNameInputVisibility;
        private Visibility mNumberInputVisibility;
        private EnumSelectionVM<ClerkFilterType> mFilterType;
        private int mClerkNumber;
        private string mClerkName;
        private ReceiptListFilterVM mOwner;

        #endregion

        public ClerkFilterVM(ReceiptListFilterVM pReceiptListFilterVM)
            : base(new ClerkFilterDTO())
        {
            mOwner = pReceiptListFilterVM;

            // FilterType has to exist before SetInputVisibility reads it. Defaults are number
            // mode, an empty name and clerk number 1.
            FilterType = new EnumSelectionVM<ClerkFilterType>(ClerkFilterType.CLERK_NUMBER);
            FilterType.SelectedItemChanged += SelectedFilterTypeChanged;
            SetInputVisibility();

            ClerkName = "";
            ClerkNumber = 1;
        }

        #region properties

        public ReceiptListFilterVM Owner
        {
            get { return mOwner; }
            set { mOwner = value; }
        }

        public Visibility NameInputVisibility
        {
            get { return mNameInputVisibility; }
            set
            {
                mNameInputVisibility = value;
                ThrowPropertyChangedEvent("NameInputVisibility");
            }
        }

        public Visibility NumberInputVisibility
        {
            get { return mNumberInputVisibility; }
            set
            {
                mNumberInputVisibility = value;
                ThrowPropertyChangedEvent("NumberInputVisibility");
            }
        }

        public EnumSelectionVM<ClerkFilterType> FilterType
        {
            get { return mFilterType; }
            set
            {
                mFilterType = value;
                ThrowPropertyChangedEvent("FilterType");
            }
        }

        public int ClerkNumber
        {
            get { return mClerkNumber; }
            set
            {
                mClerkNumber = value;
                ThrowPropertyChangedEvent("ClerkNumber");
            }
        }

        public string ClerkName
        {
            get { return mClerkName; }
            set
            {
                mClerkName = value;
                ThrowPropertyChangedEvent("ClerkName");
            }
        }

        #endregion

        #region private methods

        /// <summary>
        /// Runs on each change of the selected filter type.
        /// </summary>
        private void SelectedFilterTypeChanged(object pPsender, ListVM<ClerkFilterType>.SelectedItemChangedEventArgs pSelectedItemChangedEventArgs)
        {
            SetInputVisibility();
        }

        /// <summary>
        /// Only number mode shows the number input; every other filter type, by-name included,
        /// shows the name input instead.
        /// </summary>
        private void SetInputVisibility()
        {
            var x = FilterType.GetEnum();
            if (x == ClerkFilterType.CLERK_NUMBER)
            {
                NumberInputVisibility = Visibility.Visible;
                NameInputVisibility = Visibility.Collapsed;
            }
            else
            {
                NumberInputVisibility = Visibility.Collapsed;
                NameInputVisibility = Visibility.Visible;
            }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Writes into the existing Model and returns that same instance rather than a new DTO.
        /// </summary>
        public override ClerkFilterDTO ToDataTransferObject()
        {
            Model.IsActive = FilterActive;
            Model.ClerkFilterType = FilterType.GetEnum();
            Model.ClerkName = ClerkName;
            Model.ClerkNumber = ClerkNumber;
            return Model;
        }

        /// <summary>
        /// Stores the model and applies its stored values to the visible properties.
        /// </summary>
        public override void SetValues(ClerkFilterDTO pModel)
        {
            Model = pModel;
            FilterActive = pModel.IsActive;
            // The handler moves from the old selection to the new one, so the replaced selection
            // no longer updates the input visibility. A null name in the model becomes an empty
            // string; pModel itself must not be null.
            FilterType.SelectedItemChanged -= SelectedFilterTypeChanged;
            FilterType = new EnumSelectionVM<ClerkFilterType>(pModel.ClerkFilterType);
            FilterType.SelectedItemChanged += SelectedFilterTypeChanged;
            SetInputVisibility();
            ClerkName = pModel.ClerkName ?? "";
            ClerkNumber = pModel.ClerkNumber;
        }

        public void ApplyFilter()
        {
            if (!FilterActive)
                return;

            var lReceipts = Owner.Owner.GetVisibleItems();
            // The mode is read once, so every receipt is tested the same way. Both cases read the
            // receipt header's ClerkInfo, so it must be present.
            var filterType = FilterType.GetEnum();
            foreach (var r in lReceipts)
            {
                switch (filterType)
                {
                    case ClerkFilterType.BY_NAME:
                        var name = ClerkName;
                        // The name is compared without regard to case, so "Anna" matches "anna";
                        // a missing clerk name on the receipt counts as empty.
                        if (name.ToLower() != (r.Model.Header.ClerkInfo.ClerkName ?? "").ToLower())
                        {
                            //remove the receipt from the view
                            r.VMVisibility = Visibility.Collapsed;
                        }
                        break;
                    // Exact ID comparison: with the default number 1, a receipt whose clerk ID is
                    // 3 is collapsed. A filter type with no case here leaves every receipt
                    // untouched, and matching receipts are never made visible again.
                    case ClerkFilterType.CLERK_NUMBER:
                        var number = ClerkNumber;
                        if (number != r.Model.Header.ClerkInfo.ClerkID)
                        {
                            //remove the receipt from the view
                            r.VMVisibility = Visibility.Collapsed;
                        }
                        break;
                }
            }
        }
        #endregion
    }
}
