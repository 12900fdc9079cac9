/*
 * Chooses the converter or chain of converters that turns journal data from a source data model
 * into a target data model. A fixed list of converter instances is searched in order, and the
 * first one whose IsCompatible accepts the source and target pair is used. When no single
 * converter fits, GetByModel builds a two-step chain that goes through StandardJournal, using the
 * metadata registry from DatamodelFactory. It does this only for IDEA, AudiconAKODK and Taxonomie
 * targets, and any other case throws.
 */
using System;
using System.Collections.Generic;
using Common_Journal.Converter.EjAll;
using Common_Journal.Converter.IXNOVIK;
using Common_Journal.Converter.General;
using Common_Journal.Converter.Sam4POS;
using Common_Journal.Converter.StandardJournal.AudiconAKO;
using Common_Journal.Converter.StandardJournal.IDEA;
using Common_Journal.Converter.StandardJournal.Insika;
using Common_Journal.Converter.StandardJournal.Taxonomie._1._0;
using Common_Journal.General;
using Common_Journal.General.Enumerals;
using Common_Journal.JournalModels;
using Common_Journal.JournalModels.General.DataModel.Metadata;

namespace Common_Journal.Converter
{
    public static class ConverterFactory
    {
        /// <summary>
        /// Converters are tried in this order, so when more than one reports compatibility for a
        /// pair, the earlier entry wins. Two StandardJournal2Taxonomie classes from different
        /// namespaces are both registered here.
        /// </summary>
        private static readonly List<AJournalConverter> AvailableConverter = new List<AJournalConverter>()
		{
		    new StandardJournalToIDEA(),
            new IXNOVIKToStandardJournalConverter(),
            new EjAll2StandardJournalConverter(),
            new StandardJournal2Taxonomie(),

            
            new Common_Journal.Converter.StandardJournal.Taxonomie._0._9_Insika.StandardJournal2Taxonomie(),
            new StandardJournalToInsika(),
            new StandardJournalToAudiconAKO(),
            new StandardJournal2InsikaDebugInfo(),
            new Sam4POSConverter(),

		};

        /// <summary>
        /// The parameters are taken target first, but IsCompatible is called source first. The
        /// result is null when nothing matches, and callers must handle that.
        /// </summary>
        public static AJournalConverter GetDirectConverter(JournalDataModelMetadata pTargetModel, JournalDataModelMetadata pSourceModel)
        {
            if (AvailableConverter != null)
            {
                foreach (var journalConverter in AvailableConverter)
                {
                    if (journalConverter != null && journalConverter.IsCompatible(pSourceModel, pTargetModel))
                    {
                        return journalConverter;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The result holds one converter for a direct match, or two converters to apply in order:
        /// the source to StandardJournal, then StandardJournal to the target. Any unsupported
        /// combination ends in an ArgumentException.
        /// </summary>
        public static List<AJournalConverter> GetByModel(JournalDataModelMetadata pTargetModel, JournalDataModelMetadata pSourceModel)
        {
            var result = new List<AJournalConverter>();

            if (AvailableConverter != null)
            {
                AJournalConverter converter = GetDirectConverter(pTargetModel, pSourceModel);

                

                // A direct converter always takes precedence over a chain through StandardJournal.
                if (converter != null)
                {
                    result.Add(converter);
                    return result;
                }

                var version = pTargetModel.Version;

                var allConvertible = DatamodelFactory.Instance.GetAllMetadata();


                var standardJournalMetadata = allConvertible.GetByEnum(FiscalDataModel.StandardJournal);

                var idea = allConvertible.GetByEnum(FiscalDataModel.IDEA);

                JournalDataModelMetadata taxonomieMetaData;

                // For a Taxonomie target the lookup uses the target's own version, so the chain
                // ends in the requested taxonomy version. For other targets this metadata appears
                // only in exception messages.
                if (pTargetModel.Name == FiscalDataModel.Taxonomie)
                {
                    taxonomieMetaData = allConvertible.GetByEnum(FiscalDataModel.Taxonomie, version);
                }
                else
                {
                    taxonomieMetaData = allConvertible.GetByEnum(FiscalDataModel.Taxonomie);    
                }

                
                
                if (pTargetModel.Name == FiscalDataModel.IDEA)
                {
                    var t1P2BasedConverter_StandardJournal = GetDirectConverter(standardJournalMetadata, pSourceModel);
                    var tP1P2BasedConverter_IDEA = GetDirectConverter(idea, standardJournalMetadata);

                    if (tP1P2BasedConverter_IDEA == null)
                    {
                        throw new Exception("Converter not found: " + taxonomieMetaData);
                    }

                    result.Add(t1P2BasedConverter_StandardJournal);
                    result.Add(tP1P2BasedConverter_IDEA);
                    
                    return result;
                }
               
               // If either step is missing here, no list is returned and control falls through.
               // The target is not Taxonomie, so the method reaches the ArgumentException at the
               // end.
               if (pTargetModel.Name == FiscalDataModel.AudiconAKODK)
                {
                    var t1P2BasedConverter_StandardJournal = GetDirectConverter(standardJournalMetadata, pSourceModel);

                    if (t1P2BasedConverter_StandardJournal != null)
                    {
                        var akoDK = allConvertible.GetByEnum(FiscalDataModel.AudiconAKODK);
                        var tP1P2BasedConverter_AKO = GetDirectConverter(akoDK, standardJournalMetadata);

                        if (tP1P2BasedConverter_AKO != null)
                        {
                            result.Add(t1P2BasedConverter_StandardJournal);
                            result.Add(tP1P2BasedConverter_AKO);
                        
                            return result;
                        }

                    } 
                }
                // The second lookup uses the versioned taxonomy metadata chosen above, so which
                // registered taxonomy converter is picked depends on that version.
                if (pTargetModel.Name == FiscalDataModel.Taxonomie)
                {
                    var t1P2BasedConverter_StandardJournal = GetDirectConverter(standardJournalMetadata, pSourceModel);
                    var tP1P2BasedConverter_IDEA = GetDirectConverter(taxonomieMetaData, standardJournalMetadata);
               
                    if (tP1P2BasedConverter_IDEA == null)
                    {
                        throw new Exception("Converter not found: " + taxonomieMetaData);
                    }

                    result.Add(t1P2BasedConverter_StandardJournal);
                    result.Add(tP1P2BasedConverter_IDEA);
               
                    return result;
                }
            }

            throw new ArgumentException("Converter not found");

        }

        





       
    }

}
