/*
 * Dispatches analyses for security journals. The constructor registers eight supported types.
 * Analyze has the model interpret the request's InterpretationParameter, routes to one of ten
 * abstract producers that a subclass implements, then titles the result via CreateAnalysisName.
 * Analyze calls Model.Interpret directly, so SetModel must have run first.
 */
using System;
using Common_Journal.JournalModels.General.Analysis.AnalysisParameter;
using Common_Journal.JournalModels.General.Analysis.AnalysisResult;
using Common_Journal.JournalModels.General.Analysis.Types;
using Common_Journal.JournalModels.General.DataModel;

namespace Common_Journal.JournalModels.General.Analysis
{
  public abstract class ASecurityJournalAnalyser : AJournalAnalyzer
  {
    protected ASecurityJournalAnalyser()
    {
      // The switch in Analyze also handles AmountByOperationType and AmountCertifiedDataType,
      // which are not registered here. The registered list and the dispatched set therefore differ
      // by those two types.
      AddSupportedAnalysisType(AnalysisType.CountByProcessType);
      AddSupportedAnalysisType(AnalysisType.AmountByPaymentType);
      AddSupportedAnalysisType(AnalysisType.AmountByTaxClassification);
      AddSupportedAnalysisType(AnalysisType.CountByProcessDataType);
      AddSupportedAnalysisType(AnalysisType.AmountsTransactionsByClient);
      AddSupportedAnalysisType(AnalysisType.UserLoginInfo);
      AddSupportedAnalysisType(AnalysisType.TSEInfo);
      AddSupportedAnalysisType(AnalysisType.CompletenessTest);
    }

    public override AnalyzeResult Analyze(AnalyzeParameter pPara)
    {
      if (pPara == null) throw new ArgumentNullException(nameof(pPara));

      var type = pPara.AnalysisType;

      var result = new AnalyzeResult(pPara);

      // Interpretation runs on every call before the switch, even for types that fall through to
      // the empty default list. Producers therefore always run after the model has interpreted
      // this request's parameters.
      Model.Interpret(pPara.InterpretationParameter);

      switch (type)
      {
        case AnalysisType.CountByProcessType:
          result.Datapoints = GetByProcessType(pPara);
          break;
        case AnalysisType.CountByProcessDataType:
          result.Datapoints = GetByProcessDataType(pPara);
          break;
        case AnalysisType.AmountByTaxClassification:
          result.Datapoints = GetTaxesByClassificationAndTime(pPara);
          break;
        case AnalysisType.AmountByPaymentType:
          result.Datapoints = GetPaymentTypes(pPara);
          break;
        case AnalysisType.AmountByOperationType:
          result.Datapoints = GetByOperationType(pPara);
          break;
        case AnalysisType.AmountCertifiedDataType:
          result.Datapoints = GetByCertifiedDataType(pPara);
          break;
        case AnalysisType.AmountsTransactionsByClient:
          result.Datapoints = GetTransactionsByClient(pPara);
          break;
        case AnalysisType.UserLoginInfo:
          result.Datapoints = GetTSEUserLoginInfo(pPara);
          break;
        case AnalysisType.TSEInfo:
          result.Datapoints = GEtTSEInfo(pPara);
          break;
        case AnalysisType.CompletenessTest:
          result.Datapoints = GetCompleteness(pPara);
          break;
        // Unknown types return the "Keine Daten" list immediately, so that label is not replaced
        // by a generated name.
        default:
          result.Datapoints = CreateEmpty();
          return result;
      }

      if (result.Datapoints != null)
        result.Datapoints.Name = CreateAnalysisName(pPara);
      return result;
    }

    private static DataPointList<string, string> CreateEmpty()
    {
      return (new DataPointList<string, string>("Keine Daten"));
    }
    /// <summary>
    /// Producers may return null or a list, and Analyze handles both. Analyze names any returned
    /// list, overwriting a Name the producer set.
    /// </summary>
    protected abstract DataPointList<string, string> GetPaymentTypes(AnalyzeParameter pPara);
    protected abstract DataPointList<string, string> GetTaxesByClassificationAndTime(AnalyzeParameter pPara);
    protected abstract DataPointList<string, string> GetByProcessType(AnalyzeParameter pPara);
    protected abstract DataPointList<string, string> GetByProcessDataType(AnalyzeParameter pPara);
    protected abstract DataPointList<string, string> GetByOperationType(AnalyzeParameter pPara);
    protected abstract DataPointList<string, string> GetByCertifiedDataType(AnalyzeParameter pPara);
    protected abstract DataPointList<string, string> GetTransactionsByClient(AnalyzeParameter pPara);
    protected abstract DataPointList<string, string> GetTSEUserLoginInfo(AnalyzeParameter pPara);
    protected abstract DataPointList<string, string> GEtTSEInfo(AnalyzeParameter pPara);
    protected abstract DataPointList<string, string> GetCompleteness(AnalyzeParameter pParameter);
  }
}
