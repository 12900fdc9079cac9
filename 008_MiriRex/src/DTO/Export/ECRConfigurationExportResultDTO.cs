/*
 * Holds the file written by a configuration export.
 */
using System.IO;
using MiriRex.DTO.Cashregister;

namespace MiriRex.DTO.Export
{
    public class ECRConfigurationExportResultDTO
    {
        public FileInfo OutputFile { get; set; }
    }
}
