/*
 * Pairs an analysis Parameter with a ResultTable, keeping the request and its table of values
 * together.
 */
using Common_Journal.JournalModels.General.Analysis.AnalysisParameter;

namespace Common_Journal.JournalModels.General.Analysis.AnalysisResult
{
    public class Result
    {
        public Parameter Parameter { get; set; }

        public ResultTable ResultTable { get; set; }
    }
}
