/*
 * Provides the shared machinery for journal analyzers: a data model set from outside, a list of
 * supported analysis types filled by subclass constructors, and a background entry point that runs
 * the abstract Analyze on a worker. Helpers turn validator output into data points keyed by sender
 * and a time-bucket string. Others build German titles from the analysis type, interval and
 * optional date filter, or merge two results with the second one's series suffixed. Subclasses
 * register types in their constructors, the caller calls SetModel, and Analyze then uses Model and
 * these helpers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Common_Journal.General;
using Common_Journal.General.BackgroundTask;
using Common_Journal.JournalModels.Cashregisterjournal;
using Common_Journal.JournalModels.General.Analysis.AnalysisParameter;
using Common_Journal.JournalModels.General.Analysis.AnalysisResult;
using Common_Journal.JournalModels.General.Analysis.Types;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.General.Validation.Details;
using Common_Journal.JournalModels.Securityjournal;

namespace Common_Journal.JournalModels.General.Analysis
{
  public abstract class AJournalAnalyzer : ABackgroundTaskWithQueue<AnalyzeParameter>
  {
    /// <summary>
    /// Stays null until SetModel assigns it. While it is null, RunValidationTestList returns an
    /// empty list and the cash register Analyze throws.
    /// </summary>
    protected AJournalDataModel Model { get; set; }

    protected List<AnalysisType> AnalysisTypes { get; set; }

    /// <summary>
    /// Creates the list on first use, so it stays null for an analyzer that registers nothing.
    /// Duplicate registrations are kept, since List.Add does no check.
    /// </summary>
    protected void AddSupportedAnalysisType(AnalysisType pType)
    {
      if (AnalysisTypes==null) AnalysisTypes= new List<AnalysisType>();
      AnalysisTypes.Add(pType);
    }

    public void SetModel(AJournalDataModel pModel)
    {
      Model = pModel;
    }

    public abstract AnalyzeResult Analyze(AnalyzeParameter pPara);

    /// <summary>
    /// Starts the worker only when it exists and is idle; otherwise the request is dropped without
    /// notice. The AnalyzeResult is not returned here: DoWork stores it in pE.Result for the
    /// worker's completed event.
    /// </summary>
    public void StartAnalyze_Async(AnalyzeParameter pPara)
    {
      if (Thread!=null && Thread.IsBusy==false)
      {
        Thread.RunWorkerAsync(pPara);
      }
    }

    protected override void DoWork(object pSender, DoWorkEventArgs pE)
    {
      // An argument that is not an AnalyzeParameter becomes null here, and both Analyze overrides
      // in this document then throw ArgumentNullException on the worker thread.
      var para = pE.Argument as AnalyzeParameter;
      pE.Result = Analyze(para);
    }

    /// <summary>
    /// Runs the listed validation tests and sums their messages into one list. With factor -1 and
    /// pCountNoDifference set, each Error message adds -1 to its sender's cell for its time bucket,
    /// and other messages add 0. For example, two errors from one sender in one month give -2.
    /// </summary>
    protected DataPointList<string, string> RunValidationTestList(IEnumerable<Type> pTestTypes, AnalyzeParameter pPara)
    {
      var pointlist = new DataPointList<string, string>();

      var model = Model;

      if (model==null || model.Validator==null) return pointlist;

      // Tests are initialised lazily against this model when the validator has none yet, so
      // RunByType has tests to run on the first call.
      if (model.Validator.TestList == null || model.Validator.TestList.Count == 0)
      {
        model.Validator.InitTests(model);
      }

      if (pTestTypes != null)
      {
        foreach (var testType in pTestTypes)
        {
          var validResult = model.Validator.RunByType(testType);
          if (validResult != null)
          {
            var datapoints = ValidationResult2Datapoints(validResult, pPara, -1, true);
            pointlist.AddDataPoints(datapoints);
          }
        }
      }
      return pointlist;
    }

    /// <summary>
    /// Converts grouped validation messages into data points. The ordinate is the message's Sender
    /// and the dimension is the receipt date cut to pPara.AnalysisInterval, so pPara must be
    /// non-null. Messages without an origin or receipt reference have no date to bucket and are
    /// skipped.
    /// </summary>
    protected DataPointList<string, string> ValidationResult2Datapoints(
      global::Common_Journal.JournalModels.General.Validation.Messages.GroupedValidationMessageList pValidationResult, AnalyzeParameter pPara, 
      decimal pValueFactor = 1,
      bool pCountNoDifference = false)
    {
      var pointlist = new DataPointList<string, string>();
      if (pValidationResult != null)
      {
        foreach (var kvp in pValidationResult)
        {
          if (kvp.Value == null) continue;

          foreach (var validationMessage in kvp.Value)
          {
            if (validationMessage == null) continue;
            if (validationMessage.DataOrigin == null) continue;
            if (validationMessage.DataOrigin.ReceiptReference == null) continue;

            var validationClass = validationMessage.ValidationClass;
            var x = CreateDateByInterval(validationMessage.DataOrigin.ReceiptReference.ReceiptDate, pPara.AnalysisInterval);
            var id = validationMessage.Sender;
            // Default weight of one message. It is replaced by a ValueMissmatch Difference only
            // when pCountNoDifference is false: a Difference of 12.50 with factor 1 adds 12.50
            // where a plain count adds 1.
            decimal d = 1;

            if (pCountNoDifference == false)
            {
              if (validationMessage.Details != null && validationMessage.Details.Missmatch != null)
              {
                var missmatch = validationMessage.Details.Missmatch;

                if (missmatch is ValueMissmatch)
                {
                  d = (missmatch as ValueMissmatch).Difference;
                }
              }
            }
            // Non-error messages still go through AddOrAggregateByValueID, but with 0, so they add
            // nothing to the sum. Errors add d times the factor.
            if (validationClass != global::Common_Journal.JournalModels.General.Validation.Messages.ValidationMessageClass.Error)
            {
              pointlist.AddOrAggregateByValueID(id, x, 0);
            }
            else
            {
              pointlist.AddOrAggregateByValueID(id, x, d * pValueFactor);
            }
          }
        }
      }
      return pointlist;
    }

    /// <summary>
    /// Builds a zero-padded key (yyyyMMdd, yyyyMM or yyyy), so keys of one interval have a fixed
    /// width and sort as text in time order. Any other interval throws ArgumentOutOfRangeException.
    /// </summary>
    protected static string CreateDateByInterval(DateTime pDate, AnalysisInterval pInterval)
    {
      if (pInterval == AnalysisInterval.Day) return pDate.Year.ToString("0000") + pDate.Month.ToString("00") + pDate.Day.ToString("00");
      if (pInterval == AnalysisInterval.Month) return pDate.Year.ToString("0000") + pDate.Month.ToString("00");
      if (pInterval == AnalysisInterval.Year) return pDate.Year.ToString("0000");
      throw new ArgumentOutOfRangeException(nameof(pInterval), pInterval, null);
    }

    /// <summary>
    /// Builds a title from caller-given measure and dimension names. Its wording differs from the
    /// type-based overload: it uses lowercase "zeit" and puts the date restriction on a new line.
    /// </summary>
    protected string CreateAnalysisName(string pMeasureName, string pDimensionName, AnalysisInterval pInterval, TimeRange pParaTimeRange)
    {
      var name = pMeasureName + " nach zeit (" + Interval2String(pInterval) + ") und " + pDimensionName;
      if (pParaTimeRange!=null)
      {
        name = name + "\n eingeschränkt nach zeit: " + pParaTimeRange;
      }
      return name;
    }

    protected string CreateAnalysisName(AnalyzeParameter pParameter)
    {
      if (pParameter == null) return "";

      return CreateAnalysisName(pParameter.AnalysisType, pParameter.InterpretationParameter.DateFilter,
        pParameter.AnalysisInterval);
    }
    /// <summary>
    /// Maps the analysis type to a German measure and dimension label. Every type dispatched by the
    /// two analyzers in this document has a case. Any other type throws
    /// ArgumentOutOfRangeException, as does an unknown interval in Interval2String.
    /// </summary>
    protected string CreateAnalysisName(AnalysisType pType, TimeRange pRestrictiveTimeRange, AnalysisInterval pInterval)
    {
      string measureName;
      string dimensionName="";
      switch (pType)
      {
        case AnalysisType.CountByProcessType:
          measureName = "Anzahl Aktionen";
          dimensionName = "TSE-ProzessTyp";
          break;
        case AnalysisType.CountByProcessDataType:
          measureName = "Anzahl Aktionen";
          dimensionName = "TSE-Prozess-Datentyp";
          break;
        case AnalysisType.AmountByTaxClassification:
          measureName = "Bruttowert";
          dimensionName = "Steuersatz-Klasse";
          break;
        case AnalysisType.AmountByPaymentType:
          measureName = "Bruttowert";
          dimensionName = "Zahlart";
          break;
        case AnalysisType.ReceiptTypeCount:
          measureName = "Anzahl Aktionen";
          dimensionName = "Bontyp";
          break;
        case AnalysisType.AmountByOperationType:
          measureName = "Anzahl Aktionen";
          dimensionName = "TSE-Operation";
          break;
        case AnalysisType.AmountCertifiedDataType:
          measureName = "Anzahl Aktionen";
          dimensionName = "TSE-CertifiedDataType";
          break;
        case AnalysisType.AmountsTransactionsByClient:
          measureName = "Anzahl Aktionen";
          dimensionName = "ClientID";
          break;
        case AnalysisType.TSEUseageTransactions:
          measureName = "Anzahl Transaktionen";
          dimensionName = "TSE";
          break;
        case AnalysisType.TSEError:
          measureName = "Anzahl TSE-Fehler";
          dimensionName = "Fehlermeldung";
          break;
        case AnalysisType.CountPLU:
          measureName = "Artikel";
          dimensionName = "Anzahl";
          break;
        case AnalysisType.AmountPLU:
          measureName = "Artikel";
          dimensionName = "Wert";
          break;
        case AnalysisType.CountDirectDepartment:
          measureName = "Direkte Warengruppen";
          dimensionName = "Anzahl";
          break;
        case AnalysisType.AmountDirectDepartment:
          measureName = "Direkte Warengruppen";
          dimensionName = "Wert";
          break;
        case AnalysisType.CompletenessTest:
          measureName = "Vollständigkeit der Einzeldaten";
          dimensionName = "möglicher Differenz";
          break;
        case AnalysisType.SecureState:
          measureName = "Fehler in der Absicherung";
          dimensionName = "Anzahl";
          break;
        case AnalysisType.UserLoginInfo:
          measureName = "Log-in pro User";
          dimensionName = "Anzahl";
          break;
        case AnalysisType.CashregisterInfo:
          measureName = "Kassen-Informationen";
          dimensionName = "Wert";
          break;
        case AnalysisType.TSEInfo:
          measureName = "TSE-Informationen";
          dimensionName = "Wert";
          break;
        case AnalysisType.DataQuality:
          measureName = "Datenqualität";
          dimensionName = "Anzahl";
          break;
        default:
          throw new ArgumentOutOfRangeException(nameof(pType), pType, null);
      }
      var interval = Interval2String(pInterval);
      string timeRange = null;
      if (pRestrictiveTimeRange != null)
        timeRange = pRestrictiveTimeRange.ToString();

      // For example, AmountByPaymentType by Day with no filter gives "Bruttowert nach Zeit (Tag)
      // und Zahlart". A filter appends the TimeRange's ToString text after a comma.
      var name = measureName + " nach Zeit (" + interval + ") und " + dimensionName;
      if (pRestrictiveTimeRange != null)
      {
        name = name + ", eingeschränkt nach Zeitraum: " + timeRange;
      }
      return name;
    }

    private static string Interval2String(AnalysisInterval pInterval)
    {
      switch (pInterval)
      {
        case AnalysisInterval.Year:
          return "Jahr";
        case AnalysisInterval.Month:
          return "Monat";
        case AnalysisInterval.Day:
          return "Tag";
        default:
          throw new ArgumentOutOfRangeException(nameof(pInterval), pInterval, null);
      }
    }

    /// <summary>
    /// Merges two results into one unnamed list. pA's points are copied as they are, while pB's
    /// ordinates get the suffix "-TSE", so an ordinate "X" present in both stays as two series, "X"
    /// and "X-TSE". pA must be non-null; a null pB adds nothing.
    /// </summary>
    protected DataPointList<string, string> Combine(AnalyzeResult pA, AnalyzeResult pB)
    {
      var list = new DataPointList<string, string>();

      var bb = AddPostFixToValues(pB, "-TSE");

      list.AddDataPoints(pA.Datapoints);
      list.AddDataPoints(bb);
      return list;
    }

    /// <summary>
    /// Builds a new list value by value and only reads the source result. Values that share the
    /// suffixed ordinate and a dimension are aggregated by AddOrAggregateByValueID.
    /// </summary>
    private static DataPointList<string, string> AddPostFixToValues(AnalyzeResult pResult, string pPostFix)
    {
      var list = new DataPointList<string, string>();

      if (pResult!=null && pResult.Datapoints!=null)
      foreach (var dPoint in pResult.Datapoints)
      {
        foreach (var kvp in dPoint.Values)
        {
          var dimension = kvp.Key;
          var value = kvp.Value;

          list.AddOrAggregateByValueID(dPoint.Ordinate + pPostFix, dimension, value);
        }

      }

      return list;
    }
  }
}
