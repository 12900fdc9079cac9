/*
 * Holds tax entries and provides what the position and receipt models use: copying a position's
 * entries, merging another list by TaxID, negating values, summing them and building a display
 * string. Copying and merging add new TaxrateVM instances, so the entries of the list or position
 * passed in are not stored in this list.
 */
using MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.ReceiptComponents.Positions;
using TSE_GUICommon.General.List;

namespace MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.ReceiptComponents.Taxes
{
   public class TaxrateListVM : ListVM<TaxrateVM>
   {
      /// <summary>
      /// A null pOther, Taxes or Items yields an empty list. Entries are copied one by one without
      /// merging, so duplicate TaxIDs stay separate.
      /// </summary>
      public TaxrateListVM(PositionVM pOther)
      {
         if (pOther == null || pOther.Taxes == null || pOther.Taxes.Items == null)
         {
            return;
         }
         foreach (TaxrateVM lTaxrate in pOther.Taxes.Items)
         {
            this.Add(new TaxrateVM(lTaxrate));
         }
      }

      public TaxrateListVM()
      {
      }

      public override string ToString()
      {
         string lString = "";
         foreach (TaxrateVM lTax in this.Items)
         {
            lString += lTax + " ";
         }

         return lString;
      }

      /// <summary>
      /// Example: if this list holds T1 10 and the argument holds T1 5 and T2 3, this list
      /// afterwards holds T1 15 and a new T2 3 entry.
      /// </summary>
      public void Add(TaxrateListVM positionVMTaxes)
      {
         if (positionVMTaxes != null && positionVMTaxes.Items != null)
         {
            foreach (TaxrateVM lTax in positionVMTaxes.Items)
            {
               this.AddOrAggregateByTaxID(new TaxrateVM(lTax));
            }
         }
      }

      /// <summary>
      /// Only the first entry with a matching TaxID absorbs the value. The incoming entry's Rate
      /// and TaxClassification are dropped when it is merged.
      /// </summary>
      private void AddOrAggregateByTaxID(TaxrateVM pTaxes)
      {
         TaxrateVM lTax = GetByTaxID(pTaxes.TaxID);
         if (lTax == null)
         {
            this.Add(pTaxes);
            return;
         }

         lTax.Aggregate(pTaxes);
      }

      private TaxrateVM GetByTaxID(int pTaxesTaxID)
      {
         foreach (TaxrateVM lTax in this.Items)
         {
            if (lTax.TaxID == pTaxesTaxID)
            {
               return lTax;
            }
         }

         return null;
      }

      public void ReverseValues()
      {
         foreach (TaxrateVM lTax in this.Items)
         {
            lTax.Value *= -1;
         }
      }

      public decimal GetTotalSum()
      {
         decimal lSum = 0;
         foreach (TaxrateVM lTax in this.Items)
         {
            lSum += lTax.Value;
         }

         return lSum;
      }
   }
}
