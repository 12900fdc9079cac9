using System;
using System.Collections.Generic;
using System.IO;
using Common_Journal.Converter.General;
using Common_Journal.Converter.ResultParameter;
using Common_Journal.General;
using Common_Journal.General.StatusReporting;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.General.Export;

namespace Common_Journal.Exporter
{
    /// <summary>
    /// Exports a loaded journal into &lt;Directory&gt;\&lt;timestamp&gt;_&lt;target model&gt;: the journal is
    /// interpreted for the date filter, converted to the target model where it is another one and
    /// written; Monthly and Yearly split the date filter into one subfolder per month or year.
    /// With ExportBaseData the source files are copied to the Basedata subfolder.
    /// </summary>
    public class GeneralJournalExporter : AStatusReportingComponent
    {
        public ExportResult Export(JournalExportParameter pPara)
        {
            if (pPara == null)
            {
                throw new ArgumentNullException(nameof(pPara));
            }
            if (pPara.JournalModel == null || pPara.TargetModel == null || pPara.Directory == null)
            {
                throw new ArgumentException("Journal, target model and directory must be set");
            }

            var root = new DirectoryInfo(Path.Combine(pPara.Directory.FullName, CurrentDateToString() + "_" + pPara.TargetModel.Name));
            var result = new ExportResult { Directory = root, Files = new FileInfoList() };

            var slices = SplitByInterval(pPara);
            InitMainProcess("Exporting " + pPara.JournalModel.GetDataModelName(), slices.Count);
            foreach (var slice in slices)
            {
                ReportMainProgress(1);
                var model = ConvertIfNecessary(pPara.JournalModel, pPara.TargetModel, slice.Value);
                var slicePara = new JournalExportParameter(pPara)
                {
                    JournalModel = model,
                    InterpretationParameter = slice.Value,
                    Directory = new DirectoryInfo(Path.Combine(root.FullName, slice.Key))
                };
                var sliceResult = model.ExportToFile(slicePara);
                if (sliceResult != null && sliceResult.Files != null)
                {
                    result.Files.AddRange(sliceResult.Files);
                }
            }

            if (pPara.ExportBaseData)
            {
                result.Files.AddRange(ExportBaseData(pPara.JournalModel, root));
            }
            ReportProcessEnded();
            return result;
        }

        /// <summary>
        /// Subfolder name and interpretation parameter per slice: one unnamed slice for All and
        /// This_day or without a date filter, else "yyyy" or "yyyy_M" per year or month.
        /// </summary>
        private static List<KeyValuePair<string, InterpretationParameter>> SplitByInterval(JournalExportParameter pPara)
        {
            var ret = new List<KeyValuePair<string, InterpretationParameter>>();
            var para = pPara.InterpretationParameter ?? new InterpretationParameter();
            var filter = para.DateFilter;
            if (filter == null || (pPara.ExportInterval != ExportInterval.Monthly && pPara.ExportInterval != ExportInterval.Yearly))
            {
                ret.Add(new KeyValuePair<string, InterpretationParameter>("", para));
                return ret;
            }
            var monthly = pPara.ExportInterval == ExportInterval.Monthly;
            var start = filter.Start;
            while (start <= filter.End)
            {
                var next = monthly ? new DateTime(start.Year, start.Month, 1).AddMonths(1) : new DateTime(start.Year + 1, 1, 1);
                var end = next.AddTicks(-1) < filter.End ? next.AddTicks(-1) : filter.End;
                var slice = new InterpretationParameter(para) { DateFilter = new TimeRange { Start = start, End = end } };
                ret.Add(new KeyValuePair<string, InterpretationParameter>(monthly ? start.Year + "_" + start.Month : start.Year.ToString(), slice));
                start = next;
            }
            return ret;
        }

        /// <summary>
        /// The journal itself when it already is of the target model, else its conversion; the
        /// journal is indexed and interpreted for the slice first.
        /// </summary>
        private AJournalDataModel ConvertIfNecessary(AJournalDataModel pModel, JournalModels.General.Interpreter.JournalMetadata.JournalDataModelMetadata pTarget, InterpretationParameter pPara)
        {
            if (pModel.JournalDataModelMetadata != null && pModel.JournalDataModelMetadata.Name == pTarget.Name)
            {
                return pModel;
            }
            pModel.CreateIndex_Sync();
            pModel.Interpret(pPara);

            var converter = new GeneralJournalConverter();
            converter.StatusChanged += (s, e) => OnStatusChanged(this, e, false);
            var conversion = converter.Convert(new ConversionParameter
            {
                SourceModel = pModel,
                TargetModel = pTarget,
                InterpretationParameter = pPara
            });
            if (conversion == null || conversion.ConvertedData == null)
            {
                throw new Exception("Could not convert " + pModel.GetDataModelName() + " to " + pTarget);
            }
            return conversion.ConvertedData;
        }

        /// <summary>
        /// Copies the journal's own files into Basedata\&lt;name of their folder&gt;.
        /// </summary>
        private static FileInfoList ExportBaseData(AJournalDataModel pModel, DirectoryInfo pRoot)
        {
            var ret = new FileInfoList();
            foreach (var file in pModel.FileInfo)
            {
                if (file == null || file.Directory == null || !file.Exists)
                {
                    continue;
                }
                var dir = Path.Combine(pRoot.FullName, "Basedata", file.Directory.Name);
                Directory.CreateDirectory(dir);
                ret.Add(file.CopyTo(Path.Combine(dir, file.Name), true));
            }
            return ret;
        }

        private static string CurrentDateToString()
        {
            var now = DateTime.Now;
            return now.Year + "_" + now.Month + "_" + now.Day + "_" + now.Ticks;
        }
    }
}
