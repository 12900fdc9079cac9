/*
 * Post-data variant of the shared base view model; it takes a PostDataInformation model and adds
 * no behavior of its own.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General.PostPreDataInformation;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.General.PreAndPostData {
  public class ReceiptPostDataInformationsVM : APrePostDataInformationVM {
    public ReceiptPostDataInformationsVM(PostDataInformation pModel) : base(pModel) {
    }
  }
}
