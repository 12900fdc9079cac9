/*
 * Models one receipt position: text, quantity, unit price, a list of per-tax values and a Canceled
 * flag. Its money values live in the Taxes list, filled through AddValue, and the totals in
 * PositionListVM are read from that list, not from quantity times price. The Taxes getter creates
 * an empty list on first read, so reading Taxes never returns null.
 */
using MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.ReceiptComponents.Taxes;
using TSE_GUICommon.General;

namespace MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.ReceiptComponents.Positions
{
   public class PositionVM : ABaseVM
   {
      private TaxrateListVM mTaxes;
      private decimal mPricePerUnit;
      private string mPositionText;
      /// <summary>
      /// Backs Quantity, not a money amount.
      /// </summary>
      private decimal mAmount;

      /// <summary>
      /// The tax entries are duplicated by the TaxrateListVM(PositionVM) constructor, so the copy's
      /// Taxes can change without touching pOther. Canceled is not copied and stays false, and a
      /// null pOther throws when Quantity is read.
      /// </summary>
      public PositionVM(PositionVM pOther)
      {
         this.Taxes = new TaxrateListVM(pOther);
         this.Quantity = pOther.Quantity;
         this.PositionText = pOther.PositionText;
         this.PricePerUnit = pOther.PricePerUnit;
      }

      public PositionVM()
      {
         // A position created without an explicit quantity counts as one unit.
         this.Quantity = 1;
      }

      public decimal Quantity
      {
         get
         {
            return this.mAmount;
         }
         set
         {
            this.mAmount = value;
            this.ThrowPropertyChangedEvent("Quantity");
         }
      }
      public string PositionText
      {
         get
         {
            return this.mPositionText;
         }
         set
         {
            this.mPositionText = value;
            this.ThrowPropertyChangedEvent("PositionText");
         }
      }
      public decimal PricePerUnit
      {
         get
         {
            return this.mPricePerUnit;
         }
         set
         {
            this.mPricePerUnit = value;
            this.ThrowPropertyChangedEvent("PricePerUnit");
         }
      }
      public TaxrateListVM Taxes
      {
         get
         {
            if (this.mTaxes == null)
            {
               this.mTaxes = new TaxrateListVM();
            }

            return this.mTaxes;
         }
         set
         {
            this.mTaxes = value;
            this.ThrowPropertyChangedEvent("Taxes");
         }
      }
      public bool Canceled { get; set; }

      public override string ToString()
      {
         // A quantity of 0 is shown as 1; for example Quantity 0, text Coffee and a tax entry T1
         // 2.50 give "1x Coffee T1 2.50 " with a trailing space from the tax list.
         decimal lQuantity = this.Quantity == 0 ? 1 : this.Quantity;
         return lQuantity + "x " + this.PositionText + " " + this.Taxes;
      }

      public void ReverseAllValues()
      {
         // Negates the quantity and every tax value but leaves PricePerUnit unchanged; for example
         // Quantity 2 with T1 5 becomes -2 with T1 -5.
         this.Quantity *= -1;
         this.Taxes.ReverseValues();
      }

      public void AddValue(decimal pValue, int pTaxID, decimal pTaxrate)
      {
         if (this.Taxes == null)
         {
            this.Taxes = new TaxrateListVM();
         }

         // This goes through the list's single-item Add, not the private AddOrAggregateByTaxID
         // path, so two calls with the same TaxID leave two entries in this position.
         this.Taxes.Add(
            new TaxrateVM()
            {
               TaxID = pTaxID,
               Rate = pTaxrate,
               Value = pValue
            }
         );
      }
   }
}
