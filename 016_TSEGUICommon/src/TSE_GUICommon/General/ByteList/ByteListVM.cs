/*
 * Shows a byte list as one ByteVM per byte and lets the user switch between hexadecimal, ASCII,
 * numeric and UTF-8 views. It copies the list to the clipboard in the chosen format and can colour
 * bytes by position or by value. Changing ViewStyle pushes the chosen style to every ByteVM.
 * GetContentAsString uses the same style for the copied text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection.Emit;
using System.Text;
using System.Windows.Media;
using TSE_GUICommon.General.List;
using CytaNex.Helper.ByteList;
using TSE_GUICommon.General.EnumSelection;
using System.Windows;


namespace TSE_GUICommon.General.ByteList
{
  using ByteList = CytaNex.Helper.ByteList.ByteList;

  public class ByteListVM : ListVM<ByteVM>, IConvertableViewModel<ByteList>
  {
    public ByteListVM(ByteList pModel)
    {
      this.SetValues(pModel);
      // Selecting hexadecimal here matches the default visibility each ByteVM sets in its
      // constructor.
      if (ViewStyle != null)
      {
        ViewStyle.SelectedItem = ByteListViewStyle.HexadecimalString;
      }
      
    }

    RelayCommand mCopyCommand;
    public RelayCommand CopyCommand
    {

            get
            {
                if (mCopyCommand == null)
                {
                    mCopyCommand = new RelayCommand(x => CopyCommandExecute(x), x => CopyCommandCanExecute(x));
                }
                return mCopyCommand;
            }


    }
    /// <summary>
    /// Nothing is copied when the model is missing or the formatted text is empty.
    /// </summary>
    private void CopyCommandExecute(object pObj)
    {
      if (this.Model != null)
      {
        string contentAsStr = this.GetContentAsString();
        if (!string.IsNullOrEmpty(contentAsStr))
        {
          System.Windows.Clipboard.SetText(contentAsStr);
        }
      }
    }

    /// <summary>
    /// Formats the whole model in the selected view style and falls back to hexadecimal when
    /// ViewStyle is null. UTF-8 decodes all bytes together, not byte by byte as the ByteVM items
    /// do. An enum value without a case throws.
    /// </summary>
    private string GetContentAsString()
    {
      if (this.Model == null)
      {
        return null;
      }
      if (ViewStyle == null)
      {
        return this.Model.ToHexadecimalString();
      }
      switch (this.ViewStyle.GetEnum())
      {
        case ByteListViewStyle.HexadecimalString:
          return this.Model.ToHexadecimalString();
        case ByteListViewStyle.Ascii:
          return this.Model.ToAsciiString();
        case ByteListViewStyle.Numeric:
          return this.Model.ToNumericString();
        case ByteListViewStyle.UTF8:
          return Encoding.UTF8.GetString(this.Model.ToArray());
        default:
          throw new ArgumentOutOfRangeException();
      }
    }

    private bool CopyCommandCanExecute(object pObj)
    {
        return Model != null;
    }

    EnumSelectionVM<ByteListViewStyle> mViewStyle;
    public EnumSelectionVM<ByteListViewStyle> ViewStyle
    {

      get
      {
        // Only the instance created here gets ViewStyleChangedHandler attached; a selection
        // assigned through the setter does not update the items.
        if (this.mViewStyle == null)
        {
          this.mViewStyle = new EnumSelectionVM<ByteListViewStyle>();
          mViewStyle.SelectedItemChanged += new ListVM<ByteListViewStyle>.SelectedItemChangedEvent(ViewStyleChangedHandler);
        }
        return this.mViewStyle;
      }

      set
      {
        this.mViewStyle = value;
        ThrowPropertyChangedEvent("ViewStyle");
      }
    }

    private void ViewStyleChangedHandler(object pSender, ListVM<ByteListViewStyle>.SelectedItemChangedEventArgs pArgs)
    {
      if (this.Items != null && this.ViewStyle != null)
      {
        foreach (ByteVM byteVM in this.Items)
        {
          byteVM.SetVisibilityByViewStyle(this.ViewStyle.GetEnum());  
        }
      }
    }

    public ByteList Model
    {

      get;
      set;

    }
    private Visibility mCopyCommandVisibility;
    /// <summary>
    /// Gets or sets the Visibility of the element CopyCommandText
    /// </summary>
    public Visibility CopyCommandVisibility
    {

      get
      {
        return this.mCopyCommandVisibility;
      }
      set
      {
        this.mCopyCommandVisibility = value;
        this.ThrowPropertyChangedEvent("CopyCommandVisibility");
      }

    }
    Visibility mLengthVisibility;
    /// <summary>
    /// Gets or sets the Visibility of the element LengthVisibility
    /// </summary>
    public Visibility LengthVisibility
    {

      get
      {
        return this.mLengthVisibility;
      }
      set
      {
        this.mLengthVisibility = value;
        this.ThrowPropertyChangedEvent("LengthVisibility");
      }

    }
    /// <summary>
    /// A null model becomes an empty ByteList. One ByteVM is appended per byte with Index counting
    /// from 0, so for bytes {0x10, 0x20} the items get Index 0 and 1.
    /// </summary>
    public void SetValues(ByteList pModel)
    {
      if (pModel == null)
      {
        pModel = new ByteList();
      }
      this.Model = pModel;

      long index = 0;
      foreach (byte b in this.Model)
      {
        ByteVM byteVM = new ByteVM(b) { Index = index++ };

        this.Add(byteVM);
      }
    }
    public ByteList ToDataTransferObject()
    {
      return this.Model;
    }

    public override string ToString()
    {
      if (this.Model != null)
      {
        return this.Model.ToString(35);
      }
      return "";


    }

    /// <summary>
    /// Colours by position: Color of item i is set when i is in pDif. For pDif {0, 2} and four
    /// items, items 0 and 2 change. Indexes past the end are ignored.
    /// </summary>
    public void SetColorByIndexes(List<int> pDif, System.Windows.Media.Color pColor)
    {
      if (pDif == null)
      {
        return;
      }
      if (this.Items != null)
      {
        for (int i = 0; i < this.Items.Count; i++)
        {
          if (pDif.Contains(i))
          {
            ByteVM tmpItem = this.Items[i];
            if (tmpItem != null)
            {
              tmpItem.Color = new SolidColorBrush(pColor);
            }

          }
        }
      }
    }

    /// <summary>
    /// Colours by value: Color2 is set on every item whose byte occurs anywhere in pBytes, so one
    /// value in pBytes can mark several positions.
    /// </summary>
    public void SetColorByValues(ByteList pBytes, System.Windows.Media.Color pColor)
    {
      if(this.Items == null || pBytes == null)
      {
        return;

      }
      foreach (ByteVM item in this.Items)
      {

          if(pBytes.Contains(item.Byte))
          {
            item.Color2 = new SolidColorBrush(pColor);
          }

      }

    }
  }
}
