using System.Collections.Generic;
using MiriRex.DTO.SoftwareConfiguration;

namespace DALNETEC_Core.Service.ServiceContract
{
    /// <summary>
    /// Finds the devices used to move data to and from a register.
    /// </summary>
    public interface ICommunicationDeviceService
    {
        /// <summary>
        /// Gets the physical FAT32 formatted SD Card.
        /// </summary>
        /// <returns>The SDCardDevice's drive letter as string. Empty string if none found.</returns>
        string GetSDCardDevice();

        /// <summary>
        /// Returns the serial port number used to reach the register.
        /// </summary>
        int GetECRComportNumber();

        List<CommunicationMedium> GetMediums();
    }
}
