/*
 * Finds where the cash register's data can be exchanged: a removable drive, taken from
 * configuration or found by scanning drives for register data or a Swissbit TSE, or the COM port
 * reported by the COM driver factory. It also supplies the fixed list of supported communication
 * media and can test whether a medium of a given kind is present. Configuration comes from the
 * service factory singleton, and drive checks are done by static helpers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using DALNETEC_ComWrapper;
using MiriRex.DTO.SoftwareConfiguration;
using MiriRex.Enum;
using MiriRex.Enum.SoftwareSwitches;
using DALNETEC_Core.Service.Helper;
using DALNETEC_Core.Service.ServiceContract;
using DALNETEC_ECRWrapper;
using BribeLix.Helper;

namespace DALNETEC_Core.Service {
  public class CommunicationDeviceService: AService , ICommunicationDeviceService {

    #region Constructor

    public CommunicationDeviceService(): base("CommunicationDeviceService") {
    }

    #endregion


    #region public Methods

    public string GetSDCardDevice() {
      var deviceConfig = ServiceFactory.Instance.SoftwareConfigurationService.GetSoftwareConfiguration()
                                       .DeviceConfiguration;

      string resultDevice;

      // A configured drive is used as it is, without checking its contents, only when detection is
      // not Auto and a non-blank path is set. In every other case the drives are scanned.
      if ( deviceConfig != null && deviceConfig.SDDeviceDetection != ECRConfigurationSwitches.ManualAuto.Auto &&
          !string.IsNullOrWhiteSpace(deviceConfig.SDDevice))
      {
        resultDevice = deviceConfig.SDDevice;
      }
      else
      {
        // This throws when no matching drive exists, and the exception propagates out of
        // GetSDCardDevice.
        resultDevice = FindSDCardDevice();

        // The scan also accepts a TSE drive, so a drive matched only as a TSE, with no register
        // data, ends up as an empty string here.
        if ( !CheckECRData(resultDevice) ) {
          resultDevice = "";
        }
      }

      return resultDevice;
    }

    public int GetECRComportNumber()
    {
      return ComDriverFactory.Instance.FindActualComPort();
    }

    public List<CommunicationMedium> GetMediums() {
      return GetAllMediums();
    }

    #endregion

    #region private Methods

    bool FindMedium(ECRCommunicationMedium pAsEnum ) {
      switch ( pAsEnum ) {
        case ECRCommunicationMedium.ExternalMedium:
          return this.CheckIfRemovableDriveExists();
        case ECRCommunicationMedium.Com:
          return this.CheckIfComportExists();
        default:
          // Any medium other than the two handled here is rejected.
          throw new ArgumentOutOfRangeException("pAsEnum");
      }
    }

    bool CheckIfComportExists() {
      var found = SerialPort.GetPortNames();

      var ret = false;
      if ( found.Length > 0 ) {
        ret = true;
      }

      return ret;
    }

    bool CheckIfRemovableDriveExists() {
      var drives = DriveInfo.GetDrives();

      foreach(var drive in drives) {
        // Unlike the scan in FindSDCardDevice, a removable drive counts here even when it is not
        // ready, such as a card reader with no card in it.
        if (drive.DriveType == DriveType.Removable) {
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Builds a new list on each call, with the external medium first and the serial port second.
    /// </summary>
    static List<CommunicationMedium> GetAllMediums() {

      var buffer = new List<CommunicationMedium>();

      var sdCard = new CommunicationMedium {
        AsEnum = ECRCommunicationMedium.ExternalMedium,
        Name = "Externes Speichermedium",
        Descripion = "Kommunikation mit der Kasse über eine externes Speichermedium wie z. B. SD-Karte oder USB-Stick",
        DescripionLong = "",
        IconPath = "pack://application:,,,/Image/SD-Karte-01.png",
        PossibleDirection = FileTransferDirection.IncomingAndOutgoing
      };
      buffer.Add(sdCard);

      var serial = new CommunicationMedium {
        Name = "Serielle / USB Schnittstelle (nur Sampos)",
        AsEnum = ECRCommunicationMedium.Com,
        Descripion =
          "Über die serielle Schnittstelle kann die Kasse lediglich programmiert werden. Falls sie das Fiskal-Journal benötigen, nutzen Sie bitte das externe Medium der Kasse.",
        DescripionLong = "",
        IconPath = "pack://application:,,,/Image/Serieller Port-01.png",
        PossibleDirection = FileTransferDirection.IncomingAndOutgoing
      };
      buffer.Add(serial);

      return buffer;
    }

    static string FindSDCardDevice() {
      var drives = DriveInfo.GetDrives();
      List<string> removableDrives = new List<string>();

      // Collects the root names of removable drives that are ready, in the order the system
      // reports them.
      foreach ( var driveInfo in drives ) {
        if ( driveInfo.DriveType == DriveType.Removable ) {
          if ( driveInfo.IsReady ) {
            removableDrives.Add(driveInfo.Name);
          }
        }
      }

      // Returns the first collected drive that holds register data or is a TSE, so when two cards
      // match, the earlier one wins.
      foreach (var removableDrive in removableDrives) {
        if (CheckECRData(removableDrive)  ||
            CheckIsTSE(removableDrive)) {
          return removableDrive;
        }
      }

      throw new Exception("No SD-Card with ECR-Data found");
    }

    static bool CheckIsTSE(string pS) {
      return SwissbitTSEDetector.IsSwissbitTSE(pS);
    }

    static bool CheckECRData(string pS) {
      return ECRDataFinder.FindFromDirectory(pS);
    }

    #endregion
  }
}
