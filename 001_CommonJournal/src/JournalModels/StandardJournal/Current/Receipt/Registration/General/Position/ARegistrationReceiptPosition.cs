/*
 * Base class for receipt positions, holding number, text, cancel flag, clerk and timestamp.
 * Subclass copy constructors, such as the amount position's, chain into its copy constructor, and
 * Equals compares two positions by number, text and clerk.
 */
using System;
using System.Xml.Serialization;
using Common_Journal.JournalModels.General;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position
{
  /// <summary>
  /// XmlSerializer handles a derived type behind this base only if it is named here, so a new
  /// position subclass serialized through the base must be added to this list.
  /// </summary>
  [Serializable]
  [XmlInclude(typeof (PaymentChange.PaymentChangePosition))]
  [XmlInclude(typeof (ChargeDiscount.ChargeDiscountPosition))]
  [XmlInclude(typeof (Clerk.ClerkChangePosition))]
  [XmlInclude(typeof (Offert.PluOffertPosition))]
  [XmlInclude(typeof (PayinPayoutPosition.PayinPayoutPosition))]
  [XmlInclude(typeof (Plu.PluPosition))]
  [XmlInclude(typeof (Plu.LinkPluPosition))]
  [XmlInclude(typeof (Plu.PreparationPluPosition))]
  [XmlInclude(typeof (Return.ReturnPosition))]
  [XmlInclude(typeof (SubTotal.SubTotalPosition))]
  [XmlInclude(typeof (SubTotal.PartialReceiptPosition))]
  [XmlInclude(typeof (Table.TableChangePosition))]
  [XmlInclude(typeof (Table.TableOldBalance))]
  [XmlInclude(typeof (TakeOut.PluTakeOutPosition))]
  [XmlInclude(typeof (TakeOut.TakeOutPosition))]
  [XmlInclude(typeof (Tip.TipPosition))]
  [XmlInclude(typeof(Cancel.ACancelPosition))]
  [XmlInclude(typeof(Cancel.InstantCancelPosition))]
  [XmlInclude(typeof (Cancel.RegistrationReceiptCancelPosition))]
  [XmlInclude(typeof (Cancel.RowCancelPosition))]
  [XmlInclude(typeof (Cancel.TableCancelAfterBalancePosition))]
  public abstract class ARegistrationReceiptPosition
  {
    private int mPosition_number;

    /// <summary>
    /// Copies the clerk reference, cancel flag, text and number but leaves DateTime at its default;
    /// a null model throws.
    /// </summary>
    protected ARegistrationReceiptPosition(ARegistrationReceiptPosition pModel)
    {
      Clerk = pModel.Clerk;
      IsCanceled = pModel.IsCanceled;
      PositionText = pModel.PositionText;
      PositionNumber = pModel.PositionNumber;
    }

    protected ARegistrationReceiptPosition()
    {
    }

    public string PositionText { get; set; }

    public int PositionNumber
    {
      get { return mPosition_number; }

      set { mPosition_number = value; }
    }

    public bool IsCanceled { get; set; }

    public Common_Journal.JournalModels.General.Clerk Clerk { get; set; }

    public DateTime DateTime { get; set; }

    public override string ToString()
    {
      string result = "";
      result += "#" + PositionNumber + " " + PositionText + "\n";
      return result;
    }

    /// <summary>
    /// IsCanceled and DateTime are ignored, and a missing clerk compares as a null ID and name.
    /// Because this overload does not override object.Equals, collections using default equality
    /// never call it.
    /// </summary>
    public bool Equals(ARegistrationReceiptPosition pOther)
    {
      if (pOther == null) return false;
      return PositionNumber == pOther.PositionNumber
             && string.Equals(PositionText, pOther.PositionText)
             && Clerk?.ClerkID == pOther.Clerk?.ClerkID
             && Clerk?.ClerkName == pOther.Clerk?.ClerkName;
    }
  }
}
