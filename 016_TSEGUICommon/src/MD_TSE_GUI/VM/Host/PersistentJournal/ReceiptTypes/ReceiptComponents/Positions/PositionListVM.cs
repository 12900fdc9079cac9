/*
 * Collects receipt positions and derives totals from their tax entries. GetAllTaxes merges every
 * position's tax list into one new list keyed by tax ID, and GetTotalSum adds up the values of
 * that merged list.
 */
using MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.ReceiptComponents.Taxes;
using TSE_GUICommon.General.List;

namespace MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.ReceiptComponents.Positions
{
   public class PositionListVM : ListVM<PositionVM>
   {
      /// <summary>
      /// A null argument or a null Items collection leaves this list unchanged; otherwise the other
      /// list's positions are appended in their order.
      /// </summary>
      public void AddPositions(PositionListVM pOther)
      {
         if (pOther != null && pOther.Items != null)
         {
            foreach (PositionVM lPosVM in pOther.Items)
            {
               this.Add(lPosVM);
            }
         }
      }

      /// <summary>
      /// The TaxrateListVM.Add overload copies each entry and merges entries that share a TaxID, so
      /// positions holding T1 10 and T1 5 yield one T1 15 entry and the positions keep their own
      /// values.
      /// </summary>
      public TaxrateListVM GetAllTaxes()
      {
         TaxrateListVM TaxRates = new TaxrateListVM();
         foreach (PositionVM lPosVM in Items)
         {
            TaxRates.Add(lPosVM.Taxes);
         }

         return TaxRates;
      }

      /// <summary>
      /// Canceled positions are counted too, since GetAllTaxes does not check Canceled.
      /// </summary>
      public decimal GetTotalSum()
      {
         return GetAllTaxes().GetTotalSum();
      }

      /// <summary>
      /// Returns the last position in list order that is not canceled and whose tax total is above
      /// zero; null if there is none.
      /// </summary>
      public PositionVM GetLastUncanceledPosition()
      {
         if (Items != null)
         {
            for (int i = Items.Count - 1; i >= 0; i--)
            {
               PositionVM lPosVM = Items[i];
               if (!lPosVM.Canceled && lPosVM.Taxes.GetTotalSum() > 0)
               {
                  return lPosVM;
               }
            }
         }

         return null;
      }
   }
}
