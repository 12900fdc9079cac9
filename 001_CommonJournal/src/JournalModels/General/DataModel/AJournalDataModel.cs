/*
 * Holds a journal's files, index and metadata, and optionally a validator, searcher, analyzer and
 * converter list; it exports the model to JSON, XML or CSV, runs validation, answers queries from
 * the index and converts the model into other models. The index comes from CreateIndex, called
 * either directly by CreateIndex_Sync or on the IndexCreator worker, whose completion handler
 * stores the result in JournalIndex. Query methods build the index synchronously when it is
 * missing and fall back to null, MinValue or BaseData when it stays null. Convert picks a
 * converter by target model, links the result to its source through BaseData and can export it
 * with ExportToFile. Subclasses supply CreateIndex, SetFiles, Interpret and the other members that
 * throw NotSupportedException here.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Common_Journal.Converter;
using Common_Journal.Converter.ResultParameter;
using Common_Journal.General;
using Common_Journal.General.Enumerals;
using Common_Journal.General.Extensions;
using Common_Journal.General.StatusReporting;
using Common_Journal.General.TaxpayerInfo;
using Common_Journal.Helper.JournalLoader;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Element;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Validation;
using Common_Journal.JournalModels.General.Analysis;
using Common_Journal.JournalModels.General.Export;
using Common_Journal.JournalModels.General.Interpreter;
using Common_Journal.JournalModels.General.Interpreter.FileIndex;
using Common_Journal.JournalModels.General.Interpreter.InterpreterMetadata;
using Common_Journal.JournalModels.General.Interpreter.JournalMetadata;
using Common_Journal.JournalModels.General.Interpreter.JournalMetadata.Producer;
using Common_Journal.JournalModels.General.Searcher;
using Common_Journal.JournalModels.General.Validation;
using Newtonsoft.Json;
using AValidator = Common_Journal.JournalModels.General.Validation.AValidator;
using ValidationTestList = Common_Journal.JournalModels.General.Validation.ValidationTestList;

// ReSharper disable once CheckNamespace
namespace Common_Journal.JournalModels.General.DataModel
{
    /// <summary>
    /// Fields marked IgnoreDataMember and XmlIgnore (validator, searcher, analyzer, workers, file
    /// list, base path) are left out of DataContract and XML serialization, so a model read back
    /// with DeserializeXml has none of them.
    /// </summary>
    [Serializable]
    public abstract class AJournalDataModel : AStatusReportingComponent
    {
        private AValidator mValidator;
        /// <summary>
        /// Set only by the constructor, as the model name followed by "_Validation_".
        /// </summary>
        protected string ValidationFilePrefix;
        /// <summary>
        /// A model without a CSV form writes no files, as ExportToFile does for other formats.
        /// </summary>
        public virtual List<FileInfo> SerializeCSV(string pDir)
        {
            return new List<FileInfo>();
        }

        /// <summary>
        /// Models that are only built by a converter are not read from files and have no index;
        /// the members that read files throw NotSupportedException for them.
        /// </summary>
        protected virtual JournalIndex CreateIndex()
        {
            return null;
        }

        /// <summary>
        /// A null list is treated as empty, so nothing happens. Each file goes to the single-file
        /// overload, which throws here unless a subclass overrides it.
        /// </summary>
        public virtual void SetFiles(List<FileInfo> pFiles, bool pFilterFiles = true)
        {
            foreach (var file in pFiles ?? new List<FileInfo>())
            {
                SetFiles(file, pFilterFiles);
            }
        }

        public virtual void SetFiles(FileInfo pFile, bool pFilterFiles = true)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// For a converted model this is the model it was converted from; GetDataProducer falls
        /// back to it when there is no index.
        /// </summary>
        public AJournalDataModel BaseData { get; set; }
        public Common_Journal.General.TaxpayerInfo.TaxpayerInfo TaxpayerInfo { get; set; }

        [IgnoreDataMember]
        [XmlIgnore]
        public ValidationTestList ValidationTestsRun { get; set; }

        public JournalDataModelMetadata JournalDataModelMetadata { get; set; }

        [IgnoreDataMember]
        [XmlIgnore]
        public InterpreterMetadata InterpreterMetadata { get; set; }

        [IgnoreDataMember]
        [XmlIgnore]
        public DirectoryInfo BasePath { get; set; }

        [IgnoreDataMember]
        [XmlIgnore]
        public AJournalModelSearcher Searcher { get; set; }

        public JournalIndex JournalIndex { get; set; }

        [IgnoreDataMember]
        [XmlIgnore]
        public JournalFiles FileInfo
        {
            // Created on first read, so the getter never returns null, even after null has been
            // assigned.
            get { return mFileInfo ?? (mFileInfo = new JournalFiles()); }
            set { mFileInfo = value; }
        }

        [IgnoreDataMember]
        [XmlIgnore]
        public AValidator Validator
        {
            get { return mValidator; }
            protected set
            {
                mValidator = value;
            }
        }

        [IgnoreDataMember]
        [XmlIgnore]
        public AJournalAnalyzer Analyzer { get; set; }

        /// <summary>
        /// Metadata is looked up by model name and scheme version; if the factory finds none, an
        /// empty metadata object is used. The Validateable, Searchable and Analyzable flags are set
        /// only for collaborators that are passed in. Searcher and analyzer receive this instance
        /// through SetModel while the base constructor runs, before any derived constructor body.
        /// </summary>
        protected AJournalDataModel(FiscalDataModel pModelName, string pSchemeVersion, AValidator pValidator,
            AJournalModelSearcher pSearcher, AJournalAnalyzer pAnalyzer, JournalConverterList pConverter)
        {
            JournalDataModelMetadata = DatamodelFactory.GetMetadataByType(pModelName, pSchemeVersion) ??
                                       new JournalDataModelMetadata();
            ValidationFilePrefix = pModelName + "_Validation_";

            Validator = pValidator;
            if (Validator != null)
            {
                JournalDataModelMetadata.Validateable = true;
            }

            Searcher = pSearcher;
            if (Searcher != null)
            {
                JournalDataModelMetadata.Searchable = true;
                Searcher.SetModel(this);
            }

            Analyzer = pAnalyzer;
            if (Analyzer != null)
            {
                JournalDataModelMetadata.Analyzable = true;
                Analyzer.SetModel(this);
            }
            Converter = pConverter;
        }

        public JournalConverterList Converter { get; set; }

        /// <summary>
        /// The directory is created if it is missing. An ExportDataFormat other than Json, CSV or
        /// Xml writes nothing and returns an empty file list.
        /// </summary>
        public ExportResult ExportToFile(JournalExportParameter pPara)
        {
            if (pPara == null)
            {
                throw new ArgumentNullException("pPara");
            }
            if (pPara.Directory == null)
            {
                throw new ArgumentException();
            }
            List < FileInfo > result = new List<FileInfo>();

            if (!pPara.Directory.Exists)
            {
                Directory.CreateDirectory(pPara.Directory.FullName);
            }
            if (pPara.ExportDataFormat == ExportDataFormat.Json)
            {
                result = SerializeJson(pPara.Directory.FullName);
            }
            else if (pPara.ExportDataFormat == ExportDataFormat.CSV)
            {
                result = SerializeCSV(pPara.Directory.FullName);
            }
            else if (pPara.ExportDataFormat == ExportDataFormat.Xml)
            {
                result = SerializeXml(pPara.Directory.FullName);
            }
            return new ExportResult {Files = result};
        }

        protected virtual List<FileInfo> SerializeJson(string pDir)
        {
            // Ignoring reference loops skips a property that points back to an object already
            // being written, so cycles do not make serialization throw.
            JsonSerializerSettings json = new JsonSerializerSettings {ReferenceLoopHandling = ReferenceLoopHandling.Ignore};
            // Serializes the runtime type, so the subclass's public properties are included.
            string serialise = JsonConvert.SerializeObject(this, Formatting.Indented, json);

            string fileName = CreateFileName();

            // The file is named by CreateFileName and overwritten if it exists.
            FileInfo fileInfo = new FileInfo(pDir + "\\" + fileName);
            System.IO.File.WriteAllText(fileInfo.FullName, serialise);

            return new List<FileInfo>() { fileInfo };
        }

        protected Newtonsoft.Json.Linq.JArray DeserializeToJArray(FileInfo pFile)
        {
            // The file must hold a JSON array at its top level, otherwise the cast throws
            // InvalidCastException.
            return (Newtonsoft.Json.Linq.JArray)JsonConvert.DeserializeObject(ReadFileIntoString(pFile));
        }

        private string ReadFileIntoString(FileSystemInfo pFile)
        {
            if (pFile == null)
            {
                throw new ArgumentNullException();
            }
            return System.IO.File.ReadAllText(pFile.FullName);
        }

        /// <summary>
        /// Example: a model whose NameAsString is N and whose version string is V gives "N_V.json".
        /// With no metadata the name is "NotSet.json".
        /// </summary>
        protected string CreateFileName()
        {
            string result = GetDataModelName();
            if (JournalDataModelMetadata != null)
            {
                result += "_" + JournalDataModelMetadata.GetVersionAsString();
            }
            result += ".json";
            return result;
        }

        protected AJournalDataModel DeserializeXml(FileInfo pInfo)
        {
            if (pInfo == null)
            {
                throw new ArgumentNullException();
            }
            // The serializer is built for the runtime type, so the file must contain XML written
            // for the same concrete subclass.
            XmlSerializer serializer = new XmlSerializer(GetType());
            AJournalDataModel resultModel;
            FileStream fs = new FileStream(pInfo.FullName, FileMode.Open);
            try
            {
                resultModel = (AJournalDataModel) serializer.Deserialize(fs);

            }
            catch (Exception)
            {
                fs.Close();
                throw;
            }
            finally
            {
                fs.Close();
            }
            return resultModel;
        }

        protected virtual List<FileInfo> SerializeXml(string pDir)
        {
            if (String.IsNullOrEmpty(pDir))
            {
                throw new ArgumentNullException(pDir);
            }
            string dir = pDir;
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            XmlSerializer serializer = new XmlSerializer(GetType());
            // Unlike the JSON file name, this one has no version, and FileMode.Create overwrites
            // an existing file.
            string file = dir + "\\" + GetDataModelName() + ".xml";
            FileStream fs = new FileStream(file, FileMode.Create);
            try
            {
                serializer.Serialize(fs, this);
            }
            catch (Exception)
            {
                fs.Close();
                throw;
            }
            finally
            {
                fs.Close();
            }

            FileInfo result = new FileInfo(file);

            return new List<FileInfo>() { result };
        }

        /// <summary>
        /// Starts a background build only when there is no index and the worker is idle. The index
        /// is set only when RunWorkerCompleted fires, so a caller that reads JournalIndex right
        /// after this usually still sees null.
        /// </summary>
        protected void CreateIndexOnce()
        {
            if (JournalIndex == null && IndexCreator != null && !IndexCreator.IsBusy)
            {
                IndexCreator.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Unlike CreateIndexOnce, this starts a rebuild even when an index already exists, as long
        /// as the worker is idle.
        /// </summary>
        public void CreateIndex_Async()
        {
            if (IndexCreator != null && !IndexCreator.IsBusy)
            {
                IndexCreator.RunWorkerAsync();
            }
        }
        /// <summary>
        /// Builds the index on the calling thread. With the base CreateIndex the result is null, so
        /// later calls try again each time.
        /// </summary>
        public void CreateIndex_Sync()
        {
            if (JournalIndex == null)
                JournalIndex = CreateIndex(); 
        }

        /// <summary>
        /// copy this model to a folder
        /// </summary>
        /// <param name="pTargetDir"></param>
        /// <returns></returns>
        public List<FileInfo> CopyTo(string pTargetDir)
        {
            // The list returned holds the source files, not the copies. Copies overwrite existing
            // files in the target folder, and files without a directory are skipped.
            FileInfoList files = new FileInfoList();
            if (FileInfo != null)
            {
                foreach (var item in FileInfo)
                {
                    if (item != null && item.Directory != null)
                    {
                        string targetDir = pTargetDir + "\\";
                        if (!Directory.Exists(targetDir))
                        {
                            Directory.CreateDirectory(targetDir);
                        }
                        targetDir = targetDir + "\\" + item.Name;
                        item.CopyTo(targetDir, true);
                        files.Add(item);
                    }
                }
            }

            return files;
        }

        public void DoPostProcessing()
        {
        }

        /// <summary>
        /// Without a parameter, the model validates itself. Without a validator, the result of the
        /// last run is returned unchanged, which is null if no run has happened.
        /// </summary>
        public ValidationTestList RunValidationTests(ModelValidationParameter pPara = null)
        {
            if (pPara == null)
            {
                pPara = new ModelValidationParameter()
                {
                    ModelToValidate = this
                };
            }
            if (Validator != null)
            {
                ValidationTestsRun = Validator.RunAll(pPara);
            }
            return ValidationTestsRun;
        }

        /// <summary>
        /// Adds up the byte lengths of all non-null files in the file list.
        /// </summary>
        public long GetFileSize()
        {
            long result = 0;
            if (FileInfo != null)
            {
                foreach (var item in FileInfo)
                {
                    if (item != null)
                    {
                        result = result + item.Length;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Builds the index synchronously if it is missing; returns null when no index can be
        /// built.
        /// </summary>
        public TSEInfo GetLastTSEInfo()
        {
            if (JournalIndex == null)
            {
                CreateIndex_Sync();
            }
            if (JournalIndex != null)
            {
                return JournalIndex.GetLastTSEInfo();
            }
            return null;
        }

        public DataProducerList GetAllDataProducer()
        {
            if (JournalIndex == null)
            {
                CreateIndex_Sync();
            }
            if (JournalIndex != null)
            {
                return JournalIndex.GetDataProducer();
            }
            return null;
        }
        /// <summary>
        /// Keeps only the producers whose IsComplete returns true, in the order the index returns
        /// them.
        /// </summary>
        public DataProducerList GetAllCompleteDataProducer()
        {
            var returnValue = new DataProducerList();
            foreach (var item in GetAllDataProducer())
            {
                if (item.IsComplete())
                {
                    returnValue.Add(item);
                }
            }
            return returnValue;
        }

        protected DateList GetContainingDates()
        {
            // The index is built asynchronously here, so the first call usually returns null while
            // the worker is still running.
            CreateIndexOnce();
            return JournalIndex == null ? null : JournalIndex.GetAllDates();
        }

        public string GetDataModelName()
        {
            return JournalDataModelMetadata != null ? JournalDataModelMetadata.NameAsString : "NotSet";
        }
        public string GetVersionAsString()
        {
            return JournalDataModelMetadata != null ? JournalDataModelMetadata.GetVersionAsString() : "0.0.0";
        }
        public override string ToString()
        {
            // Example: "N\n2048 byte(s)" for a model named N whose files total 2048 bytes.
            return GetDataModelName() + "\n" + GetFileSize() + " byte(s)";
        }

        public ADataProducerInfo GetDataProducer()
        {
            if (JournalIndex == null)
            {
                CreateIndex_Sync();
            }
            if (JournalIndex != null)
            {
                // Security models report the last TSE info; all other models report the newest
                // complete cash register info.
                if (this is ASecurityDataModel)
                {
                    return JournalIndex.GetLastTSEInfo();
                }
                return JournalIndex.GetNewestCompleteCashregisterInfo();
            }
            // A model made by a converter has no index of its own; its data comes from BaseData.
            return BaseData?.GetDataProducer();
        }

        public DateTime GetLastAccessDate()
        {
            if (JournalIndex == null)
            {
                CreateIndex_Sync();
            }
            if (JournalIndex != null)
            {
                // Security models use the highest transaction date, other models the highest date
                // in the index; DateTime.MinValue means no index could be built.
                if (this is ASecurityDataModel)
                {
                    return JournalIndex.GetHighestTransactionDate();
                }
                return JournalIndex.GetHighestDate();
            }
            return DateTime.MinValue;
        }

        private BackgroundWorker mIndexCreator;
        /// <summary>
        /// Created on first access with its handlers attached once; the worker can report progress.
        /// </summary>
        public BackgroundWorker IndexCreator
        {
            get
            {
                if (mIndexCreator == null)
                {
                    mIndexCreator = new BackgroundWorker {WorkerReportsProgress = true};
                    mIndexCreator.DoWork += IndexCreatorDoWork;
                    mIndexCreator.RunWorkerCompleted += IndexCreatorDoWorkCompleted;
                }
                return mIndexCreator;
            }
        }

        void IndexCreatorDoWorkCompleted(object pSender, RunWorkerCompletedEventArgs pE)
        {
            if (pE == null)
            {
                return;
            }
            // Runs on completion; a failed build leaves the index null.
            JournalIndex = pE.Error == null ? pE.Result as JournalIndex : null;
        }

        private  void IndexCreatorDoWork(object pSender, DoWorkEventArgs pE)
        {
            if (pE == null)
            {
                return;
            }
            // The result is handed to IndexCreatorDoWorkCompleted, which stores it as JournalIndex
            // on completion.
            pE.Result = CreateIndex(); 
        }
        private BackgroundWorker mInterpreteWorker;

        public BackgroundWorker InterpreteWorker
        {
            get
            {
                if (mInterpreteWorker == null)
                {
                    mInterpreteWorker = new BackgroundWorker { WorkerReportsProgress = true };
                    mInterpreteWorker.DoWork += InterpreteDoWork;
                }
                return mInterpreteWorker;
            }
        }

        void InterpreteDoWork(object pSender, DoWorkEventArgs pE)
        {
            
            // Only an InterpretationParameter argument starts interpretation; any other argument,
            // or none, makes the worker do nothing. No completion handler is attached.
            if (pE == null || pE.Argument == null)
            {
                return;
            }
            var interpretationParameter = pE.Argument as InterpretationParameter;
            if (interpretationParameter == null)
            {
                return;
            }
            Interpret(interpretationParameter);

        }

        public virtual void Interpret(InterpretationParameter pPara)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Interprets without any filter.
        /// </summary>
        public virtual void InterpretAll()
        {
            Interpret(new InterpretationParameter());
        }

        public virtual DirectoryInfo GetBasePath()
        {
            throw new NotSupportedException();
        }

        public virtual AJournalDataModel Upgrade()
        {
            throw new NotSupportedException();
        }

        private BackgroundWorker mConvertWorker;
        public BackgroundWorker ConvertWorker
        {
            get
            {
                if (mConvertWorker == null)
                {
                    mConvertWorker = new BackgroundWorker();

                    mConvertWorker.WorkerReportsProgress = true;
                    mConvertWorker.DoWork += ConvertWorkerDoWork;
                }
                return mConvertWorker;
            }
        }
        void ConvertWorkerDoWork(object pSender, DoWorkEventArgs pE)
        {
            // The ConversionResult becomes the worker's Result; a non-ConversionParameter argument
            // reaches Convert as null and throws ArgumentNullException.
            pE.Result = Convert(pE.Argument as ConversionParameter);
        }

        /// <summary>
        /// Checks are made in order: converter list, parameter, source model, target model. The
        /// converter is the one the list returns for the target model.
        /// </summary>
        public ConversionResult Convert (ConversionParameter pParameter)
        {
            if (Converter == null)
            {
                throw new Exception("This model has no converter");
            }
            if (pParameter == null)
            {
                throw new ArgumentNullException("pParameter");
            }
            if (pParameter.SourceModel == null)
            {
                throw new ArgumentException();
            }
            if (pParameter.TargetModel == null)
                throw new ArgumentException("TargetModel not set");

            ConvertWorker.ReportProgress(50, "test");
            var converter = Converter.GetConverter(pParameter.TargetModel);

            if (converter == null)
            {
                throw new Exception("Converter not found");
            }

            // Conversion exceptions are passed on to the caller, as GeneralJournalConverter does,
            // so the parameter's SourceModel is left as it was.
            ConversionResult result = new ConversionResult(pParameter);
            try
            {
                result = converter.Convert(pParameter);
                if (result != null && result.ConvertedData != null && pParameter.SourceModel != null)
                {
                    // Links the converted model to its source, so GetDataProducer and the export
                    // folder can reach the source's data.
                    result.ConvertedData.BaseData = pParameter.SourceModel;
                }
            }
            catch (Exception)
            {
                throw;
            }
            if (result == null)
            {
                return null;
            }

            // The duration is taken from the converter after its run.
            result.ConversionTime = converter.Duration;
            if (result.ConvertedData != null && pParameter.SourceModel.TaxpayerInfo != null)
            {
                result.ConvertedData.TaxpayerInfo = pParameter.SourceModel.TaxpayerInfo;
            }

            // After a successful conversion the parameter points at the converted model.
            // GetExportDirByParameter below therefore names the folder after the converted model.
            pParameter.SourceModel = result.ConvertedData;
            if (pParameter.WriteToFile && result.ConvertedData != null )
            {
                result.ExportResult = new ExportResult();

                // Export always goes below the system temp folder, so the other folder choices in
                // GetExportDirByParameter are not used from here.
                string tempDir = Path.GetTempPath() + "\\MDTD_Export";


                var targetDir = GetExportDirByParameter(pParameter,tempDir);

                if (string.IsNullOrEmpty(targetDir))
                {
                    throw new Exception("could not specify exportDir");
                }
                JournalExportParameter para = new JournalExportParameter
                {
                    TargetModel = result.TargetModel,
                    Directory = new DirectoryInfo(targetDir)
                };
                // The export format is left at the JournalExportParameter default; the folder is
                // added to the result afterwards.
                result.ExportResult = result.ConvertedData.ExportToFile(para);
                if (result.ExportResult!=null)
                {
                    result.ExportResult.Directory = para.Directory;
                }
            }
            return result;
        }

        /// <summary>
        /// Builds base folder plus model name plus the filter's years, or "Unknown" without a date
        /// filter. A non-empty pTargetDir wins; otherwise the base path of the source's BaseData is
        /// used, then the folder of its first file. Example: tempDir plus model N with no filter
        /// gives tempDir\N\Unknown.
        /// </summary>
        private static string GetExportDirByParameter(ConversionParameter pParameter,string pTargetDir = "")
        {
            string date = "Unknown";
            if (pParameter.InterpretationParameter != null &&
                pParameter.InterpretationParameter.DateFilter != null)
            {
                date = pParameter.InterpretationParameter.DateFilter.GetContainingYearsAsString();
            }

            var exportSubDir = pParameter.SourceModel.GetDataModelName() + "\\" + date;
            

            string exportDir ="";
            if (!string.IsNullOrEmpty(pTargetDir))
            {
                exportDir = pTargetDir;
            }
            else if (pParameter.SourceModel!=null &&
                pParameter.SourceModel.BaseData != null)
            {
                exportDir = pParameter.SourceModel.BaseData.GetBasePath().ToString();
            }
            else if(pParameter.SourceModel != null &&
                pParameter.SourceModel.FileInfo!=null &&
                pParameter.SourceModel.FileInfo.Count > 0)
            {
                exportDir = pParameter.SourceModel.FileInfo[0].DirectoryName;
            }
            return exportDir + "\\" + exportSubDir;
        }

        public bool AnyThreadRunning()
        {
             // Reading these properties creates the workers if needed; ConvertWorker is not
             // checked.
             return IndexCreator.IsBusy || (InterpreteWorker.IsBusy);
        }

        public virtual bool TimeRangeInterpreted(TimeRange pInterpretationParameterDateFilter)
        {
            throw new NotSupportedException();
        }

        private JournalFiles mFileInfo;

        /// <summary>
        /// Clearing the index first means the next query rebuilds it, including the added files.
        /// The other model's files go through SetFiles with filtering on, so a subclass must
        /// override the single-file overload.
        /// </summary>
        public void Aggregate(AJournalDataModel pDataModel)
        {
            if (pDataModel == null || pDataModel.FileInfo == null)
            {
                return;
            }
            JournalIndex = null;
            if (FileInfo == null)
            {
                FileInfo = new JournalFiles();
            }

            SetFiles(pDataModel.FileInfo, true);
        }
    }
}
