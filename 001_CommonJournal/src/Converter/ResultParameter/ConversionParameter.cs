/*
 * Input to a conversion: the source model, the target metadata, interpretation settings passed to
 * pre-converters and used to name export directories, and WriteToFile, which makes
 * GeneralJournalConverter export the result.
 */
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.General.Interpreter.JournalMetadata;

namespace Common_Journal.Converter.ResultParameter
{
    public class ConversionParameter
    {
        public JournalDataModelMetadata TargetModel { get; set; }
        public AJournalDataModel SourceModel { get; set; }
        public JournalModels.General.InterpretationParameter InterpretationParameter { get; set; }
        public bool WriteToFile { get; set; }
    }
}
