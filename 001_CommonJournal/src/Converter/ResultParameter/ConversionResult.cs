/*
 * Output of a conversion. It extends the parameter type so it carries the source and target it was
 * made for. The constructor copies only those two and leaves InterpretationParameter and
 * WriteToFile at their defaults; a null parameter leaves both unset.
 */
using System;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.General.Export;

namespace Common_Journal.Converter.ResultParameter
{
    public class ConversionResult : ConversionParameter
    {
        public ConversionResult(ConversionParameter pParameter)
        {
            if (pParameter == null)
                return;

            SourceModel = pParameter.SourceModel;
            TargetModel = pParameter.TargetModel;
        }

        public AJournalDataModel ConvertedData { get; set; }
        public TimeSpan ConversionTime { get; set; }
        public ExportResult ExportResult { get; set; }
    }
}
