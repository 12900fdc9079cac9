/*
 * Holds one byte for display, with cached text forms in hexadecimal, ASCII, decimal and UTF-8. It
 * has one visibility flag per form, set by SetVisibilityByViewStyle so that only one is visible.
 * It has two brushes, Color (default light green) and Color2 (default white), so a byte can carry
 * two independent highlights.
 */
using System;
using System.Text;
using System.Windows.Media;

namespace TSE_GUICommon.General.ByteList
{
  public class ByteVM : ABaseVM
  {
    /// <summary>
    /// Starts with only the hexadecimal form visible.
    /// </summary>
    public ByteVM(byte pByte)
    {
      Color = new SolidColorBrush(System.Windows.Media.Colors.LightGreen);
      Byte = pByte;
      Color2 = new SolidColorBrush(System.Windows.Media.Colors.White);
      HexVisibility = System.Windows.Visibility.Visible;
      AsciiVisibility = System.Windows.Visibility.Collapsed;
      NumericVisibility = System.Windows.Visibility.Collapsed;
      UTF8Visibility = System.Windows.Visibility.Collapsed;
    }


    public long Index
    {
      get;
      set;
    }


    SolidColorBrush mColor;
    /// <summary>
    /// Gets or sets the ARGB color of the byte.
    /// </summary>
    public SolidColorBrush Color
    {
      get
      {
        return this.mColor;
      }
      set
      {
        this.mColor = value;
        ThrowPropertyChangedEvent("Color");
      }
    }


    string mAsAscii;
    public string AsAscii
    {
      get
      {
        // Computed on first read and cached while non-empty; the setter replaces the cached text.
        // ASCIIEncoding decodes a byte above 0x7F as '?'. A control character also becomes "?", so
        // 0x0A shows as "?" and 0x41 as "A".
        if (string.IsNullOrEmpty(this.mAsAscii))
        {
          byte[] bytes = new byte[] { this.Byte };
          string asciiStr = new System.Text.ASCIIEncoding().GetString(bytes);
          for (int i = 0; i < asciiStr.Length; i++)
          {
            char tmpChar = asciiStr[i];
            if (char.IsControl(tmpChar))
            {
              this.mAsAscii = "?";
            }
            else
            {

              this.mAsAscii += tmpChar;
              break;
            }
          }

        }
        return this.mAsAscii;
      }
      set
      {
        this.mAsAscii = value;
        ThrowPropertyChangedEvent("AsAscii");
      }
    }

    string mAsHex;
    public string AsHex
    {
      get
      {
        // BitConverter gives two uppercase hex digits for one byte, e.g. 10 gives "0A". The result
        // is cached after the first read.
        if (string.IsNullOrEmpty(this.mAsHex))
        {
          byte[] bytes = new byte[] { this.Byte };
          this.mAsHex = BitConverter.ToString(bytes);
        }
        return this.mAsHex;
      }
      set
      {
        this.mAsHex = value;
        ThrowPropertyChangedEvent("AsHex");
      }
    }

    byte mB;
    public byte Byte
    {
      get
      {
        return this.mB;
      }
      set
      {
        this.mB = value;
        ThrowPropertyChangedEvent("Byte");
      }
    }
    System.Windows.Visibility mAsciiVisibility;
    public System.Windows.Visibility AsciiVisibility
    {
      get
      {
        return this.mAsciiVisibility;
      }
      set
      {
        this.mAsciiVisibility = value;
        ThrowPropertyChangedEvent("AsciiVisibility");
      }
    }

    System.Windows.Visibility mHexVisibility;
    public System.Windows.Visibility HexVisibility
    {
      get
      {
        return this.mHexVisibility;
      }
      set
      {
        this.mHexVisibility = value;
        ThrowPropertyChangedEvent("HexVisibility");
      }
    }

    SolidColorBrush mColor2;
    /// <summary>
    /// Gets or sets the ARGB color of the byte.
    /// </summary>
    public SolidColorBrush Color2
    {
      get
      {
        return this.mColor2;
      }
      set
      {
        this.mColor2 = value;
        ThrowPropertyChangedEvent("Color2");
      }
    }

    /// <summary>
    /// Collapses all four forms first, so exactly one is visible afterwards. A style without a case
    /// throws after all forms were collapsed.
    /// </summary>
    public void SetVisibilityByViewStyle(ByteListViewStyle pViewStyle)
    {
      this.HexVisibility = System.Windows.Visibility.Collapsed;
      this.AsciiVisibility = System.Windows.Visibility.Collapsed;
      this.NumericVisibility = System.Windows.Visibility.Collapsed;
      this.UTF8Visibility = System.Windows.Visibility.Collapsed;
      switch (pViewStyle)
      {
        case ByteListViewStyle.HexadecimalString:
          this.HexVisibility = System.Windows.Visibility.Visible;
          break;
        case ByteListViewStyle.Ascii:
          this.AsciiVisibility = System.Windows.Visibility.Visible;
          break;
        case ByteListViewStyle.Numeric:
          this.NumericVisibility = System.Windows.Visibility.Visible;
          break;
        case ByteListViewStyle.UTF8:
          this.UTF8Visibility = System.Windows.Visibility.Visible;
          break;
        default:
          throw new ArgumentOutOfRangeException("pViewStyle", pViewStyle, null);
      }
    }

    System.Windows.Visibility mNumericVisibility;
    public System.Windows.Visibility NumericVisibility
    {
      get
      {
        return this.mNumericVisibility;
      }
      set
      {
        this.mNumericVisibility = value;
        ThrowPropertyChangedEvent("NumericVisibility");
      }
    }

    string mNumeric;
    public string Numeric
    {
      get
      {
        // Right-aligns the decimal value to three characters with leading spaces: 7 gives "  7",
        // 42 gives " 42" and 255 stays "255". The result is cached after the first read.
        if (string.IsNullOrEmpty(this.mNumeric))
        {
          this.mNumeric = this.Byte.ToString();
          if (this.mNumeric.Length < 3)
          {
            string padding = "";
            for (int i = this.mNumeric.Length; i < 3; i++)
            {
              padding += " ";
            }
            this.mNumeric = padding + this.mNumeric;
          }
        }
        return mNumeric;

      }
      set
      {
        mNumeric = value;
        ThrowPropertyChangedEvent("Numeric");
      }
    }
    System.Windows.Visibility mUtf8Visibility;
    public System.Windows.Visibility UTF8Visibility
    {
      get
      {
        return this.mUtf8Visibility;
      }
      set
      {
        this.mUtf8Visibility = value;
        ThrowPropertyChangedEvent("UTF8Visibility");
      }
    }


    string mAsUtf8;
    public string AsUTF8
    {
      get
      {
        // A single byte above 0x7F is not valid UTF-8 on its own, so UTF8Encoding yields the
        // replacement character, which is shown as is. Control characters become "?", and the
        // result is cached like AsAscii.
        if (string.IsNullOrEmpty(this.mAsUtf8))
        {
          byte[] bytes = new byte[] { this.Byte };
          string utf8Str = new System.Text.UTF8Encoding().GetString(bytes);
          for (int i = 0; i < utf8Str.Length; i++)
          {
            char tmpChar = utf8Str[i];
            if (char.IsControl(tmpChar))
            {
              this.mAsUtf8 = "?";
            }
            else
            {

              this.mAsUtf8 += tmpChar;
              break;
            }
          }

        }
        return this.mAsUtf8;
      }
      set
      {
        this.mAsUtf8 = value;
        ThrowPropertyChangedEvent("AsUTF8");
      }
    }
  }
}
