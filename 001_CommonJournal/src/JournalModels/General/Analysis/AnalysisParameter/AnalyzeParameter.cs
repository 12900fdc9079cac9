/*
 * Carries one analysis request (type, time interval and interpretation settings) and can be built
 * as a copy of another request.
 */
using Common_Journal.JournalModels.General.Analysis.Types;

namespace Common_Journal.JournalModels.General.Analysis.AnalysisParameter
{
  public class AnalyzeParameter
  {
    public AnalyzeParameter(AnalyzeParameter pPara)
    {
      if (pPara == null) return;
      AnalysisInterval = pPara.AnalysisInterval;
      AnalysisType = pPara.AnalysisType;
      // The copy gets its own InterpretationParameter built from the source's. A null source
      // leaves every property at its default.
      InterpretationParameter = new InterpretationParameter(pPara.InterpretationParameter);
    }

    public AnalyzeParameter()
    {
    }

    public AnalysisType AnalysisType { get; set; }

    public AnalysisInterval AnalysisInterval { get; set; }

    public InterpretationParameter InterpretationParameter { get; set; }

    public override string ToString()
    {
      return AnalysisType.ToString() + "\n" +
             AnalysisInterval + "\n" +
             InterpretationParameter;
    }
  }
}
