/*
 * Carries the settings for one export run: target directory, source journal model and target model
 * metadata, data format, compression with its password, interval, base-data flag and an optional
 * date window. The copy constructor carries over every property from another instance, and
 * ToString shows only the date window.
 */
using System;
using System.IO;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.General.DataModel.Metadata;

namespace Common_Journal.JournalModels.General.Export
{
    public class ExportParameter
    {

        /// <summary>
        /// Constructor
        /// </summary>
        public ExportParameter()
        {
        }

        /// <summary>
        /// Copies property values one by one; reference-typed values such as Directory and
        /// TargetModel end up shared with pPara rather than cloned.
        /// </summary>
        public ExportParameter(ExportParameter pPara)
        {
            Directory = pPara.Directory;
            JournalModel = pPara.JournalModel;
            TargetModel = pPara.TargetModel;
            ExportDataFormat = pPara.ExportDataFormat;
            CompressExport = pPara.CompressExport;
            PasswordForCompressedFile = pPara.PasswordForCompressedFile;
            ExportInterval = pPara.ExportInterval;
            ExportBaseData = pPara.ExportBaseData;
            DateRestrictionActive = pPara.DateRestrictionActive;
            DateFrom = pPara.DateFrom;
            DateUntil = pPara.DateUntil;
        }

        /// <summary>
        /// Directory info
        /// </summary>
        public DirectoryInfo Directory { get; set; }

        public AJournalDataModel JournalModel { get; set; }

        public JournalDataModelMetadata TargetModel { get; set; }

        /// <summary>
        /// CSV or database
        /// </summary>
        public ExportDataFormat ExportDataFormat { get; set; }

        public Boolean CompressExport { get; set; }

        public String PasswordForCompressedFile { get; set; }

        public ExportInterval ExportInterval { get; set; }

        public bool ExportBaseData { get; set; }

        public Boolean DateRestrictionActive { get; set; }

        public DateTime DateFrom { get; set; }

        public DateTime DateUntil { get; set; }

        public override string ToString()
        {
            // Uses DateTime's default formatting for the current culture, and prints both dates
            // whether or not DateRestrictionActive is set.
            return DateFrom + " - " + DateUntil;
        }
    }
}
