/*
 * Converts a journal model to a requested target model and can export the result to files. Convert
 * finds a converter in the source model's converter list by target name, runs it, and stamps the
 * result with the input model as BaseData, the input's taxpayer info and the converter's duration.
 * It then replaces the parameter's SourceModel with the converted data, so the caller's parameter
 * object is changed. When WriteToFile is set, the export directory is built from that converted
 * model and the data is written there.
 */
using System;
using System.Collections.Generic;
using Common_Journal.Converter.ResultParameter;
using Common_Journal.General.StatusReporting;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.General.Export;

namespace Common_Journal.Converter.General
{
    public class GeneralJournalConverter : AStatusReportingComponent
    {
        public ConversionResult Convert(ConversionParameter pParameter)
        {
            if (pParameter == null)
            {
                throw new ArgumentNullException(nameof(pParameter));
            }

            if (pParameter.SourceModel == null)
            {
                throw new ArgumentException();
            }

            if (pParameter.TargetModel == null)
            {
                throw new ArgumentException("TargetModel not set");
            }

            var conversionResult = new ConversionResult(pParameter);

            // A model without a converter list is not an error: the result carries source and
            // target but no ConvertedData.
            if (pParameter.SourceModel.Converter == null)
            {
                return conversionResult;
            }

            List<AJournalConverter> converters = new JournalConverterList();
            try
            {
                // Matches by target Name only and takes the first match, so the chain holds at
                // most one converter.
                var converter = pParameter.SourceModel.Converter.GetConverter(pParameter.TargetModel);
                if (converter != null)
                {
                    converters.Add(converter);
                }
            }
            catch (Exception)
            {
                throw;
            }

            if (converters.Count < 1)
            {
                // Thrown when no converter in the model's list targets the requested name.
                throw new Exception("No converter found to translate  from " + pParameter.SourceModel + " to targetModel: " + pParameter.TargetModel);
            }

            // run all converter in chain
            foreach (var chainElement in converters)
            {
                if (chainElement != null)
                {
                    chainElement.StatusChanged += ReportMainStatusHandler;

                    try
                    {
                        conversionResult = chainElement.Convert(pParameter);

                        // setting BaseData to last converted data
                        if (conversionResult != null && conversionResult.ConvertedData != null &&
                            pParameter.SourceModel != null)
                            conversionResult.ConvertedData.BaseData = pParameter.SourceModel;
                    }
                    catch (Exception)
                    {
                        // An exception from a failing chain element is passed on to the caller.
                        throw;
                    }

                    // If the converter returned null, no timing or taxpayer data is set and null
                    // is returned.
                    if (conversionResult != null)
                    {
                        conversionResult.ConversionTime = chainElement.Duration;
                        if (conversionResult.ConvertedData != null)
                        {
                            // Read before the next line replaces SourceModel, so this still copies
                            // from the input model.
                            conversionResult.ConvertedData.TaxpayerInfo = pParameter.SourceModel.TaxpayerInfo;
                        }
                        // From here on pParameter.SourceModel is the converted data;
                        // GetDirectoryName relies on this and on the BaseData set above to reach
                        // the input's base path.
                        pParameter.SourceModel = conversionResult.ConvertedData;
                    }
                }
            }
            // Raised once after the chain has run, before any export.
            ReportProcessEnded();

            if (pParameter.WriteToFile && conversionResult != null && conversionResult.ConvertedData != null)
            {
                conversionResult.ExportResult = new ExportResult();

                var directoryName = GetDirectoryName(pParameter);

                if (string.IsNullOrEmpty(directoryName))
                {
                    // Thrown when neither a base path nor a source file location gives a
                    // directory.
                    throw new Exception("could not specify exportDir");
                }

                var journalExportParameter = new JournalExportParameter
                {
                    TargetModel = conversionResult.TargetModel,
                    Directory = new System.IO.DirectoryInfo(directoryName)
                };

                conversionResult.ExportResult = conversionResult.ConvertedData.ExportToFile(journalExportParameter);

                if (conversionResult.ExportResult != null)
                {
                    // Set after the export so the caller can see which directory the files went
                    // to.
                    conversionResult.ExportResult.Directory = journalExportParameter.Directory;
                }
            }

            return conversionResult;
        }


        /// <summary>
        /// Builds base path\model name\year from the model's BaseData; base B, model M and no date
        /// filter give "B\M\Unknown". Without BaseData it falls back to the first source file's
        /// directory, with no model or year added, and otherwise returns an empty string.
        /// </summary>
        private static string GetDirectoryName(ConversionParameter pParameter)
        {
            var year = "Unknown";
            if (pParameter.InterpretationParameter != null && pParameter.InterpretationParameter.DateFilter != null)
            {
                year = pParameter.InterpretationParameter.DateFilter.GetContainingYearsAsString();
            }

            var dataModelName = pParameter.SourceModel.GetDataModelName();

            var exportDir = "";
            var appendix = dataModelName + "\\" + year;
            if (pParameter.SourceModel != null && pParameter.SourceModel.BaseData != null)
            {
                exportDir = pParameter.SourceModel.BaseData.GetBasePath() + "\\" + appendix;
            }
            else if (pParameter.SourceModel != null && pParameter.SourceModel.FileInfo != null &&
                     pParameter.SourceModel.FileInfo.Count > 0)
            {
                exportDir = pParameter.SourceModel.FileInfo[0].DirectoryName;
            }

            return exportDir;
        }
    }
}
