/*
 * Journal data model holding a list of cash point closings. JSON serialization writes each
 * non-null closing to its own indented file in a target directory, wrapped under a
 * cash_point_closing root. CSV serialization first produces those JSON files and then passes them
 * to Taxonomie2CSVConverter. SetMetadata builds three tax summaries, from cash statement business
 * cases, from whole transactions and from transaction lines. Each summary maps VAT definition IDs
 * to rates through the closing's own VAT definitions and books the amounts by the closing's
 * creation year and month. Private helpers derive the date range and the receipt number range from
 * the closings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common_Journal.General.ISO;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.General.JournalMetadata;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Head.VatDefinition;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Helper;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.General;

namespace Common_Journal.JournalModels.Taxonomie._0._BELREVAN
{
  using Common_Journal.General.Enumerals;
  using Taxonomie2CSVWrapper_BL;
  using Newtonsoft.Json;

  [Serializable]
  public class TaxonomieJournalDataModel : AJournalDataModel
  {
    #region Constructors

    /// <summary>
    /// Registers as Taxonomie model version "0.9.0" with this namespace's validator and searcher.
    /// Title is assigned only after the base constructor has run, from GetDataModelName.
    /// </summary>
    public TaxonomieJournalDataModel(RegisterInfo pInfo)
      : base(FiscalDataModel.Taxonomie, "0.9.0", pInfo, new Validator.Validator(), new Searcher.Searcher(), null)
    {
      Title = GetDataModelName();
    }

    #endregion Constructors



    #region Properties

    public string Title { get; set; }
    public string Description { get; set; }

    /// <summary>
    /// Gibt den Schemanamen zurück
    /// </summary>
    public String Schema { get { return this.SchemaFile.Name; } }

    /// <summary>
    /// Die Datei, unter der das Schema gefunden wird (wird nicht serialisiert)
    /// </summary>
    [System.Xml.Serialization.XmlIgnore]
    [System.Runtime.Serialization.IgnoreDataMember]
    public FileInfo SchemaFile { get; set; }
    

    /// <summary>
    /// May be null; each method here that reads it checks for null before iterating.
    /// </summary>
    public List<CashPointClosing> CashPointClosings { get; set; }

    #endregion Properties
    
    #region Serialization

    /// <summary>
    /// Erzeugt für das Journal-Datenmodell entsprechenden CSV-Dateien
    /// </summary>
    /// <param name="pDir"></param>
    protected override List<FileInfo> SerializeCSV(String pDir)
    {
      // Null and empty paths are both rejected before any file is written. The same directory
      // receives the intermediate JSON files and the converter's output.
      if (String.IsNullOrEmpty(pDir)) { throw new ArgumentNullException("pDir"); }

      // wir erzeugen zunächst auf Json-Dateien für uns selber
      List<FileInfo> tmpFiles = this.SerializeJson(pDir);

      // Taxonomie2CSV Para zusammenstellen
      var tmpPara = new Tax2CSVParameter()
      {
        Files2Convert = tmpFiles,
        TargetDirectory = new DirectoryInfo(pDir),
      };

      // Taxonomie2CSV aufrufen
      var tmpResult = Taxonomie2CSVConverter.Convert(tmpPara);

      // Ergebnis dateiliste eruieren
      if (tmpResult != null)
      {
        // When the converter returns no result object, this method returns null rather than an
        // empty list.
        return tmpResult.ResultFiles;
      }
      return null;
    }

    /// <summary>
    /// Schreibt jeden Kassenabschluss als Json-Datei in das Verzeichnis
    /// </summary>
    /// <param name="pDir"></param>
    /// <returns></returns>
    protected override List<FileInfo> SerializeJson(String pDir)
    {
      var tmpFileInfos = new List<FileInfo>();
      // Reference loops are skipped instead of throwing, and null properties are omitted.
      // Properties equal to their [DefaultValue] are still written, so zero VAT parts and false
      // training or storno flags appear in the JSON.
      var tmpJsonSerializerSettings = new JsonSerializerSettings
      {
        ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
        NullValueHandling = NullValueHandling.Ignore,
        DefaultValueHandling = DefaultValueHandling.Include
      };

      if (CashPointClosings != null)
      {
        foreach (var tmpCashPointClosing in CashPointClosings)
        {
          // Null closings are skipped, so the returned list can be shorter than CashPointClosings.
          if (tmpCashPointClosing != null)
          {
            var tmpWrapper = new CashpointClosingWrapper() { cash_point_closing = tmpCashPointClosing };

            var tmpText = JsonConvert.SerializeObject(tmpWrapper, Formatting.Indented, tmpJsonSerializerSettings);

            // CreateFileName returns a name that does not yet exist in pDir, so a collision does
            // not overwrite an earlier file.
            var tmpFileInfo = this.CreateFileName(tmpCashPointClosing, pDir);


            if (tmpFileInfo != null)
            {
              File.WriteAllText(tmpFileInfo.FullName, tmpText);
              // A new FileInfo is built because tmpFileInfo cached Exists as false inside
              // CreateFileName, and FileInfo keeps that cached state until Refresh is called.
              FileInfo tmpJsonFile = new FileInfo(tmpFileInfo.FullName);
              tmpFileInfos.Add(tmpJsonFile);
            }
          }
        }
      }
      return tmpFileInfos;
    }

    /// <summary>
    /// Erzeugt den Dateinamen für die Json-Datei des Kassenabschlusses im zu erzeugenden Verzeichnis 
    /// </summary>
    /// <param name="pDir"></param>
    /// <returns></returns>
    private FileInfo CreateFileName(CashPointClosing pClosing, String pDir)
    {
      var tmpFileNameWithoutFileExtension = "";
      var tmpCreationDate = pClosing.head.CreationDateAsDateTime;
      // Parts are not zero-padded and seconds are dropped: month 3, day 5 at 14:07 gives
      // "<year>_3_5-14-7". Two closings created in the same minute therefore differ only by their
      // number.
      var tmpDatePart = tmpCreationDate.Year + "_" + tmpCreationDate.Month + "_" + tmpCreationDate.Day + "-" + tmpCreationDate.Hour + "-" + tmpCreationDate.Minute;
      
      tmpFileNameWithoutFileExtension += tmpDatePart.Replace(":", "-").Replace(".", "-");

      // wir erzeugen einen eindeutigen Namen nach folgenem Sschema eineindeutigenNamen + _CPC_ + ID
      tmpFileNameWithoutFileExtension = tmpFileNameWithoutFileExtension + "_CPC_" + pClosing.number;

      // The full name is the date part, "_CPC_", the closing number, the model name and the
      // version, plus the postfix when one is set, with a .json extension.
      tmpFileNameWithoutFileExtension = tmpFileNameWithoutFileExtension + "_" + GetDataModelName() + "_" + this.GetVersionAsString();
      if (!String.IsNullOrEmpty(this.JournalDataModelMetadata.VersionPostFix))
      {
        tmpFileNameWithoutFileExtension = tmpFileNameWithoutFileExtension + "_" + this.JournalDataModelMetadata.VersionPostFix;
      }

      var tmpResultFile = new FileInfo(pDir + "\\" + tmpFileNameWithoutFileExtension + ".json");

      var tmpMuster = 2;
      // Suffixes accumulate rather than replace each other: a taken "name" is tried as "name_2",
      // then "name_2_3", then "name_2_3_4".
      while (tmpResultFile.Exists)
      {
        tmpFileNameWithoutFileExtension = tmpFileNameWithoutFileExtension + "_" + tmpMuster;
        tmpResultFile = new FileInfo(pDir + "\\" + tmpFileNameWithoutFileExtension + ".json");
        tmpMuster = tmpMuster + 1;
      }

      return tmpResultFile;
    }

    #endregion Serialization

    #region Metadata

    /// <summary>
    /// Assigns a new JournalMetadata object with only TaxesByYear set, so any metadata values
    /// assigned before this call are replaced.
    /// </summary>
    public override void SetMetadata()
    {
      this.JournalMetadata = new JournalMetadata
        {
          TaxesByYear = this.CreateTaxesByYear()
        };
    }

    private List<YearTaxesList> CreateTaxesByYear()
    {
      // The three lists are added in a fixed order (reports, receipts, positions), and each is
      // tagged by its YearTaxesCalculationMode.
      var result = new List<YearTaxesList>
        {
          this.CreateTaxesByYearByReports(),
          this.CreateTaxesByYearByTransactions(),
          this.CreateTaxesByYearByTransactionLines()
        };

      return result;

    }

    private YearTaxesList CreateTaxesByYearByTransactionLines() {
      // Line-level totals from every closing go into one list, booked under that closing's
      // creation year and month.
      var tmpResult = new YearTaxesList(YearTaxesCalculationMode.ByPositions);

      if (this.CashPointClosings != null) {
        foreach (var tmpCashPointClosing in this.CashPointClosings) {
          // 1. Jahr und Monat
          var tmpYear = tmpCashPointClosing.head.CreationDateAsDateTime.Year;
          var tmpMonth = tmpCashPointClosing.head.CreationDateAsDateTime.Month;

          // 2. Eientliche Taxen
          var tmpVatDefintions = tmpCashPointClosing.head.company.location.cash_register.vat_definitions;
          
          foreach (var tmpTransaction in tmpCashPointClosing.transactions) {
            if (tmpTransaction != null)
            {
              // Training and storno transactions, and transactions without data or lines, are left
              // out here. The receipt and report summaries below apply no such filter of their
              // own.
              if (
                (tmpTransaction.data != null) &&
                (tmpTransaction.data.lines != null) &&
                (!tmpTransaction.head.training) &&
                (!tmpTransaction.head.storno)
                ) {
                  // Each transaction's lines are aggregated separately, so one transaction can add
                  // several entries, one per VAT definition ID it uses.
                  var tmpTransactionTaxes = tmpTransaction.data.lines.GetAggregatedTaxes();
                if (tmpTransactionTaxes != null) {
                  foreach (var lEntry in tmpTransactionTaxes) {
                    if (lEntry != null) {
                      // bislang sind wir nch nicht über die ID hinweggekommen, deswegen müssen mit die Real-Rate holen
                      Decimal tmpTaxRateValue = tmpVatDefintions.GetRateByID(lEntry.id);
                      // The entry's id is a VAT definition ID, and GetRateByID turns it into a
                      // percentage. With the default definitions, id 2 becomes 7. An unknown ID
                      // yields 0 and is booked alongside the zero-rate definitions.
                      tmpResult.Add(tmpYear, tmpMonth, tmpTaxRateValue, lEntry.incl_vat, lEntry.excl_vat, lEntry.vat);
                    }
                  }
                }
              }
            }
          }
        }
      }

      return tmpResult;
    }

    private YearTaxesList CreateTaxesByYearByTransactions() {
      // Receipt-level totals, aggregated over each closing's transactions through
      // GetAggregatedTaxes(true).
      var tmpResult = new YearTaxesList(YearTaxesCalculationMode.ByReceipts);

      if (this.CashPointClosings != null)
      {
        foreach (var tmpCashPointClosing in this.CashPointClosings)
        {
          // 1. Jahr und Monat
          var tmpYear = tmpCashPointClosing.head.CreationDateAsDateTime.Year;
          var tmpMonth = tmpCashPointClosing.head.CreationDateAsDateTime.Month;

          // 2. Eientliche Taxen
          var tmpVatDefintions = tmpCashPointClosing.head.company.location.cash_register.vat_definitions;
          var tmpTaxValues =
            tmpCashPointClosing.transactions.GetAggregatedTaxes(true);
          if (tmpTaxValues != null) {
            foreach (var lEntry in tmpTaxValues) {
              if (lEntry != null) {
                // bislang sind wir nch nicht über die ID hinweggekommen, deswegen müssen mit die Real-Rate holen
                Decimal tmpTaxRateValue = tmpVatDefintions.GetRateByID(lEntry.id);
                // Uses the same ID-to-rate mapping as the line summary, so an unknown ID again
                // falls under rate 0.
                tmpResult.Add(tmpYear, tmpMonth, tmpTaxRateValue, lEntry.incl_vat, lEntry.excl_vat, lEntry.vat);
              }
            }
          }
        }
      }

      return tmpResult;
    }

    private YearTaxesList CreateTaxesByYearByReports()
    {
      // Report-level totals, taken from each closing's cash statement business cases.
      var tmpResult = new YearTaxesList(YearTaxesCalculationMode.ByReports);

      if (this.CashPointClosings != null)
      {
        foreach (var tmpCashPointClosing in this.CashPointClosings)
        {
          // 1. Jahr und Monat
          var tmpYear = tmpCashPointClosing.head.CreationDateAsDateTime.Year;
          var tmpMonth = tmpCashPointClosing.head.CreationDateAsDateTime.Month;

          // 2. Eientliche Taxen
          var tmpVatDefintions = tmpCashPointClosing.head.company.location.cash_register.vat_definitions;
          var tmpTaxValues =
            tmpCashPointClosing.cash_statement.business_cases.GetAggregatedTaxValues();
          if (tmpTaxValues != null) {
            foreach (var lEntry in tmpTaxValues) {
              if (lEntry != null) {
                // bislang sind wir nch nicht über die ID hinweggekommen, deswegen müssen mit die Real-Rate holen
                Decimal tmpTaxRateValue = tmpVatDefintions.GetRateByID(lEntry.id);
                tmpResult.Add(tmpYear, tmpMonth, tmpTaxRateValue, lEntry.incl_vat, lEntry.excl_vat, lEntry.vat);
              }
            }
          }
        }
      }

      return tmpResult;
    }

   


    /// <summary>
    /// Uses the first closing in list order, not the earliest one by date. Returns
    /// DateTime.MinValue when the list is null or empty, or when that first entry or its head is
    /// null.
    /// </summary>
    private DateTime GetStartDate()
    {
      if (
         (this.CashPointClosings == null) ||
         (this.CashPointClosings.Count < 1)
        )
      {
        return DateTime.MinValue;
      }

      // Count is at least 1 here, but the element itself may still be null.
      var tmpClosing = this.CashPointClosings.FirstOrDefault();
      if (
        (tmpClosing == null) ||
        (tmpClosing.head == null)
        )
      {
        return DateTime.MinValue;
      }

      return tmpClosing.head.CreationDateAsDateTime;
    }

    /// <summary>
    /// Uses the last closing in list order. Last() cannot throw here because the empty case has
    /// already returned.
    /// </summary>
    private DateTime GetEndDate()
    {
      if (
         (this.CashPointClosings == null) ||
         (this.CashPointClosings.Count < 1)
        )
      {
        return DateTime.MinValue;
      }

      var tmpClosing = this.CashPointClosings.Last();
      if (
        (tmpClosing == null) ||
        (tmpClosing.head == null)
        )
      {
        return DateTime.MinValue;
      }

      return tmpClosing.head.CreationDateAsDateTime;
    }

    /// <summary>
    /// Smallest transaction number across all closings, or 0 when no transaction with a head
    /// exists.
    /// </summary>
    private Int64 GetStartReceiptID()
    {
      Int64 tmpResult = 0;
      var tmpTransactionNumbers = this.GetAllTransactionNumbers();
      if (
        (tmpTransactionNumbers != null)
        && (tmpTransactionNumbers.Count > 0)
        )
      { tmpResult = tmpTransactionNumbers.Min(); }
      return tmpResult;
    }

    /// <summary>
    /// Collects head.number from every non-null transaction that has a head, in closing order, and
    /// keeps duplicates.
    /// </summary>
    private List<Int64> GetAllTransactionNumbers()
    {
      var tmpResult = new List<Int64>();
      if (this.CashPointClosings != null)
      {
        foreach (var tmpCashPointClosing in this.CashPointClosings)
        {
          if (
            (tmpCashPointClosing != null) &&
            (tmpCashPointClosing.transactions != null)
            )
          {
            foreach (var tmpTransaction in tmpCashPointClosing.transactions)
            {
              if (
                (tmpTransaction != null) &&
                (tmpTransaction.head != null)
                )
              {
                tmpResult.Add(tmpTransaction.head.number);
              }
            }
          }
        }
      }
      return tmpResult;
    }


    /// <summary>
    /// Largest number over all closings: numbers 5, 9 and 7 give an end of 9 here and a start of 5
    /// in GetStartReceiptID.
    /// </summary>
    private Int64 GetEndReceiptID()
    {
      Int64 tmpResult = 0;
      var tmpTransactionNumbers = this.GetAllTransactionNumbers();
      if (
        (tmpTransactionNumbers != null)
        && (tmpTransactionNumbers.Count > 0)
        )
      { tmpResult = tmpTransactionNumbers.Max(); }
      return tmpResult;
    }

    /// <summary>
    /// Counts collection entries, including null, training and storno transactions. It can
    /// therefore exceed the number of values GetAllTransactionNumbers returns.
    /// </summary>
    private Int32 GetReceiptNumberCount()
    {
      Int32 tmpResult = 0;
      if (this.CashPointClosings != null)
      {
        foreach (var tmpCashPointClosing in this.CashPointClosings)
        {
          if (
            (tmpCashPointClosing != null) &&
            (tmpCashPointClosing.transactions != null)
            )
          {
            tmpResult += tmpCashPointClosing.transactions.Count;
          }
        }
      }
      return tmpResult;
    }

    #endregion Metadata

    /// <summary>
    /// Flattens the transactions of all closings, in list order, into a new list. Null closings and
    /// null transaction collections are skipped, but null transactions are copied as they are.
    /// </summary>
    public List<Transaction.Transaction> GetAllTransactions()
    {
      var tmpResult = new List<Transaction.Transaction>();

      if (this.CashPointClosings != null) {
        foreach (var lCashPointClosing in this.CashPointClosings) {
          if (
            (lCashPointClosing != null) && 
            (lCashPointClosing.transactions != null)
            ) {
            foreach (var lTransaction in lCashPointClosing.transactions) {
              tmpResult.Add(lTransaction);
            }
          }
        }
      }

      return tmpResult;
    }
  }
}
