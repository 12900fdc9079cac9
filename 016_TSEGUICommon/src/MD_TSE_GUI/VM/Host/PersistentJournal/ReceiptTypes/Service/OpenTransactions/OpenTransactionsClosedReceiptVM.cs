/*
 * Service receipt holding a collection of closed transaction numbers and a summary Text for
 * display. Text starts as a fixed message and changes only when SetText is called after
 * TransactionsClosed has been filled.
 */
using System.Collections.ObjectModel;

namespace MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.Service.OpenTransactions
{
   public class OpenTransactionsClosedReceiptVM : AServiceReceiptVM
   {
      private ObservableCollection<long> mTransactionsClosed;
      private string mText;

      public OpenTransactionsClosedReceiptVM()
      {
         this.Text = "No closed Transactions";
      }

      public string Text
      {
         get
         {
            return this.mText;
         }
         set
         {
            this.mText = value;
            this.ThrowPropertyChangedEvent("Text");
         }
      }

      /// <summary>
      /// With an empty collection the text is left as it was; for example, 3 entries give "3 closed
      /// transactions". Adding items does not update Text by itself.
      /// </summary>
      public void SetText()
      {
         if (this.TransactionsClosed.Count > 0)
         {
            this.Text = this.TransactionsClosed.Count.ToString() + " closed transactions";
         }
      }
      public ObservableCollection<long> TransactionsClosed
      {
         get
         {
            if (this.mTransactionsClosed == null)
            {
               this.mTransactionsClosed = new ObservableCollection<long>();
            }

            return this.mTransactionsClosed;
         }
         set
         {
            this.mTransactionsClosed = value;
            this.ThrowPropertyChangedEvent("TransactionsClosed");
         }
      }
   }
}
