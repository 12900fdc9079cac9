/*
 * Holds two timestamps, LastEdit and LastDataIntegration, plus a DALNETECVersion string for a cash
 * register.
 */
using System;

namespace MiriRex.DTO.Cashregister.DALNETECMetadata
{
    public class DALNETECMetadata
    {
        public DateTime LastEdit            { get; set; }
        public DateTime LastDataIntegration { get; set; }
        public string DALNETECVersion { get; set; }
    }
}
