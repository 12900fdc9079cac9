/*
 * Pre-data variant of the shared view model; it accepts only a PreDataInformation model and
 * inherits all of its text-line and logo handling.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General.PostPreDataInformation;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.General.PreAndPostData {
  public class ReceiptPreDataInformationsVM : APrePostDataInformationVM {
    public ReceiptPreDataInformationsVM(PreDataInformation modelPreDataInformation) : base(modelPreDataInformation) {
    }
  }
}
