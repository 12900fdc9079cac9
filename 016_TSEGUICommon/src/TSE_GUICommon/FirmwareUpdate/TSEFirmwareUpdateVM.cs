/*
 * Drives a firmware update of the owner's TSE. It lists the available firmwares, marks the one
 * currently installed, and runs the update with the selected entry's file. The result is wrapped
 * in Result for display.
 */
using System;
using System.IO;
using System.Windows;
using CytaNex.Commands.AdditionalCommands.FirmwareUpdate;
using CytaNex.Firmware;
using CytaNex.TSE;
using BribeLix;
using SwissbitTSE = BribeLix.BribelixTSE;
using BribeLix.FileInterpreter.WormInfo.Data;
using TSE_GUICommon.Commands.AdditionalCommands.FirmwareUpdate;
using TSE_GUICommon.FirmwareUpdate.FW;
using TSE_GUICommon.General;
using TSE_GUICommon.SpecificTSE;
using Helper_Versioning.DataTypes;

namespace TSE_GUICommon.FirmwareUpdate
{
  public class TSEFirmwareUpdateVM : ABaseVM
  {
    public ATSEVM Owner { get; set; }

    public TSEFirmwareUpdateVM(ATSEVM pTse)
    {
      Owner = pTse;
    }

    RelayCommand mDoUpdate;
    public RelayCommand DoUpdate
    {
      get
      {
        if (mDoUpdate == null)
        {
          mDoUpdate = new RelayCommand(x => DoUpdateExecute(x), x => DoUpdateCanExecute(x));
        }
        return mDoUpdate;
      }
    }

    /// <summary>
    /// Builds the parameter from the selected firmware file and runs the update on the owner's
    /// model. Any exception, including a missing owner, is shown in a message box and leaves Result
    /// unchanged.
    /// </summary>
    private void DoUpdateExecute(object pObj)
    {
      try
      {
        CytaNex.Commands.AdditionalCommands.FirmwareUpdate.FirmwareUpdateParameter tmpParameter = new CytaNex.Commands.AdditionalCommands.FirmwareUpdate.FirmwareUpdateParameter { FileInfo = this.GetSelectedFWFile() };
        CytaNex.Commands.AdditionalCommands.FirmwareUpdate.FirmwareUpdateResult tmpResult = Owner.Model.DoFirmwareUpdate(tmpParameter);
        Result = new FirmwareUpdateResultVM(tmpResult);
      }
      catch(Exception ex)
      {
        MessageBox.Show(ex.Message);
      }

    }

    FirmwareUpdateResultVM mResult;
    public FirmwareUpdateResultVM Result
    {
      get
      {
        // Until an update has run, a placeholder result built from null and set invisible is
        // returned, so bindings always get an object.
        if (mResult == null)
        {
          mResult = new FirmwareUpdateResultVM(null);
          mResult.SetInvisible();

        }
        return mResult;
      }
      set
      {
        mResult = value;
        ThrowPropertyChangedEvent("Result");
      }
    }

    /// <summary>
    /// Returns the file of the selected firmware, if any.
    /// </summary>
    /// <returns></returns>
    private FileInfo GetSelectedFWFile()
    {
      if (AvailableTSEFirmware == null || AvailableTSEFirmware.SelectedItem == null || AvailableTSEFirmware.SelectedItem.Model == null)
      {
        return null;
      }
      return AvailableTSEFirmware.SelectedItem.Model.File;
    }

    /// <summary>
    /// Enabled only when a firmware is selected and that firmware has a file, matching the case
    /// where GetSelectedFWFile returns non-null.
    /// </summary>
    private bool DoUpdateCanExecute(object pObj)
    {
      return AvailableTSEFirmware != null && AvailableTSEFirmware.SelectedItem != null && AvailableTSEFirmware.SelectedItem.Model != null && AvailableTSEFirmware.SelectedItem.Model.File != null;
    }

    TSEFirmwareListVM mAvailableTSEFirmware;
    public TSEFirmwareListVM AvailableTSEFirmware
    {
      get
      {
        // Built on first read from the model's available firmwares. While the owner or model is
        // missing, null is returned and nothing is cached, so a later read tries again.
        if (mAvailableTSEFirmware == null)
        {
          if (Owner == null || Owner.Model == null)
          {
            return null;
          }
          mAvailableTSEFirmware = new TSEFirmwareListVM(Owner.Model.GetAvailableFirmwares());
          ATSE atse = Owner.Model;

          // Only a BribelixTSE model is asked for its info; its firmware version selects and
          // highlights the matching list entry.
          if (atse is SwissbitTSE)
          {
            TSEInfoContent tmpInfoContent = ((SwissbitTSE)atse).GetBribelixInfo(false);
            if (tmpInfoContent != null && tmpInfoContent.Version != null)
            {
              mAvailableTSEFirmware.SelectCurrentVersion(tmpInfoContent.Version.Firmware);
            }
          }
        }
        return mAvailableTSEFirmware;
      }

      set
      {
        mAvailableTSEFirmware = value;
        ThrowPropertyChangedEvent("AvailableTSEFirmware");
      }
    }

    string mFile;
    public string File
    {
      get
      {
        return mFile;
      }
      set
      {
        mFile = value;
        ThrowPropertyChangedEvent("File");
      }
    }
  }
}
