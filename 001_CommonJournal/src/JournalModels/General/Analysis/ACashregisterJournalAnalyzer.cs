/*
 * Provides the analysis dispatch for cash register journals. The constructor registers seventeen
 * analysis types. Analyze routes an AnalyzeParameter to the matching abstract producer, which a
 * subclass implements. Each producer returns a DataPointList keyed by strings; Analyze wraps it in
 * an AnalyzeResult and titles it through the base class's CreateAnalysisName. SetModel must have
 * been called before Analyze, because a missing Model is rejected up front. Unlike the security
 * analyser, this Analyze does not call Model.Interpret itself.
 */
using System;
using Common_Journal.JournalModels.Cashregisterjournal.Analyse;
using Common_Journal.JournalModels.General.Analysis.AnalysisParameter;
using Common_Journal.JournalModels.General.Analysis.AnalysisResult;
using Common_Journal.JournalModels.General.Analysis.Types;
using Common_Journal.JournalModels.General.DataModel;

namespace Common_Journal.JournalModels.General.Analysis
{
  public abstract class ACashregisterJournalAnalyzer : AJournalAnalyzer
  {
    /// <summary>
    /// Registration only fills the base AnalysisTypes list, while Analyze dispatches through its
    /// own switch. Adding a type therefore needs a registration here, a case below and a name
    /// mapping in CreateAnalysisName, which throws for unmapped types.
    /// </summary>
    protected ACashregisterJournalAnalyzer()
    {
      AddSupportedAnalysisType(AnalysisType.ReceiptTypeCount);
      AddSupportedAnalysisType(AnalysisType.AmountByPaymentType);
      AddSupportedAnalysisType(AnalysisType.AmountByTaxClassification);
      AddSupportedAnalysisType(AnalysisType.CountByProcessDataType);
      AddSupportedAnalysisType(AnalysisType.CountByProcessType);
      AddSupportedAnalysisType(AnalysisType.TSEUseageTransactions);
      AddSupportedAnalysisType(AnalysisType.TSEError);

      AddSupportedAnalysisType(AnalysisType.AmountPLU);
      AddSupportedAnalysisType(AnalysisType.CountPLU);
      AddSupportedAnalysisType(AnalysisType.AmountDirectDepartment);
      AddSupportedAnalysisType(AnalysisType.CountDirectDepartment);

      AddSupportedAnalysisType(AnalysisType.CompletenessTest);
      AddSupportedAnalysisType(AnalysisType.SecureState);
      
      AddSupportedAnalysisType(AnalysisType.UserLoginInfo);
      AddSupportedAnalysisType(AnalysisType.CashregisterInfo);
      AddSupportedAnalysisType(AnalysisType.TSEInfo);

      AddSupportedAnalysisType(AnalysisType.DataQuality);
    }

    public override AnalyzeResult Analyze(AnalyzeParameter pPara)
    {
      if (pPara == null) throw new ArgumentNullException(nameof(pPara));
      // An unset model, from SetModel never being called or being called with null, ends the call
      // with a bare Exception before any producer runs.
      if (Model==null) throw new Exception();

      var type = pPara.AnalysisType;

      var result = new AnalyzeResult(pPara);

      // Each case hands the whole parameter to its producer, which handles filtering and interval
      // grouping itself. All seventeen registered types have a case here.
      switch (type)
      {
        case AnalysisType.CountByProcessType:
          result.Datapoints = GetByProcessType(pPara);
          break;
        case AnalysisType.CountByProcessDataType:
          result.Datapoints = GetByProcessDataType(pPara);
          break;
        case AnalysisType.AmountByTaxClassification:
          result.Datapoints = GetTaxesByClassification(pPara);
          break;
        case AnalysisType.AmountByPaymentType:
          result.Datapoints = GetPaymentTypes(pPara);
          break;
        case AnalysisType.ReceiptTypeCount:
          result.Datapoints = GetCountByReceiptType(pPara);
          break;
        case AnalysisType.TSEUseageTransactions:
          result.Datapoints = TSETransactionUsage(pPara);
          break;
        case AnalysisType.TSEError:
          result.Datapoints = GetTSEError(pPara);
          break;
        case AnalysisType.CountPLU:
          result.Datapoints = GetCountPlu(pPara);
          break;
        case AnalysisType.AmountPLU:
          result.Datapoints = GetAmountPlu(pPara);
          break;
        case AnalysisType.AmountDirectDepartment:
          result.Datapoints = GetAmountDirectDepartment(pPara);
          break;
        case AnalysisType.CountDirectDepartment:
          result.Datapoints = GetCountDirectDepartment(pPara);
          break;
        case AnalysisType.CompletenessTest:
          result.Datapoints = CompletenessCheck(pPara);
          break;
        case AnalysisType.SecureState:
          result.Datapoints = SecureState(pPara);
          break;
        case AnalysisType.UserLoginInfo:
          result.Datapoints = GetLoginInfo(pPara);
          break;
        case AnalysisType.CashregisterInfo:
          result.Datapoints = GetCashregisterInfo(pPara);
          break;
        case AnalysisType.TSEInfo:
          result.Datapoints = GetTSEInfo(pPara);
          break;
        case AnalysisType.DataQuality:
          result.Datapoints = DataQualityCheck(pPara);
          break;
        // Unknown types return a list labelled "Keine Daten" at once, skipping the naming step so
        // that label is kept.
        default:
          result.Datapoints = CreateEmpty();
          return result;
      }
      // A producer may return null, and then the result carries no list and no name. Naming reads
      // pPara.InterpretationParameter.DateFilter, so InterpretationParameter must be set whenever
      // a list comes back. For example, CountPLU by Month with no date filter is named "Artikel
      // nach Zeit (Monat) und Anzahl".
      if (result.Datapoints !=null)  
        result.Datapoints.Name = CreateAnalysisName(type, pPara.InterpretationParameter.DateFilter, pPara.AnalysisInterval);
      return result;
    }

    private static DataPointList<string, string> CreateEmpty()
    {
      return (new DataPointList<string, string>("Keine Daten"));
    }

    /// <summary>
    /// Each abstract producer gets the full parameter, including interval and interpretation
    /// settings, and returns the data points for one analysis type. Analyze accepts a null return
    /// and overwrites any Name the producer sets.
    /// </summary>
    protected abstract DataPointList<string, string> GetCountByReceiptType(AnalyzeParameter pPara);

    protected abstract DataPointList<string, string> GetPaymentTypes(AnalyzeParameter pPara);
    protected abstract DataPointList<string, string> GetTaxesByClassification(AnalyzeParameter pPara);
    protected abstract DataPointList<string, string> GetByProcessType(AnalyzeParameter pPara);
    protected abstract DataPointList<string, string> GetByProcessDataType(AnalyzeParameter pPara);
    protected abstract DataPointList<string, string> TSETransactionUsage(AnalyzeParameter pPara);
    protected abstract DataPointList<string, string> GetTSEError(AnalyzeParameter pPara);
    protected abstract DataPointList<string, string> GetCountPlu(AnalyzeParameter pPara);

    protected abstract DataPointList<string, string> GetAmountPlu(AnalyzeParameter pPara);

    protected abstract DataPointList<string, string> GetAmountDirectDepartment(AnalyzeParameter pPara);

    protected abstract DataPointList<string, string> GetCountDirectDepartment(AnalyzeParameter pPara);

    protected abstract DataPointList<string, string> CompletenessCheck(AnalyzeParameter pPara);

    protected abstract DataPointList<string, string> SecureState(AnalyzeParameter pPara);

    protected abstract DataPointList<string, string> GetLoginInfo(AnalyzeParameter pPara);

    protected abstract DataPointList<string, string> GetCashregisterInfo(AnalyzeParameter pPara);
    
    protected abstract DataPointList<string, string> GetTSEInfo(AnalyzeParameter pPara);

    protected abstract DataPointList<string, string> DataQualityCheck(AnalyzeParameter pPara);
  }

}
