/*
 * Bundles one analysis request: the AnalysisMeasure to evaluate plus the ADimension chosen for the
 * X axis and the one for the Y axis.
 */
using Common_Journal.JournalModels.General.Analysis.Dimensions;
using Common_Journal.JournalModels.General.Analysis.Measure;

namespace Common_Journal.JournalModels.General.Analysis.AnalysisParameter
{
    public class Parameter
    {
        public AnalysisMeasure Measure { get; set; }

        public ADimension XAxis { get; set; }

        public ADimension YAxis { get; set; }
    }
}
