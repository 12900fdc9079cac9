/*
 * Collects conversion results and finds converted data by target model. GetByModel returns the
 * first non-null ConvertedData whose metadata equals the requested one, or null when none does.
 * TotalConversionTime is a plain property that nothing in this class sums.
 */
using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.General.Interpreter.JournalMetadata;

namespace Common_Journal.Converter.ResultParameter
{
    public class ConversionResultList : List<ConversionResult>
    {
        public TimeSpan TotalConversionTime { get; set; }


        public AJournalDataModel GetByModel(JournalDataModelMetadata targetModel)
        {
            foreach (ConversionResult result in this)
            {
                // Results are skipped when null. A result whose ConvertedData is null is also
                // skipped before the match check below.
                if (result != null && result.ConvertedData != null && CurrentDataModelMatchTargetModel(result.ConvertedData, targetModel))
                {
                    return result.ConvertedData;
                }
            }

            return null;
        }

        private static bool CurrentDataModelMatchTargetModel(AJournalDataModel pJournalModel, JournalDataModelMetadata pTargetModel)
        {
            // Compares the whole metadata with Equals, unlike JournalConverterList, which compares
            // only Name.
            return pJournalModel.JournalDataModelMetadata.Equals(pTargetModel);
        }
    }
}
