/*
 * Wraps one TSE firmware for display and sets a status message from whether a firmware file is
 * attached.
 */
using System.Windows.Media;
using CytaNex.Firmware;
using TSE_GUICommon.General;

namespace TSE_GUICommon.FirmwareUpdate.FW
{
  public class TSEFirmwareVM : ABaseVM, IConvertableViewModel<TSEFirmware>
  {

    public TSEFirmwareVM(TSEFirmware pModel)
    {
      this.SetValues(pModel);
    }
    SolidColorBrush mColor;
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
    string mMessage;
    public string Message
    {
      get
      {
        return this.mMessage;
      }
      set
      {
        this.mMessage = value;
        ThrowPropertyChangedEvent("Message");
      }
    }

    public TSEFirmware Model
    {

      get;
      set;

    }


    /// <summary>
    /// A null model becomes a new TSEFirmware. The message is "can be used" only when the model has
    /// a File.
    /// </summary>
    public void SetValues(TSEFirmware pModel)
    {
      if (pModel == null)
      {
        pModel = new TSEFirmware();
      }
      this.Model = pModel;
      if (this.Model.File == null)
      {
        this.Message = "No firmware-file available";
      }
      else
      {
        this.Message = "can be used";
      }
    }
    public TSEFirmware ToDataTransferObject()
    {
      return this.Model;
    }
  }
}
