/*
 * A list of converters searchable by target model. GetConverter returns the first non-null entry
 * whose target Name equals the requested one, ignoring version and source, returns null when none
 * match, and throws on a null request.
 */
using System;
using System.Collections.Generic;
using Common_Journal.Converter.General;
using Common_Journal.JournalModels.General.Interpreter.JournalMetadata;

namespace Common_Journal.Converter
{
    public class JournalConverterList : List<AJournalConverter>
    {
        public AJournalConverter GetConverter(JournalDataModelMetadata pParameterTargetModel)
        {
            if (pParameterTargetModel == null)
            {
                throw new ArgumentNullException();
            }

            foreach (var converter in this)
            {
                if (converter != null && converter.TargetModel != null
                    && converter.TargetModel.Name == pParameterTargetModel.Name)
                    return converter;
            }

            return null;
        }
    }
}
