/*
 * Bundles what an export run needs: the target directory, the source journal model, the target
 * model metadata, the format and interval, whether base data is included, and the interpretation
 * settings.
 */
using System.IO;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.General.Interpreter.JournalMetadata;

namespace Common_Journal.JournalModels.General.Export
{
    public class JournalExportParameter
    {
        public JournalExportParameter()
        {
            
        }

        /// <summary>
        /// Copies the settings of pOther, and a null pOther leaves every property at its default.
        /// The directory and model references are shared with pOther. InterpretationParameter is a
        /// new object built through its own copy constructor.
        /// </summary>
        public JournalExportParameter(JournalExportParameter pOther)
        {
            if (pOther == null) return;
            this.Directory = pOther.Directory;
            this.JournalModel = pOther.JournalModel;
            this.TargetModel = pOther.TargetModel;
            this.ExportDataFormat = pOther.ExportDataFormat;
            this.ExportInterval = pOther.ExportInterval;
            this.ExportBaseData = pOther.ExportBaseData;
            this.InterpretationParameter = new InterpretationParameter(pOther.InterpretationParameter);
        }

        public DirectoryInfo Directory { get; set; }
        public AJournalDataModel JournalModel { get; set; }
        public JournalDataModelMetadata TargetModel { get; set; }

        public ExportDataFormat ExportDataFormat { get; set; }
        public ExportInterval ExportInterval { get; set; }

        public bool ExportBaseData { get; set; }

        public InterpretationParameter InterpretationParameter { get; set; }
    }
}
