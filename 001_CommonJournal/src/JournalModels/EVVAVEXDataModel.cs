/*
 * Builds a cash-register journal in memory from receipts and reports, links its rows to the
 * reports that close them, and exports it as CSV tables with an XML index. AddReceipt and
 * AddReport fill five tables: receipts, positions, cash flow, taxes and reports. A report is also
 * stored as a receipt row, and its taxes and cash flow are typed either as financial Z1 or as
 * other report. DoPostProcessing then walks the receipt, tax and cash-flow rows from the highest
 * PkID down. Each non-report row gets a BelongsToPkID pointing at the matching Z1 row, and
 * metadata is generated last. SerializeCSV writes each table, then a DTD and an index.xml built
 * from SchemeMetadata.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using ServiceStack.Text;
using Common_Journal.General.Enumerals;
using Common_Journal.JournalModels.Exception;
using Common_Journal.JournalModels.Files;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.General.Validation.Messages;
using Common_Journal.JournalModels.IDEADesctiptionStandard.General;
using Common_Journal.JournalModels.IDEADesctiptionStandard.IDEASchemeMetadata;
using Common_Journal.JournalModels.Tables.Cashflow;
using Common_Journal.JournalModels.Tables.Position;
using Common_Journal.JournalModels.Tables.Receipt;
using Common_Journal.JournalModels.Tables.Receipt.General;
using Common_Journal.JournalModels.Validation;
using Common_Journal.JournalModels.Searcher;
using Common_Journal.JournalModels.Tables.Report;
using Common_Journal.JournalModels.Tables.Report.General;
using Common_Journal.JournalModels.Tables.ReceiptTaxes;
using Common_Journal.JournalModels.Validation.Helper;
using Common_Journal.JournalModels.General.JournalMetadata;

namespace Common_Journal.JournalModels
{
    /// <summary>
    /// A journal model whose five tables are created lazily and bound to this instance, so every
    /// table row can reach the same model.
    /// </summary>
    [Serializable]
    public class EVVAVEXDataModel : AIDEADescriptionModel
    {
        #region Properties

        #region Public Properties

        /// <summary>
        /// Reading never yields null: a null backing field, including one set through the setter,
        /// is replaced by a new empty table owned by this model. Null checks on this property
        /// elsewhere in the class therefore see a table, not null.
        /// </summary>
        public ReceiptTable ReceiptTable
        {
            get
            {
                if (mReceipt == null)
                {
                    mReceipt = new ReceiptTable(this); 
                }
                return mReceipt;
            }
            set
            {
                mReceipt = value;
            }
        }

        /// <summary>
        /// Lazily created like ReceiptTable; assigning null makes the next read create a fresh
        /// empty position table.
        /// </summary>
        public ReceiptPositionTable PositionTable
        {
            get
            {
                if (mReceipt_position == null)
                {
                    mReceipt_position = new ReceiptPositionTable(this); 
                }
                return mReceipt_position;
            }
            set
            {
                mReceipt_position = value;
            }
        }

        /// <summary>
        /// Lazily created like ReceiptTable; reading it after assigning null yields a new empty
        /// cash-flow table.
        /// </summary>
        public CashFlowTable Cashflow
        {
            get
            {
                if (mCashflow == null)
                {
                    mCashflow = new CashFlowTable(this); 
                }
                return mCashflow;
            }
            set
            {
                mCashflow = value;
            }
        }

        /// <summary>
        /// Lazily created like ReceiptTable; AddReceipt and AddReport write tax rows here through
        /// the getter, so the table exists before any row is added.
        /// </summary>
        public TaxesTable Taxes
        {
            get
            {
                if (mTaxes == null)
                {
                    mTaxes = new TaxesTable(this); 
                }
                return mTaxes;
            }
            set
            {
                mTaxes = value;
            }
        }

        /// <summary>
        /// Lazily created like ReceiptTable; assigning null discards the stored reports and the
        /// next read starts an empty table.
        /// </summary>
        public ReportTable ReportTable
        {
            get
            {
                if (mReport == null)
                {
                    mReport = new ReportTable(this); 
                }
                return mReport;
            }
            set
            {
                mReport = value;
            }
        }

        #endregion Public Properties

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Reading each property here creates its table, and the tables are registered with the
        /// base in this order: cash flow, positions, receipts, reports, taxes.
        /// </summary>
        public EVVAVEXDataModel(RegisterInfo pRegisterInfo)
            : this()
        {
            RegisterInfo = pRegisterInfo;
            Tables.Add(Cashflow);
            Tables.Add(PositionTable);
            Tables.Add(ReceiptTable);
            Tables.Add(ReportTable);
            Tables.Add(Taxes);
        }

        /// <summary>
        /// Passes the IDEA model kind, a fixed string, a new validator and a new searcher to the
        /// base; this constructor alone leaves Tables unfilled.
        /// </summary>
        public EVVAVEXDataModel()
            : base(FiscalDataModel.IDEA, "2.0.4", null, new EVVAVEXValidator(), new IDEASearcher(), null)
        {
        }

        #endregion Constructors

        #region Overrides

        /// <summary>
        /// Reports a size of zero whatever the content.
        /// </summary>
        protected override long GetFileSize()
        {
            return 0;
        }

        /// <summary>
        /// Replaces any earlier metadata object on each call, so year totals are rebuilt from the
        /// current tax rows rather than accumulated.
        /// </summary>
        public override void SetMetadata()
        {
            JournalMetadata = new JournalMetadata();
            if (ReceiptTable != null && ReceiptTable.Rows != null)
            {
                JournalMetadata.TaxesByYear = GetTaxesByYear();
            }
        }

        /// <summary>
        /// The three totals are computed receipts first, but the returned list holds them in the
        /// order reports, receipts, positions.
        /// </summary>
        private List<YearTaxesList> GetTaxesByYear()
        {
            List<YearTaxesList> lList = new List<YearTaxesList>();

            YearTaxesList lByReceiptList = GetTaxesByReceipt(YearTaxesCalculationMode.ByReceipts);
            YearTaxesList lByReportsList = GetTaxesByReceipt(YearTaxesCalculationMode.ByReports);
            YearTaxesList lByPositionsList = GetTaxesByReceipt(YearTaxesCalculationMode.ByPositions);

            lList.Add(lByReportsList);
            lList.Add(lByReceiptList);
            lList.Add(lByPositionsList);

            return lList;
        }

        /// <summary>
        /// Sums the tax table by year and month for one mode, taking only rows whose origin type
        /// belongs to that mode. For example, a PositionTax row is counted once in ElementCount
        /// under ByPositions and added to its year and month with its rate and amounts. For Unknown
        /// the type list is empty, so no row matches and an empty list with ElementCount 0 comes
        /// back.
        /// </summary>
        private YearTaxesList GetTaxesByReceipt(YearTaxesCalculationMode pMode)
        {
            YearTaxesList lYearTaxesDic = new YearTaxesList(pMode);

            List<TaxRowOriginType> lRowTypes = GetTaxRowTypesByCalculationMode(pMode);
            if (lRowTypes == null)
            {
                return lYearTaxesDic;
            }

            if (Taxes != null && Taxes.Rows != null)
            {
                foreach (TaxRow lTaxRow in Taxes.Rows)
                {
                    if (lTaxRow != null && lRowTypes.Contains(lTaxRow.Type))
                    {
                        int lYear = lTaxRow.DateTime.Year;
                        int lMonth = lTaxRow.DateTime.Month;
                        lYearTaxesDic.ElementCount++;

                        lYearTaxesDic.Add(lYear, lMonth, lTaxRow.Rate, lTaxRow.GrossAmount, lTaxRow.NetAmount, lTaxRow.TaxAmount);
                    }
                }
            }

            return lYearTaxesDic;
        }

        /// <summary>
        /// Maps a calculation mode to the tax-row origin types it sums: reports use only Z1
        /// expected taxes, receipts use receipt totals, and positions use position taxes plus both
        /// adjustment kinds. An undefined enum value throws.
        /// </summary>
        private static List<TaxRowOriginType> GetTaxRowTypesByCalculationMode(YearTaxesCalculationMode pMode)
        {
            List<TaxRowOriginType> lRowTypes = new List<TaxRowOriginType>();

            switch (pMode)
            {
                case YearTaxesCalculationMode.ByReports:
                    lRowTypes.Add(TaxRowOriginType.ExpectedTaxesFinancialReportZ1);
                    break;
                case YearTaxesCalculationMode.ByReceipts:
                    lRowTypes.Add(TaxRowOriginType.ReceiptTax);
                    break;
                case YearTaxesCalculationMode.ByPositions:
                    lRowTypes.Add(TaxRowOriginType.PositionTax);
                    lRowTypes.Add(TaxRowOriginType.ChargeDiscountTaxAdjustment);
                    lRowTypes.Add(TaxRowOriginType.SalesClearTaxAdjustment);
                    break;
                case YearTaxesCalculationMode.Unknown:
                    return lRowTypes;
                default:
                    throw new ArgumentOutOfRangeException("pMode", pMode, null);
            }
            return lRowTypes;
        }

        /// <summary>
        /// The progress started inside WriteDataTablesToCSV is closed here, after index.xml has
        /// been written as well. The returned list ends with the XML file.
        /// </summary>
        protected override List<FileInfo> SerializeCSV(string pDir)
        {
            List<FileInfo> lFiles = new List<FileInfo>();
            // Rejects a null or empty path; the directory is created when missing, and files
            // already there are left in place.
            CreateAndEmptyDirectory(pDir);

            var lDataTableFiles = WriteDataTablesToCSV(pDir);

            lFiles.AddRange(lDataTableFiles);
            lFiles.Add(WriteMetadataAsXML(pDir));

            ReportProcessEnded();
            return lFiles;
        }

        /// <summary>
        /// Writes the DTD template next to the index under a fixed file name, joining the path with
        /// a backslash, and overwrites any existing copy.
        /// </summary>
        private static FileInfo WriteDTDFile(string pFullName)
        {
            string lContent = IDEAMetadataFilesTemplates.GetDTDFileAsString();

            FileInfo lFileInfo = new FileInfo(pFullName + "\\gdpdu-01-08-2002.dtd");
            File.WriteAllText(lFileInfo.FullName, lContent);

            return lFileInfo;
        }

        /// <summary>
        /// The DTD is written first because its file name goes into the DOCTYPE of index.xml.
        /// </summary>
        private FileInfo WriteMetadataAsXML(string pDirectory)
        {
            if (string.IsNullOrEmpty(pDirectory))
            {
                throw new ArgumentNullException("pDirectory");
            }

            var lDTDFile = WriteDTDFile(pDirectory);

            var lXmlSerializer = new XmlSerializer(SchemeMetadata.DataSet.GetType());
            FileInfo lXmlFile = new FileInfo(pDirectory + "\\index.xml");

            XmlWriter lWriter = XmlWriter.Create(lXmlFile.FullName);
            // The DOCTYPE names only the DTD file, not its full path, so index.xml resolves it
            // relative to its own folder.
            lWriter.WriteDocType("DataSet", null, lDTDFile.Name, null);

            // Mapping the empty prefix to the empty namespace stops XmlSerializer from adding its
            // default xsi and xsd namespace declarations to the root element.
            XmlSerializerNamespaces lSerializerNamespaces = new XmlSerializerNamespaces();
            lSerializerNamespaces.Add("", "");

            lXmlSerializer.Serialize(lWriter, SchemeMetadata.DataSet,lSerializerNamespaces);
            lWriter.Close();

            return lXmlFile;
        }

        #endregion Overrides

        #region Methods

        #region Public Methods

        /// <summary>
        /// Serializes the validation run and its error, warning and info messages with
        /// ServiceStack's CsvSerializer into four files named with ValidationFilePrefix. The
        /// overview file is written last but comes first in the returned list.
        /// </summary>
        private IEnumerable<FileInfo> WriteValidationTablesToCSV(string pPath)
        {
            List<FileInfo> lFiles = new List<FileInfo>();

            ValidationMessageList lErrorMessages = ValidationTestsRun.GetAllMessages(ValidationMessageClass.Error);
            ValidationMessageList lWarningMessages = ValidationTestsRun.GetAllMessages(ValidationMessageClass.Warning);
            ValidationMessageList lInfoMessages = ValidationTestsRun.GetAllMessages(ValidationMessageClass.Info);

            string lValidationOverview = CsvSerializer.SerializeToString(ValidationTestsRun);

            string lValidationErrorC4 = CsvSerializer.SerializeToString(lErrorMessages);
            string lValidationWarningC4 = CsvSerializer.SerializeToString(lWarningMessages);
            string lValidationInfoC4 = CsvSerializer.SerializeToString(lInfoMessages);

            FileInfo lValidationErrorsFile = new FileInfo(pPath + "\\" + ValidationFilePrefix + "Error.csv");
            FileInfo lValidationWarningsFile = new FileInfo(pPath + "\\" + ValidationFilePrefix + "Warning.csv");
            FileInfo lValidationInfoFile = new FileInfo(pPath + "\\" + ValidationFilePrefix + "Info.csv");
            FileInfo lValidationOverviewFile = new FileInfo(pPath + "\\" + ValidationFilePrefix + "Overview.csv");

            File.WriteAllText(lValidationErrorsFile.FullName, lValidationErrorC4);
            File.WriteAllText(lValidationWarningsFile.FullName, lValidationWarningC4);
            File.WriteAllText(lValidationInfoFile.FullName, lValidationInfoC4);
            File.WriteAllText(lValidationOverviewFile.FullName, lValidationOverview);

            lFiles.Add(lValidationOverviewFile);
            lFiles.Add(lValidationErrorsFile);
            lFiles.Add(lValidationWarningsFile);
            lFiles.Add(lValidationInfoFile);
            return lFiles;
        }

        /// <summary>
        /// The progress total is the row count across all five tables, and each table adds its own
        /// row count after its file is written. The progress therefore reaches the total once the
        /// report table is done.
        /// </summary>
        private IEnumerable<FileInfo> WriteDataTablesToCSV(string pPath)
        {
            EVVAVEXDataModel lModel = this;
            
            List<FileInfo> lFiles = new List<FileInfo>();

            // The count is taken once before writing; rows added by another thread during the
            // write are not reflected in the total.
            int lRowCount = lModel.GetAllRows().Count;

            InitMainProcess("writing data", lRowCount);

            if (ReceiptTable != null)
            {
                // A failed table write is passed on to the caller, so the export does not
                // report success with a table file missing.
                try
                {
                    lFiles.Add(ReceiptTable.WriteCSV(pPath));
                }
                catch (System.Exception)
                {
                    throw;
                }
                ReportMainProgress(ReceiptTable.Rows.Count);
            }

            if (PositionTable != null)
            {
                try
                {
                    lFiles.Add(PositionTable.WriteCSV(pPath));
                }
                catch (System.Exception)
                {
                    throw;
                }
                ReportMainProgress(PositionTable.Rows.Count);
            }

            if (Cashflow != null)
            {
                try
                {
                    lFiles.Add(Cashflow.WriteCSV(pPath));
                }
                catch (System.Exception)
                {
                    throw;
                }
                ReportMainProgress(Cashflow.Rows.Count);
            }

            if (Taxes != null)
            {
                try
                {
                    lFiles.Add(Taxes.WriteCSV(pPath));
                }
                catch (System.Exception)
                {
                    throw;
                }
                ReportMainProgress(Taxes.Rows.Count);
            }

            if (ReportTable != null)
            {
                try
                {
                    lFiles.Add(ReportTable.WriteCSV(pPath));
                }
                catch (System.Exception)
                {
                    throw;
                }
                ReportMainProgress(ReportTable.Rows.Count);
            }
            return lFiles;
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Throws for a null or empty path; otherwise it only ensures the directory exists.
        /// </summary>
        private static void CreateAndEmptyDirectory(string pPath)
        {
            if (string.IsNullOrEmpty(pPath))
            {
                throw new ArgumentNullException("pPath");
            }

            DirectoryInfo lDirectoryInfo = new DirectoryInfo(pPath);
            if (!lDirectoryInfo.Exists)
            {
                Directory.CreateDirectory(lDirectoryInfo.FullName);
            }
        }

        #region Postprocessing

        /// <summary>
        /// Receipt links are set first, then tax and cash-flow links; each of these three walks
        /// sorts its own rows and keeps no state between calls. Scheme metadata is generated only
        /// after every BelongsToPkID has been assigned.
        /// </summary>
        public override void DoPostProcessing()
        {
            SetProgressionIDInReceiptTable();
            SetProgressionIDInTaxTable_MethodB();
            SetProgressionIDInCashflowTable_MethodB();
            SchemeMetadata.GenerateMetadata(this);
        }

        /// <summary>
        /// Walks cash-flow rows from the highest PkID down. Each run of consecutive Z1
        /// expected-drawer rows starts a new map from cash-flow type to the first PkID seen in that
        /// run. Later, lower-PkID rows of a known entry type whose type is in the map are linked to
        /// that Z1 row. For example, Z1 Cash at 10, Z1 Card at 9 and a receipt Cash at 8 give the
        /// map {Cash:10, Card:9}, and row 8 gets BelongsToPkID 10.
        /// </summary>
        private void SetProgressionIDInCashflowTable_MethodB()
        {
            if (Cashflow == null || ReceiptTable == null)
            {
                return;
            }
            var lCashflowTable = Cashflow;
            // Null rows are removed from the table itself, not only from the sorted copy, so the
            // sort key can be read safely.
            lCashflowTable.Rows.RemoveAll(p => p == null);
            var lRows = lCashflowTable.Rows.OrderByDescending(p => p.PkID).ToList();

            InitMainProcess("Postprocessing cashflow-table", lCashflowTable.Rows.Count);
            Dictionary<CashFlowType, long> lZCashflow = new Dictionary<CashFlowType, long>();
            CashflowEntryType lLastCashflowEntryType = CashflowEntryType.Unknown;
            foreach (var lRow in lRows)
            {
                ReportMainProgress(1);
                
                if (lRow != null)
                {
                    if (!lRow.IsTraining)
                    {
                        // Other-report rows are skipped before the last entry type is updated, so
                        // they do not end a Z1 run or clear the map.
                        if (lRow.CashflowEntryType == CashflowEntryType.OtherReport) continue;

                        if (lRow.CashflowEntryType == CashflowEntryType.ExpectedDrawerStateFinancialZ1)
                        {
                            // Only the first Z1 row after a non-Z1 row starts a new map; the
                            // following Z1 rows add to the same map.
                            if (lLastCashflowEntryType != CashflowEntryType.ExpectedDrawerStateFinancialZ1)
                            {
                                lZCashflow = new Dictionary<CashFlowType, long>();    
                            }
                            
                            // Within one run a type keeps the PkID seen first, which is the
                            // highest because of the descending order.
                            if(!lZCashflow.ContainsKey(lRow.Type))
                                lZCashflow.Add(lRow.Type, lRow.PkID);
                        }
                        else
                        {
                            if (lRow.CashflowEntryType != CashflowEntryType.Unknown && lZCashflow.ContainsKey(lRow.Type))
                                lRow.BelongsToPkID = lZCashflow[lRow.Type];
                        }
                        lLastCashflowEntryType = lRow.CashflowEntryType;
                    }
                }
            }
            ReportProcessEnded();
        }

        /// <summary>
        /// Walks tax rows from the highest PkID down, like the cash-flow walk. A run of Z1
        /// expected-tax rows holds one row per rate. Receipt-total rows link to the Z1 row with
        /// their rate. Position and adjustment rows link to the receipt-total row of the same rate
        /// in the latest run of receipt-total rows, but only if both carry the same FkReceiptID.
        /// Unlike the cash-flow walk, other-report rows do update the last type here, so they end a
        /// Z1 or receipt run.
        /// </summary>
        private void SetProgressionIDInTaxTable_MethodB()
        {
            var lTaxTable = Taxes;
            if (lTaxTable == null)
            {
                return;
            }
            if (lTaxTable.Rows == null)
            {
                return;
            }

            lTaxTable.Rows.RemoveAll(p => p == null);
            var lRows = lTaxTable.Rows.OrderByDescending(p => p.PkID).ToList();

            InitMainProcess("Post-processing tax-table", lRows.Count);
            TaxRowList lZTaxRows = new TaxRowList();
            TaxRowList lLastReceiptTaxRows = new TaxRowList();
            TaxRowOriginType lLastTaxRowType = TaxRowOriginType.Unknown;

            foreach (var lRow in lRows)
            {
                ReportMainProgress(1);
                if (lRow != null)
                {
                    if (lRow.IsTraining == false)
                    {
                        if (lRow.Type == TaxRowOriginType.ExpectedTaxesFinancialReportZ1)
                        {
                            if (lLastTaxRowType != TaxRowOriginType.ExpectedTaxesFinancialReportZ1)
                            {
                                lZTaxRows = new TaxRowList();    
                            }
                            
                            // A second Z1 row with a rate already held in the run is not stored,
                            // so the first, higher-PkID row of that rate is used for linking.
                            if (!lZTaxRows.ContainsRate(lRow.Rate))
                                lZTaxRows.Add(lRow);
                        }
                        else
                        {
                            if (IsReceiptTaxType(lRow.Type))
                            {
                                // Any row type other than receipt total between two receipt-total
                                // rows starts a new receipt list. Position rows from one receipt
                                // therefore never match receipt totals from a receipt further up.
                                if (!IsReceiptTaxType(lLastTaxRowType))
                                {
                                    lLastReceiptTaxRows = new TaxRowList();    
                                }
                                // An exception from the add is swallowed, and the row is still
                                // linked to a Z1 row below.
                                try
                                {
                                    lLastReceiptTaxRows.Add(lRow);
                                }
                                catch (System.Exception)
                                {
                                }
                                if (lZTaxRows.ContainsRate(lRow.Rate))
                                {
                                    var lZRow = lZTaxRows.GetSingleRowByRate(lRow.Rate);
                                    if (lZRow != null)
                                    {
                                        lRow.BelongsToPkID = lZRow.PkID;
                                    }
                                }
                            }
                            else if (IsPositionTaxType(lRow.Type) && lLastReceiptTaxRows.ContainsRate(lRow.Rate))
                            {
                                var lSameReceiptRow = lLastReceiptTaxRows.GetSingleRowByRate(lRow.Rate);
                                if (lSameReceiptRow != null && lSameReceiptRow.FkReceiptID == lRow.FkReceiptID)
                                {
                                    lRow.BelongsToPkID = lSameReceiptRow.PkID;
                                }
                            }
                        }
                        lLastTaxRowType = lRow.Type;
                    }
                }
            }
        }

        /// <summary>
        /// Only the receipt-total type counts as a receipt tax here; the adjustment types are
        /// grouped with positions.
        /// </summary>
        private static bool IsReceiptTaxType(TaxRowOriginType pType)
        {
            return (pType == TaxRowOriginType.ReceiptTax);
        }

        private static bool IsPositionTaxType(TaxRowOriginType pType)
        {
            return pType == TaxRowOriginType.PositionTax || pType == TaxRowOriginType.ChargeDiscountTaxAdjustment ||
                   pType == TaxRowOriginType.SalesClearTaxAdjustment;
        }

        /// <summary>
        /// For each tax row with rate 0, looks up the receipt-tax rows of the same receipt. When
        /// there is exactly one and its rate is non-zero, that rate is copied over and a
        /// transformation note is added. For example, a rate-0 row on a receipt whose only tax row
        /// has rate 7 becomes rate 7; with two receipt-tax rows nothing changes.
        /// </summary>
        private void CreateTaxrateOfMissingTaxratesIfPossible()
        {
            var lTaxTable = Taxes;
            if (lTaxTable != null)
            {
                if (lTaxTable.Rows != null)
                {
                    InitMainProcess("PostProcessing Tax-table", lTaxTable.Rows.Count);

                    foreach (var lRow in lTaxTable.Rows)
                    {
                        ReportMainProgress(1);
                        if (lRow != null)
                        {
                            if (lRow.Rate == 0)
                            {
                                var lReceiptRows = lTaxTable.GetReceiptTaxesReceiptFK(lRow.FkReceiptID);
                                if (lReceiptRows != null)
                                {
                                    if (lReceiptRows.Count == 1)
                                    {
                                        var lReceiptTaxRow = lReceiptRows[0];
                                        if (lReceiptTaxRow != null)
                                        {
                                            if (lReceiptTaxRow.Rate != 0)
                                            {
                                                lRow.Rate = lReceiptTaxRow.Rate;
                                                lRow.Notes.AddNote(NoteSender.Transformation,
                                                                   "referenced to the only taxrate that was found in the receipt.");
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Attaches the position to its receipt object only; neither PositionTable nor Taxes is
        /// touched here. FkReceiptID 0 counts as unassigned and is rejected. An unknown receipt key
        /// throws rather than creating a receipt.
        /// </summary>
        public void AddPositionToReceipt(PositionRow pPositionRow)
        {
            if (pPositionRow == null)
            {
                throw new ArgumentNullException("pPositionRow");
            }

            if (pPositionRow.FkReceiptID == 0)
            {
                throw new ArgumentException("PositionRow is not assigned to any receipt");
            }

            if (ReceiptTable == null)
            {
                throw new System.Exception("No receipts exists");
            }

            ReceiptRow lReceipt = ReceiptTable.GetRowByPrimaryKey(pPositionRow.FkReceiptID);

            if (lReceipt == null)
            {
                throw new ArgumentException("ReceiptRow, the position is assigned to, does not exist");
            }
            // A receipt without a position list gets an empty one first, so positions added one by
            // one accumulate on the same list.
            if (lReceipt.Positions == null)
                lReceipt.Positions = new PositionRowList();
            lReceipt.Positions.Add(pPositionRow);
        }

        /// <summary>
        /// Walks tax rows in descending FkReceiptID order. Receipt-total and charge/discount rows
        /// link to the same-rate row in their own receipt's ReceiptTotalTaxes. Rows of report
        /// receipts feed a list of the latest closing report's taxes. Rows of missing or
        /// non-taxable receipts that come after such a report in the walk link to its row of the
        /// same rate.
        /// </summary>
        private void SetProgressionIDInTaxTable_MethodA()
        {
            var lTaxTable = Taxes;
            var lReceiptTable = ReceiptTable;
            var lReportTable = ReportTable;

            if (lTaxTable == null)
            {
                return;
            }
            if (lTaxTable.Rows == null)
            {
                return;
            }

            if (lReceiptTable == null)
            {
                return;
            }

            if (lReportTable == null)
            {
                return;
            }

            List<TaxRow> lZReportTaxes = new List<TaxRow>();

            lTaxTable.Rows.RemoveAll(p => p == null);
            var lRows = lTaxTable.Rows.OrderByDescending(p => p.FkReceiptID).ToList();

            InitMainProcess("Post-processing tax-table", lRows.Count);

            foreach (var lRow in lRows)
            {
                ReportMainProgress(1);
                if (lRow != null)
                {
                    if (TaxRowBelongsToReceipt(lRow))
                    {
                        var lCommonReceipt = lReceiptTable.GetRowByPrimaryKey(lRow.FkReceiptID);
                        if (lCommonReceipt != null)
                        {
                            if (lCommonReceipt.ReceiptTotalTaxes != null)
                            {
                                TaxRow lCommonReceiptTaxRow = lCommonReceipt.ReceiptTotalTaxes.GetSingleRowByRate(lRow.Rate);
                                if (lCommonReceiptTaxRow != null)
                                {
                                    lRow.BelongsToPkID = lCommonReceiptTaxRow.PkID;
                                }
                            }
                        }
                    }
                    else if (TaxRowBelongsToReport(lRow, lReceiptTable))
                    {
                        ReportRow lCommonReport = lReportTable.GetRowByForeignKey(lRow.FkReceiptID);
                        // Only closing reports take part. A closing Z report row is matched
                        // against the previously collected list before that list is replaced. It
                        // can therefore link to the same-rate row of the report seen just before
                        // it, or to an earlier row of its own report with the same rate.
                        if (lCommonReport.IsClosingReport)
                        {
                            if (lCommonReport.ReportMode == ReportMode.Z)
                            {
                                TaxRow lZRow = GetTaxRowByRate(lZReportTaxes, lRow.Rate);

                                
                                if (lZRow != null)
                                {
                                    lRow.BelongsToPkID = lZRow.PkID;
                                }
                            }

                            // The list holds rows of one report at a time: a row from a different
                            // report clears it before being added. For example, with rows of
                            // report 40 held, a row of report 30 empties the list and then starts
                            // it.
                            if (lZReportTaxes.Count > 0)
                            {
                                if (lZReportTaxes[0].FkReceiptID != lRow.FkReceiptID)
                                {
                                    lZReportTaxes.Clear();
                                }
                            }
                            lZReportTaxes.Add(lRow);
                        }
                    }
                    else if(lZReportTaxes.Count > 0)
                    {
                        var lReceiptRow = lReceiptTable.GetRowByPrimaryKey(lRow.FkReceiptID);

                        if (lReceiptRow == null || lReceiptRow.IsTaxableReceipt == false)
                        {
                            TaxRow lZRow = GetTaxRowByRate(lZReportTaxes, lRow.Rate);
                            if (lZRow != null)
                            {
                                lRow.BelongsToPkID = lZRow.PkID;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Marks every Z-mode report that the validation helper does not judge temporary as a
        /// closing report; other reports keep their current flag.
        /// </summary>
        private void SetClosingReports()
        {
            if (ReportTable == null)
            {
                return;
            }

            var lReportTable = ReportTable;
            if (lReportTable.Rows != null)
            {
                InitMainProcess("PostProcessing report-table", lReportTable.Rows.Count);

                foreach (var lRow in lReportTable.Rows)
                {
                    ReportMainProgress(1);

                    if (lRow != null)
                    {
                        if (lRow.ReportMode == ReportMode.Z)
                        {
                            if (!IDEAValidationHelper.IsTemporaryReport(lRow, lReportTable))
                            {
                                lRow.IsClosingReport = true;
                            }
                        }
                    }
                }

                ReportProcessEnded();
            }
        }

        #endregion Postprocessing

        /// <summary>
        /// Null entries are skipped. A position without DataOrigin throws, and positions earlier in
        /// the list stay attached to their receipts.
        /// </summary>
        public void AddPositions(List<PositionRow> pPositionRows)
        {
            if (pPositionRows != null)
            {
                foreach (var lPositionRow in pPositionRows)
                {
                    if (lPositionRow != null)
                    {
                        if (string.IsNullOrEmpty(lPositionRow.DataOrigin))
                        {
                            throw new DataModellException(lPositionRow, DataModelExceptionTypes.MissingRowDataOrigin);
                        }
                        AddPositionToReceipt(lPositionRow);
                    }
                }
            }
        }

        /// <summary>
        /// Walks receipts from the highest PkID down and remembers the last closing Z1 financial
        /// report receipt seen. Each later, lower-PkID receipt that is neither training, copy nor
        /// report gets BelongsToPkID set to it. For example, Z1 receipt 50 followed by receipts 49
        /// and 48 links both to 50, until another closing Z1 receipt replaces it. Receipts above
        /// the highest Z1 stay unlinked.
        /// </summary>
        private void SetProgressionIDInReceiptTable()
        {
            var lReceiptTable = ReceiptTable;
            var lReportTable = ReportTable;

            if (lReceiptTable == null)
            {
                return;
            }

            if (lReportTable == null)
            {
                return;
            }

            if (lReceiptTable.Rows == null)
            {
                return;
            }

            if (lReportTable.Rows == null)
            {
                return;
            }

            lReceiptTable.Rows.RemoveAll(p => p == null);
            var lRows = lReceiptTable.Rows.OrderByDescending(p => p.PkID).ToList();

            ReceiptRow lLastZFinancialReceiptRow = null;

            InitMainProcess("Postprocessing receipt-table", lReceiptTable.Rows.Count);
            foreach (var lRow in lRows)
            {
                ReportMainProgress(1);

                if (lRow != null)
                {
                    if (IDEAValidationHelper.ReceiptRowIsClosingZ1FinancialReport(lRow, lReportTable))
                    {
                        lLastZFinancialReceiptRow = lRow;
                    }
                    else if (lRow.IsTraining == false && lRow.IsCopy == false)
                    {
                        if (lLastZFinancialReceiptRow != null && lRow.ReceiptType != ReceiptType.AnyReport)
                        {
                            lRow.BelongsToPkID = lLastZFinancialReceiptRow.PkID;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For each cash-flow row whose receipt is a report, finds the receipts whose BelongsToPkID
        /// is that report's receipt, and relinks their cash-flow rows. Rows of training receipts
        /// are reset to 0, and rows of the same cash-flow type point at the report's row. This
        /// depends on receipt links having been set first.
        /// </summary>
        private void SetProgressionIDInCashflowTable_MethodA()
        {
            if (Cashflow == null || ReceiptTable == null)
            {
                return;
            }
            var lCashTable = Cashflow;
            var lReceiptTable = ReceiptTable;
            if (lCashTable.Rows != null)
            {
                InitMainProcess("Postprocessing cashflow-table", lCashTable.Rows.Count);
                foreach (var lRow in lCashTable.Rows)
                {
                    ReportMainProgress(1);
                    if (lRow != null)
                    {
                        var lZReceipt = lReceiptTable.GetRowByPrimaryKey(lRow.FkReceiptID);

                        if (lZReceipt != null && IDEAValidationHelper.IsReport(lZReceipt))
                        {
                            var lReceipts = lReceiptTable.GetByBelongsToZ(lZReceipt.PkID);
                            if (lReceipts != null)
                            {
                                foreach (var lReceipt in lReceipts)
                                {
                                    if (lReceipt != null)
                                    {
                                        var lSameReceiptCashflowRows = lCashTable.GetByFKReceipt(lReceipt.PkID);
                                        if (lSameReceiptCashflowRows != null)
                                        {
                                            foreach (var lOldRow in lSameReceiptCashflowRows)
                                            {
                                                if (lOldRow != null)
                                                {
                                                    if (lReceipt.IsTraining)
                                                    {
                                                        lOldRow.BelongsToPkID = 0;
                                                    }
                                                    else if (lOldRow.Type == lRow.Type)
                                                    {
                                                         lOldRow.BelongsToPkID = lRow.PkID;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            ReportProcessEnded();
        }

        /// <summary>
        /// The receipt is stored first, and positions and cash flow are then filed under
        /// pReceiptRow.PkID as read after that add. Tax rows come only from taxable receipts. The
        /// total cash flow is computed last, after the cash-flow rows have been added.
        /// </summary>
        public void AddReceipt(ReceiptRow pReceiptRow)
        {
            if (pReceiptRow == null)
            {
                throw new ArgumentNullException("pReceiptRow");
            }

            if (ReceiptTable == null)
            {
                ReceiptTable = new ReceiptTable(this);
            }

            ReceiptTable.Add(pReceiptRow);
            AddReceiptRowToTaxTable(pReceiptRow);
            if (pReceiptRow.Positions != null)
            {
                PositionTable.Add(pReceiptRow.Positions, pReceiptRow.PkID);
            }

            if (pReceiptRow.Cashflow != null)
            {
                Cashflow.Add(pReceiptRow.Cashflow, pReceiptRow.PkID);
            }
            pReceiptRow.SetTotalCashflow();
        }

        /// <summary>
        /// Represents a report as a receipt row of type AnyReport carrying the report's turnover
        /// and taxes. The type is raised to FinancialZ1 for a logical report with interval 1 in Z
        /// mode; for example, a logical Z report with interval 2 stays AnyReport.
        /// </summary>
        private static ReceiptRow CreateReceiptRowByReportRow(ReportRow pReportRow, long pReceiptNumber, long pCashregisterNumber)
        {
            if (pReportRow == null)
            {
                throw new ArgumentNullException("pReportRow");
            }
            ReceiptRow lReceiptRow = new ReceiptRow(pReportRow.DateTime, pReportRow.DataOrigin, pReportRow.Clerk)
                                         {
                                             ReceiptType = ReceiptType.AnyReport,
                                             TotalTurnover = pReportRow.Turnover,
                                             ReceiptNumber = pReceiptNumber,
                                             CashregisterNumber = pCashregisterNumber
                                         };

            if (pReportRow.ReportType == ReportType.Logical && pReportRow.Interval == 1 && pReportRow.ReportMode == ReportMode.Z)
            {
                lReceiptRow.ReceiptType = ReceiptType.FinancialZ1;
            }

            lReceiptRow.SetReceiptTotalTaxesManually(pReportRow.Taxes);
            return lReceiptRow;
        }

        /// <summary>
        /// Null and non-taxable receipts add no tax rows. Otherwise position taxes, charge/discount
        /// amounts and receipt totals are added in that order.
        /// </summary>
        private void AddReceiptRowToTaxTable(ReceiptRow pReceiptRow)
        {
            if (pReceiptRow == null)
            {
                return;
            }

            if (pReceiptRow.IsTaxableReceipt == false)
            {
                return;
            }

            if (pReceiptRow.ReceiptNumber == 100)
            {
                Console.WriteLine();
            }
            
            Taxes.AddPositionTaxes(pReceiptRow);
            Taxes.AddChargeDiscountAmounts(pReceiptRow);
            Taxes.AddReceiptTotalTaxes(pReceiptRow);
            
        }

        /// <summary>
        /// Rates are resolved before the receipt row copies the report's taxes. The receipt row is
        /// stored first so its PkID can key the report and the tax rows.
        /// </summary>
        public void AddReport(ReportRow pReportRow, long pReceiptNumber, long pCashregisterNumber)
        {
            if (pReportRow == null)
            {
                throw new ArgumentNullException("pReportRow");
            }

            if (pReportRow.Taxes != null)
            {
                pReportRow.Taxes.ResolveAllRates();
            }

            ReceiptRow lRow = CreateReceiptRowByReportRow(pReportRow, pReceiptNumber, pCashregisterNumber);

            if (ReceiptTable == null)
            {
                ReceiptTable = new ReceiptTable(this);
            }
            ReceiptTable.Add(lRow);

            if (ReportTable == null)
            {
                ReportTable = new ReportTable(this);
            }
            ReportTable.Add(pReportRow, lRow.PkID);

            if (lRow.ReceiptTotalTaxes != null)
            {
                TaxRowOriginType lType = TaxRowOriginType.OtherReport;
                if(ReportRowIsFinancialZ1(pReportRow))
                {
                    lType = TaxRowOriginType.ExpectedTaxesFinancialReportZ1;
                }
                // Tax rows from a financial Z1 report are typed as expected Z1 taxes, which makes
                // them anchors in the tax-linking walk and part of the by-reports totals.
                Taxes.Add(lRow.ReceiptTotalTaxes, lRow.PkID, lType);
            }
            if (pReportRow.Cashflow != null)
            {
                CashflowEntryType lType = CashflowEntryType.OtherReport;
                if (ReportRowIsFinancialZ1(pReportRow))
                {
                    lType = CashflowEntryType.ExpectedDrawerStateFinancialZ1;
                }
                pReportRow.Cashflow.SetEntryTypeToAll(lType);
                // Cash-flow rows are filed under the report's FkReceipt value, while the report
                // and tax rows use the new receipt row's PkID.
                Cashflow.Add(pReportRow.Cashflow, pReportRow.FkReceipt);
            }
            if (pReportRow.Cashflow != null)
            {
                lRow.SetTotalCashflow(pReportRow.Cashflow);
            }

            // The charge/discount and cancellation amounts are taken from the report as given
            // rather than computed from positions.
            lRow.SetChargeDiscountAmount(pReportRow.ChargeDiscountAmount);
            lRow.SetCancellationAmountMnaually(pReportRow.CancellationAmount);
        }

        /// <summary>
        /// Uses the same rule as CreateReceiptRowByReportRow, so a report whose receipt row is
        /// FinancialZ1 also gets Z1-typed taxes and cash flow. Null yields false.
        /// </summary>
        private static bool ReportRowIsFinancialZ1(ReportRow pReportRow)
        {
            if (pReportRow == null)
            {
                return false;
            }
            return (pReportRow.ReportType == ReportType.Logical && pReportRow.Interval == 1 &&
                    pReportRow.ReportMode == ReportMode.Z);
        }

        /// <summary>
        /// The receipt number becomes the report's FkReceipt, and the cash-register number is not
        /// stored on the report.
        /// </summary>
        private static ReportRow CreateReportRow(DateTime pDate, string pDataOrigin, Clerk pClerk, long pReceiptNumber, long pReportNumber, Tables.Report.General.ReportType pType, Tables.Report.General.ReportMode pMode,
                                                 int pInterval, int pCashregisterNumber)
        {
            ReportRow lReportRow = new ReportRow(pDate, pDataOrigin, pClerk)
                                       {
                                           FkReceipt = pReceiptNumber,
                                           Interval = pInterval,
                                           ReportType = pType,
                                           ReportMode = pMode,
                                           ReportID = pReportNumber
                                       };
            return lReportRow;
        }

        /// <summary>
        /// Convenience overload: builds the report from loose values and then follows the same path
        /// as AddReport(ReportRow). When omitted, the data origin defaults to an empty string, the
        /// clerk to null and the register to 1.
        /// </summary>
        public void AddReport(long pReceiptNumber, long pReportNumber, Tables.Report.General.ReportType pType,
                              Tables.Report.General.ReportMode pMode, int pInterval, TaxRowList pTaxes,
                              CashflowRowList pCashflow, DateTime pDate, string pDataOrigin = "", Clerk pClerk = null, int pCashregisterNumber = 1)
        {
            ReportRow lReportRow = CreateReportRow(pDate, pDataOrigin, pClerk, pReceiptNumber, pReportNumber, pType, pMode, pInterval, pCashregisterNumber);
            
            lReportRow.Taxes = pTaxes;
            lReportRow.Cashflow = pCashflow;

            AddReport(lReportRow, pReceiptNumber, pCashregisterNumber);
            
        }

        /// <summary>
        /// Does not stop at the first hit, so with several rows of one rate the last one in the
        /// list is returned. For example, rows of rates 7, 19, 19 return the second 19 row; a null
        /// list or no match yields null.
        /// </summary>
        private static TaxRow GetTaxRowByRate(List<TaxRow> pRows, decimal pRate)
        {
            TaxRow lTaxRow = null;
            if (pRows != null)
            {
                foreach (var lRow in pRows)
                {
                    if (lRow != null)
                    {
                        if (lRow.Rate == pRate)
                        {
                            lTaxRow = lRow;
                        }
                    }
                }
            }
            return lTaxRow;
        }

        /// <summary>
        /// Receipt totals and charge/discount adjustments count as receipt taxes; null yields
        /// false.
        /// </summary>
        private static bool TaxRowBelongsToReceipt(TaxRow pTaxRow)
        {
            if (pTaxRow == null)
            {
                return false;
            }
            return (pTaxRow.Type == TaxRowOriginType.ReceiptTax ||
                    pTaxRow.Type == TaxRowOriginType.ChargeDiscountTaxAdjustment);
        }

        /// <summary>
        /// Decides by the receipt row the tax row points to, and is true only for AnyReport. A
        /// missing receipt yields false, while null arguments throw.
        /// </summary>
        private static bool TaxRowBelongsToReport(TaxRow pTaxRow, ReceiptTable pReceiptTable)
        {
            if (pReceiptTable == null)
            {
                throw new ArgumentNullException("pReceiptTable");
            }
            if (pTaxRow == null)
            {
                throw new ArgumentNullException("pTaxRow");
            }
            long lPkID = pTaxRow.FkReceiptID;
            ReceiptRow lRow = pReceiptTable.GetRowByPrimaryKey(lPkID);
            if (lRow == null)
            {
                return false;
            }
            return lRow.ReceiptType == ReceiptType.AnyReport;
        }

        /// <summary>
        /// Collects rows in the order receipts, reports, taxes, cash flow, positions into a new
        /// list, so callers may change it without touching the tables. Tables whose Rows list is
        /// null contribute nothing.
        /// </summary>
        public List<AMDIdeaBaseRow> GetAllRows()
        {
            List<AMDIdeaBaseRow> lAllRows = new List<AMDIdeaBaseRow>();

            if (ReceiptTable != null && ReceiptTable.Rows != null)
            {
                lAllRows.AddRange(ReceiptTable.Rows);
            }
            if (ReportTable != null && ReportTable.Rows != null)
            {
                lAllRows.AddRange(ReportTable.Rows);
            }
            if (Taxes != null && Taxes.Rows != null)
            {
                lAllRows.AddRange(Taxes.Rows);
            }
            if (Cashflow != null && Cashflow.Rows != null)
            {
                lAllRows.AddRange(Cashflow.Rows);
            }
            if (PositionTable != null && PositionTable.Rows != null)
            {
                lAllRows.AddRange(PositionTable.Rows);
            }

            return lAllRows;
        }

        #endregion Private Methods

        #endregion Methods

        #region Fields

        /// <summary>
        /// Backing fields of the lazily created table properties; only code reading these fields
        /// directly can see null.
        /// </summary>
        private ReceiptTable mReceipt;

        private ReceiptPositionTable mReceipt_position;

        private CashFlowTable mCashflow;

        private TaxesTable mTaxes;

        private ReportTable mReport;

        #endregion Fields
    }
}
