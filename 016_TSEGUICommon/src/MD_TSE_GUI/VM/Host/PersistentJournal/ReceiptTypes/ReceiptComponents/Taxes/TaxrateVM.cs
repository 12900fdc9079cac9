/*
 * Represents one tax bucket of a position or total: an ID, a rate, a money value and a
 * classification. Value is the number that the list's sums, merges and sign reversal work on.
 */
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Taxes;
using TSE_GUICommon.General;

namespace MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.ReceiptComponents.Taxes
{
   public class TaxrateVM : ABaseVM
   {
      private decimal mRate;
      private decimal mValue;
      private int mTaxID;

      /// <summary>
      /// Copies TaxID, Rate and Value but not TaxClassification, so copies made by TaxrateListVM
      /// lose it. A null pOther throws.
      /// </summary>
      public TaxrateVM(TaxrateVM pOther)
      {
         this.TaxID = pOther.TaxID;
         this.Rate = pOther.Rate;
         this.Value = pOther.Value;
      }

      public TaxrateVM()
      {
      }

      /// <summary>
      /// Sets the classification but leaves Value at 0.
      /// </summary>
      public TaxrateVM(int pID, decimal pRate, TaxClassification pClass)
      {
         this.TaxID = pID;
         this.Rate = pRate;
         this.TaxClassification = pClass;
      }

      public int TaxID
      {
         get
         {
            return this.mTaxID;
         }
         set
         {
            this.mTaxID = value;
            this.ThrowPropertyChangedEvent("TaxID");
         }
      }
      public decimal Rate
      {
         get
         {
            return this.mRate;
         }
         set
         {
            this.mRate = value;
            this.ThrowPropertyChangedEvent("Rate");
         }
      }
      public decimal Value
      {
         get
         {
            return this.mValue;
         }
         set
         {
            this.mValue = value;
            this.ThrowPropertyChangedEvent("Value");
         }
      }

      public TaxClassification TaxClassification { get; set; }


      public override string ToString()
      {
         // For example, TaxID 1 and Value 2.50 give "T1 2.50"; Rate is not shown, and the value is
         // formatted with the current culture.
         return "T" + this.TaxID.ToString() + " " + this.Value.ToString();
      }

      /// <summary>
      /// Adds only Value; TaxID, Rate and classification of the two entries are not compared.
      /// </summary>
      public void Aggregate(TaxrateVM pTaxes)
      {
         this.Value += pTaxes.Value;
      }
   }
}
