/*
 * Wraps a TSE firmware list as a list of TSEFirmwareVM items. It can highlight and select the
 * entry whose version matches the firmware running on the device.
 */
using System;
using System.Windows.Media;
using CytaNex.Firmware;
using TSE_GUICommon.General;
using TSE_GUICommon.General.List;

namespace TSE_GUICommon.FirmwareUpdate.FW
{
  public class TSEFirmwareListVM : ListVM<TSEFirmwareVM>, IConvertableViewModel<TSEFirmwareList>
  {
    public TSEFirmwareListVM(TSEFirmwareList pModel)
    {
      this.SetValues(pModel);
    }

    public TSEFirmwareList Model
    {

      get;
      set;

    }


    /// <summary>
    /// A null model becomes an empty list. Items are appended one per firmware in the model's
    /// order.
    /// </summary>
    public void SetValues(TSEFirmwareList pModel)
    {
      if (pModel == null)
      {
        pModel = new TSEFirmwareList();
      }
      this.Model = pModel;
      foreach (TSEFirmware tmpAvailable in this.Model)
      {
        this.Add(new TSEFirmwareVM(tmpAvailable));
      }
    }
    public TSEFirmwareList ToDataTransferObject()
    {
      return this.Model;
    }

    /// <summary>
    /// Only the first item whose version equals pVersionFirmware is coloured yellow and selected.
    /// Without a match the colours and selection stay unchanged.
    /// </summary>
    public void SelectCurrentVersion(Helper_Versioning.DataTypes.SoftwareVersionNumber pVersionFirmware)
    {
      if(this.Items != null)
      {
        foreach (TSEFirmwareVM item in this.Items)
        {
          if(item != null && item.Model != null && item.Model.Version != null && item.Model.Version.Equals(pVersionFirmware))
          {
            item.Color = new SolidColorBrush(System.Windows.Media.Colors.Yellow);
            this.SelectedItem = item;
            break;
          }
        }
      }
      this.MarkHighestVersion();
    }

    private void MarkHighestVersion()
    {
    }

  }
}
