/*
 * Service receipt whose constructor sets the head caption; Serial, Time and TaxID are
 * auto-properties that do not call ThrowPropertyChangedEvent.
 */
namespace MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.Service.ERInit
{
   public class ERInitializedReceiptVM : AServiceReceiptVM
   {
      public ERInitializedReceiptVM() : base()
      {
         base.Head.TypeCaption = "ECR Initialized";
      }   
      public string Serial { get; set; }
      public string Time { get; set; }
      public string TaxID { get; set; }
   }
}
