/*
 * Outcome of an export: date, directory, format name and version, and the exported files, which
 * are left out of XML serialization.
 */
using Common_Journal.General;
using System;
using System.Xml.Serialization;

namespace MiriRex.DTO.Export
{
    [Serializable]
    public class ExportResult
    {
        public DateTime ExportDate { get; set; }

        [XmlIgnore]
        public FileInfoList ExportFiles { get; set; }

        public string ExportDirectory { get; set; }

        public string FormatName { get; set; }

        public string FormatVersion { get; set; }
    }
}
