/*
 * Base for registration receipts: the constructor marks ReceiptMainType as Registration, IsClosed
 * tracks closure, and ToString appends a newline to the base text so subclass overrides can add
 * their own lines after it.
 */
using System;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General;

using ReceiptTypeEnum = Common_Journal.JournalModels.General.ReceiptTypeEnum;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Abstract
{
  [Serializable]
  public class ARegistrationReceipt : AReceipt
  {
    public ARegistrationReceipt()
    {
      ReceiptMainType = ReceiptTypeEnum.ReceiptMainType.Registration;
    }

    public bool IsClosed { get; set; }

    public override string ToString()
    {
      string result = base.ToString();
      result += "\n";
      return result;
    }
  }
}
