/*
 * Exports a cash register configuration to a file in a chosen format and lists the formats a
 * caller may choose. Export switches on the parameter's format. Excel is handed to
 * Config2ExcelConverter, and the returned FileInfo is stored as the result's output file. PDF and
 * any other value throw instead. GetFormats builds a fresh list that holds only the Excel entry,
 * so every format it offers is one that Export can serve.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MiriRex.DTO.Export;
using MiriRex.Enum.SoftwareSwitches;
using DALNETEC_Core.Service.Configuration;
using DALNETEC_Core.Service.Configuration.Export;
using DALNETEC_Core.Service.ServiceContract;

// ReSharper disable once CheckNamespace
namespace DALNETEC_Core.Service.Configuration.Export
{
    public class ECRConfigurationExportService : AService, IECRConfigurationExportService
    {
        public ECRConfigurationExportService() : base("ECRConfigurationExportService")
        {
        }

        public ECRConfigurationExportResultDTO Export(ConfigurationExportParameter pParameter)
        {
            var res = new ECRConfigurationExportResultDTO();

            switch (pParameter.Format)
            {
                case ConfigurationExportFormat.Excel:
                    res.OutputFile = ExcelExport(pParameter);
                    break;

                case ConfigurationExportFormat.PDF:
                    // PDF exists in the enum but is not offered by GetFormats, so reaching this
                    // case means the caller bypassed that list.
                    throw new NotImplementedException();

                // Values outside the handled members, such as an integer cast to the enum, land
                // here rather than falling through silently.
                default:
                    throw new ArgumentOutOfRangeException();
            }

            return res;
        }

        public List<ConfigurationExportFormatDTO> GetFormats()
        {
            var list =new List<ConfigurationExportFormatDTO>();
            // The German description and name are passed on as given and are what callers can show
            // for this option.
            var excelExport = new ConfigurationExportFormatDTO()
            {
                AsEnum = ConfigurationExportFormat.Excel,
                Description = "Exportiert die Kassenkonfiguration in Excel",
                Name = "Excel-Format"
            };
            list.Add(excelExport);
            return list;
        }

        static FileInfo ExcelExport(ConfigurationExportParameter pParameter)
        {
            return Config2ExcelConverter.Convert(pParameter);
        }
    }
}
