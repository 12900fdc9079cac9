/*
 * Clerk filter for the receipt list: the user picks whether to match by clerk number or by clerk
 * name, and the matching input field is shown while the other is collapsed. An event from the
 * filter-type selector drives that switch, so the handler must stay attached to whichever selector
 * is current. ToDataTransferObject and SetValues move the filter type, name, number and active
 * flag to and from a ClerkFilterDTO, and ApplyFilter hides receipts of other clerks.
 */
using System;
using System.Windows;
using GUI_Common_Journal.Common.EnumSelection;
using GUI_Common_Journal.Common.ListViewModel;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.List.Filter.Abstract;
using Common_Journal.JournalModels.Combined.StandardJournal.Current;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.JournalFilter;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.General;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.List.Filter.Clerk
{
   public class ClerkFilterVM : AFilterVM<ClerkFilterDTO>
   {
      public ReceiptListFilterVM Owner { get; set; }

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="pReceiptListFilterVM"></param>
      public ClerkFilterVM(ReceiptListFilterVM pReceiptListFilterVM)
         : base(new ClerkFilterDTO())
      {
         // Starts in number mode with clerk number 1 and an empty name; SetInputVisibility is
         // called directly because the handler is attached only after the selector is built, so no
         // change event sets the initial visibility.
         Owner = pReceiptListFilterVM;
         FilterType = new EnumSelectionVM<ClerkFilterType>(ClerkFilterType.ByClerkNumber);
         FilterType.SelectedItemChanged += SelectedFilterTypeChanged;
         SetInputVisibility();
         ClerkName = "";
         ClerkNumber = 1;
      }

      #region event functions
      private void SelectedFilterTypeChanged(object pPsender, ListVM<ClerkFilterType>.SelectedItemChangedEventArgs pSelectedItemChangedEventArgs)
      {
         SetInputVisibility();
      }
      #endregion

      #region private functions
      private void SetInputVisibility()
      {
         // Only ByClerkNumber shows the number input; every other filter type shows the name
         // input.
         if (FilterType.GetEnum() == ClerkFilterType.ByClerkNumber)
         {
            NumberInputVisibility = Visibility.Visible;
            NameInputVisibility = Visibility.Collapsed;
            return;
         }

         NumberInputVisibility = Visibility.Collapsed;
         NameInputVisibility = Visibility.Visible;
      }
      #endregion

      #region properties
      private Visibility mNameInputVisibility;
      public Visibility NameInputVisibility
      {
         get { return mNameInputVisibility; }
         set
         {
            mNameInputVisibility = value;
            ThrowPropertyChangedEvent("NameInputVisibility");
         }
      }

      private Visibility mNumberInputVisibility;
      public Visibility NumberInputVisibility
      {
         get { return mNumberInputVisibility; }
         set
         {
            mNumberInputVisibility = value;
            ThrowPropertyChangedEvent("NumberInputVisibility");
         }
      }

      private EnumSelectionVM<ClerkFilterType> mFilterType;
      public EnumSelectionVM<ClerkFilterType> FilterType
      {
         get { return mFilterType; }
         set
         {
            mFilterType = value;
            ThrowPropertyChangedEvent("FilterType");
         }
      }

      private int mClerkNumber;
      public int ClerkNumber
      {
         get { return mClerkNumber; }
         set
         {
            mClerkNumber = value;
            ThrowPropertyChangedEvent("ClerkNumber");
         }
      }

      private string mClerkName;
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

      #region conversion

      public override ClerkFilterDTO ToDataTransferObject()
      {
         // Writes into the same Model instance instead of a new DTO, so a caller that holds the
         // returned object also sees later conversions.
         Model.IsActive = FilterActive;
         Model.ClerkFilterType = FilterType.GetEnum();
         Model.ClerkName = ClerkName;
         Model.ClerkNumber = ClerkNumber;
         return Model;
      }

      /// <summary>
      /// Replaces Model and applies its stored values to the visible properties.
      /// </summary>
      public override void SetValues(ClerkFilterDTO pModel)
      {
         Model = pModel;
         FilterActive = pModel.IsActive;
         // The old selector is detached before it is replaced, so it no longer triggers visibility
         // updates; the new one is then attached, and SetInputVisibility runs directly because
         // building the new selector raises no change for this handler.
         FilterType.SelectedItemChanged -= SelectedFilterTypeChanged;
         FilterType = new EnumSelectionVM<ClerkFilterType>(pModel.ClerkFilterType);
         FilterType.SelectedItemChanged += SelectedFilterTypeChanged;
         SetInputVisibility();
         // A stored null name becomes empty, so ApplyFilter never calls ToLower on a null name.
         ClerkName = pModel.ClerkName ?? "";
         ClerkNumber = pModel.ClerkNumber;
      }

      #endregion

      #region filter functions
      /// <summary>
      /// This function hides all receipts whose clerk does not match the selected clerk
      /// </summary>
      public void ApplyFilter()
      {
         if (FilterActive)
         {
            // Works only on receipts that are still visible and only collapses them, so it narrows
            // what other filters left; Owner and Owner.Owner must be set.
            ReceiptListVM receiptListVM = Owner.Owner;
            var visibleReceipts = receiptListVM.GetVisibleItems();
            ClerkFilterType clerkFilterType = FilterType.GetEnum();
            foreach (AReceiptVM visibleReceiptVM in visibleReceipts)
            {
               // There is no default case, so a filter type other than ByName or ByClerkNumber
               // leaves every receipt as it is.
               switch (clerkFilterType)
               {
                  case ClerkFilterType.ByName:
                     // Case-insensitive comparison: "Anna" and "ANNA" match; a null clerk name on
                     // the receipt is treated as empty.
                     if (ClerkName.ToLower() != (visibleReceiptVM.Model.Header.ClerkInfo.ClerkName ?? "").ToLower())
                     {
                        visibleReceiptVM.VMVisibility = Visibility.Collapsed;
                     }
                     break;

                  case ClerkFilterType.ByClerkNumber:
                     // Needs an exact integer match: with ClerkNumber 1, a receipt whose clerk ID
                     // is 2 is hidden.
                     if (ClerkNumber != visibleReceiptVM.Model.Header.ClerkInfo.ClerkID)
                     {
                        visibleReceiptVM.VMVisibility = Visibility.Collapsed;
                     }
                     break;
               }
            }
         }
      }

      #endregion
   }
}
