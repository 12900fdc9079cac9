/*
 * Pairs the parameter an analysis ran with and its resulting data points; the constructor sets
 * only Parameter, so Datapoints stays null until it is assigned.
 */
using Common_Journal.JournalModels.General.Analysis.AnalysisParameter;

namespace Common_Journal.JournalModels.General.Analysis.AnalysisResult
{
    public class AnalyzeResult
    {
        public AnalyzeResult(AnalyzeParameter pPara)
        {
            Parameter = pPara;
        }

        public AnalyzeParameter Parameter { get; set; }

        public DataPointList<string, string> Datapoints { get; set; }
    }
}
