/*
 * Represents one receipt type in the type filter, with a selection flag and a count of receipts of
 * that type that is shown in its caption.
 */
using System;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.List.Filter.ReceiptType
{
  public class ReceiptTypeFilterElementVM : ABaseVM
  {
    private string
      mCaption;

    private int
      mCount;

    private bool
      mIsSelected;

    /// <summary>
    /// Type must be set before SetCaption, which reads Type.Name. Elements start selected, so a
    /// newly added type hides nothing.
    /// </summary>
    public ReceiptTypeFilterElementVM(Type pType)
    {
      Type = pType;
      IsSelected = true;
      SetCaption();
    }

    public bool IsSelected
    {
      get
      {
        return mIsSelected;
      }
      set
      {
        mIsSelected = value;
        ThrowPropertyChangedEvent("IsSelected");
      }
    }

    void SetCaption()
    {
      // Every "VM" in the type name is removed: a type named SaleVM with Count 2 gives "Sale(2)".
      Caption = Type.Name.Replace("VM","") + "(" + Count + ")";
    }
    public int Count
    {
      get
      {
        return mCount;
      }
      set
      {
        mCount = value;
        SetCaption();
        ThrowPropertyChangedEvent("Count");
      }
    }

    public Type
      Type { get; set; }

    public string
      Caption
    {
      get
      {
        return mCaption;
      }
      set
      {
        mCaption = value;
        ThrowPropertyChangedEvent("Caption");
      }
    }
  }
}
