/*
 * Exports a journal model to files, either whole or split into monthly or yearly slices. Export
 * first builds a timestamped target folder, then cuts the requested date range into one parameter
 * per slice. For each slice it re-interprets a P1P2-based model for that range, converts the model
 * to the target format when its metadata differs, and hands it to the model's own ExportToFile
 * under a per-slice subfolder. Afterwards it can copy the source files into a Basedata folder and
 * zip the export. Status events from the models and the converter are re-raised as this
 * component's own.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common_Journal.Converter.General;
using Common_Journal.Converter.ResultParameter;
using Common_Journal.General.StatusReporting;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.General.DataModel.Metadata;
using Common_Journal.JournalModels.General.Export;
using Common_Journal.JournalModels.General.TableStructure;
using Common_Journal.JournalModels.P1P2BasedModel;
using Common_Journal.JournalModels.StandardJournal.Current.JournalFilter.DateFilter;

namespace Common_Journal.Helper
{
    public class GeneralExporter : AStatusReportingComponent
    {
        /// <summary>
        /// Both the parameter and its JournalModel must be set. The parameter's Directory is
        /// replaced with the new timestamped folder, so the caller's object is changed and every
        /// later step works under that folder.
        /// </summary>
        public ExportResult Export(ExportParameter pPara)
        {
            if (pPara == null) {
                throw new ArgumentNullException("pPara");
            }
            if (pPara.JournalModel == null) {
                throw new ArgumentNullException("pPara");
            }

            pPara.Directory = CreateDirectory(pPara);

            IEnumerable<ExportParameter> parameterCollection = SplitParameterByInterval(pPara.ExportInterval, pPara);

            ExportResult exportResult = new ExportResult() {Files = new List<FileInfo>()};

            foreach (ExportParameter parameter in parameterCollection) {
                // The same P1P2BasedModel instance is re-interpreted for each slice's range just
                // before that slice is converted and exported, so the slices must run one after
                // another.
                if (pPara.JournalModel is P1P2BasedModel) {
                    P1P2BasedModel model = pPara.JournalModel as P1P2BasedModel;
                    DateFilterDTO filterdDto = new DateFilterDTO() {DateFrom = parameter.DateFrom, DateTo = parameter.DateUntil};
                    model.Interprete(filterdDto);

                    parameter.JournalModel = model;
                }

                AJournalDataModel dataModel = ConvertIfNeccessary(parameter);
                string subDirName = CreateSubDirName(parameter);
                // With ExportInterval.All the subfolder name is empty, so the path ends in a
                // backslash. Otherwise it ends in, for example, \2021_3 for a monthly slice or
                // \2021 for a yearly one.
                parameter.Directory = new DirectoryInfo(pPara.Directory.FullName + @"\" + subDirName);

                ExportResult result = DoExport(dataModel, parameter);
                exportResult.Files.AddRange(result.Files);
            }


            // Base data and compression use the top-level parameter, so they cover the whole
            // export folder and not a single slice.
            if (pPara.ExportBaseData) {
                ExportBaseData(pPara);
            }

            if (pPara.CompressExport) {
                exportResult = PackFiles(exportResult, pPara);
            } else {
                exportResult.Directory = pPara.Directory;
            }

            ReportProcessEnded();

            return exportResult;
        }

        /// <summary>
        /// Year and month come from the slice's start date. The month is not zero-padded, so March
        /// gives 2021_3.
        /// </summary>
        private static string CreateSubDirName(ExportParameter paraInterval)
        {
            if (paraInterval.ExportInterval == ExportInterval.All) {
                return "";
            }
            string name = paraInterval.DateFrom.Year + "";
            if (paraInterval.ExportInterval == ExportInterval.Monthly) {
                name += "_" + paraInterval.DateFrom.Month;
            }
            return name;
        }

        /// <summary>
        /// Only builds the path &lt;Directory&gt;\&lt;timestamp&gt;_&lt;TargetModel&gt;\ and
        /// creates nothing on disk here.
        /// </summary>
        private static DirectoryInfo CreateDirectory(ExportParameter pPara)
        {
            string timestamp = CurnrentDateToString();
            string path = pPara.Directory.FullName + @"\" + timestamp + "_" + pPara.TargetModel + @"\";
            return new DirectoryInfo(path);
        }

        private static IEnumerable<ExportParameter> SplitParameterByInterval(ExportInterval exportInterval, ExportParameter pPara)
        {
            List<ExportParameter> parameterCollection = new List<ExportParameter>();
            if (exportInterval == ExportInterval.All) {
                parameterCollection.Add(pPara);
                return parameterCollection;
            }
            if (exportInterval == ExportInterval.Monthly) {
                // Month distance between the two dates. For DateFrom 2020-11-15 and DateUntil
                // 2021-02-10 it is (2020-2021)*12 + 11 - 2 = -3, negated to 3. The loop then
                // yields four slices: Nov 15 to Nov 30 23:59:59, all of December, all of January,
                // and Feb 1 to Feb 10. If DateUntil lies before DateFrom, the distance is negative
                // and no slice results.
                int monthRange = (pPara.DateFrom.Year - pPara.DateUntil.Year)*12 + pPara.DateFrom.Month - pPara.DateUntil.Month;
                monthRange *= -1;

                // Drops DateFrom's time of day, so the first slice starts at midnight.
                DateTime monthFrom = new DateTime(pPara.DateFrom.Year, pPara.DateFrom.Month, pPara.DateFrom.Day);
                for (int i = 0; i <= monthRange; i++) {
                    // The first slice starts on DateFrom's day, later ones on the 1st; each ends at
                    // 23:59:59 on its month's last day, the final one at the requested end date.
                    DateTime monthUntil = new DateTime(monthFrom.Year, monthFrom.Month, DateTime.DaysInMonth(monthFrom.Year, monthFrom.Month), 23, 59, 59);
                    if (i == monthRange) {
                        monthUntil = pPara.DateUntil;
                    }
                    ExportParameter parameter = new ExportParameter(pPara) {DateFrom = monthFrom, DateUntil = monthUntil};
                    parameterCollection.Add(parameter);
                    monthFrom = new DateTime(monthFrom.Year, monthFrom.Month, 1).AddMonths(1);
                }
                return parameterCollection;
            }
            if (exportInterval == ExportInterval.Yearly) {
                // Yearly example: 2019-06-10 to 2021-03-05 gives yearRange 2 and three slices:
                // 2019-06-10 to 2019-12-31 23:59:59, all of 2020, and 2021-01-01 to 2021-03-05.
                // Within a single year the original parameter is used unchanged, time of day
                // included. If DateUntil's year is earlier than DateFrom's, no slice results.
                int yearRange = pPara.DateUntil.Year - pPara.DateFrom.Year;
                DateTime yearFrom = new DateTime(pPara.DateFrom.Year, pPara.DateFrom.Month, pPara.DateFrom.Day);

                if (yearRange != 0) {
                    for (int i = 0; i <= yearRange; i++) {
                        ExportParameter parameter = new ExportParameter(pPara) {DateFrom = yearFrom, DateUntil = new DateTime(yearFrom.Year, 12, DateTime.DaysInMonth(yearFrom.Year, 12), 23, 59, 59)};

                        if (pPara.DateUntil.Year == parameter.DateUntil.Year) {
                            parameter.DateUntil = pPara.DateUntil;
                        }

                        parameterCollection.Add(parameter);
                        yearFrom = new DateTime(yearFrom.Year + 1, 1, 1);
                    }
                } else {
                    parameterCollection.Add(pPara);
                }

                return parameterCollection;
            }

            throw new ArgumentOutOfRangeException("exportInterval");
        }

        private void ExportBaseData(ExportParameter pPara)
        {
            string rootpath = pPara.Directory + "Basedata";
            if (!Directory.Exists(rootpath)) {
                Directory.CreateDirectory(rootpath);
            }
            if (pPara.JournalModel != null && pPara.JournalModel.FileInfo != null) {
                // One progress step per copied file.
                InitMainProcess("Copy base-data", pPara.JournalModel.FileInfo.Count);

                foreach (FileInfo file in pPara.JournalModel.FileInfo) {
                    ReportMainProgress(1);

                    var dir = rootpath + @"\";

                    dir += file.Directory.Name;

                    if (!Directory.Exists(dir)) {
                        Directory.CreateDirectory(dir);
                    }

                    dir = dir + @"\" + file.Name;

                    // CopyTo without an overwrite flag throws if a file of that name already
                    // exists at the target.
                    file.CopyTo(dir);
                }
                ReportProcessEnded();
            }
        }

        private ExportResult PackFiles(ExportResult exportResult, ExportParameter pPara)
        {
            try {
                // Two progress steps: one once the Compressed folder exists, and the end reported
                // through ReportProcessEnded in finally.
                InitMainProcess("Compressing Export", 2);
                string path = pPara.Directory.FullName;
                string dirName = pPara.Directory.Name;
                // The Compressed folder sits inside the export folder, and the zip is named after
                // the export folder, as Compressed\<export folder name>.zip.
                var parent = path + @"\Compressed\";

                if (!Directory.Exists(parent)) {
                    Directory.CreateDirectory(parent);
                }

                ReportMainProgress(1);

                var pack = PackagingHelper.CompressFolder(path, parent + dirName + ".zip", pPara.PasswordForCompressedFile);

                exportResult.Files.Add(new FileInfo(pack));
                // On success, the reported directory becomes the Compressed folder. If anything
                // throws, the exception is discarded and the result comes back without the zip.
                exportResult.Directory = new DirectoryInfo(parent);
            } catch (Exception) {
            } finally {
                ReportProcessEnded();
            }
            return exportResult;
        }

        private static string CurnrentDateToString()
        {
            DateTime currentTime = DateTime.Now;
            // Gives <year>_<month>_<day>_<ticks>, with no zero-padding. The ticks keep two exports
            // made on the same day apart.
            return currentTime.Year + "_" + currentTime.Month + "_" + currentTime.Day + "_" + currentTime.Ticks;
        }

        private ExportResult DoExport(AJournalDataModel pModel, ExportParameter pPara)
        {
            // Passes the model's progress on as this exporter's status while ExportToFile runs.
            pModel.StatusChanged += GeneralStatusChangedHandler;

            ExportResult result = pModel.ExportToFile(pPara);
            return result;
        }

        private AJournalDataModel ConvertIfNeccessary(ExportParameter pPara)
        {
            if (pPara == null || pPara.JournalModel == null) {
                throw new ArgumentException("pPara");
            }

            // When the metadata already equals the target, the model is exported as it is, with no
            // date filtering here.
            if (!CurrentDataModelMatchTargetModel(pPara.JournalModel, pPara.TargetModel)) {
                GeneralJournalConverter converter = new GeneralJournalConverter();
                converter.StatusChanged += GeneralStatusChangedHandler;

                ConversionParameter para = new ConversionParameter() {
                    SourceModel = pPara.JournalModel,
                    TargetModel = pPara.TargetModel,
                    DateFilter = new DateFilterDTO() {
                        DateTo = pPara.DateUntil,
                        DateFrom = pPara.DateFrom
                    }
                };

                // The converter gets placeholder register details when none are set. They are
                // written onto the source model itself.
                if (pPara.JournalModel.RegisterInfo == null) {
                    pPara.JournalModel.RegisterInfo = CreateUnknownRegisterInfo();
                }

                var results = converter.Convert(para);

                // The first result whose metadata equals the target is returned. If none matches,
                // or the converter returns null, the method returns null.
                if (results != null) {
                    foreach (ConversionResult result in results) {
                        if (result != null && CurrentDataModelMatchTargetModel(result.Result, pPara.TargetModel)) {
                            return result.Result;
                        }
                    }
                }

                return null;
            }
            return pPara.JournalModel;
        }

        private static RegisterInfo CreateUnknownRegisterInfo()
        {
            // Placeholder texts in German meaning "unknown", with the manufacturer set to Unknown.
            RegisterInfo info = new RegisterInfo {CashregisterModel = "Unbekanntes Modell", Name = "Unbekannter Name", Serial = "", SoftwareVersion = "Unbekannte Version", BrandAsEnum = General.Enumerals.Manufacturer.Unknown};
            return info;
        }

        private void GeneralStatusChangedHandler(object pPsender, AStatusReportingComponent.StatusChangedEventArgs pPargs)
        {
            OnStatusChanged(this, pPargs, false);
        }

        private static bool CurrentDataModelMatchTargetModel(AJournalDataModel pJournalModel, JournalDataModelMetadata pTargetModel)
        {
            // Matching relies on JournalDataModelMetadata.Equals, so the model's metadata must not
            // be null.
            return pJournalModel.JournalDataModelMetadata.Equals(pTargetModel);
        }
    }
}
