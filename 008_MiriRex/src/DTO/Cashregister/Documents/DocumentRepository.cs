/*
 * Builds the list of documentation entries for a cash register model. It adds the user manual
 * first, then one recommendation file, then any model-specific guides, and always ends with the
 * process documentation. Each step is a private helper keyed on CashregisterModel.ModelName. A
 * helper returns null when it has nothing to add, and GetECRDocuments checks for that null before
 * adding. The class shares no state between calls. Two of the switches throw
 * ArgumentOutOfRangeException for enum values they do not list, and that exception leaves
 * CreateByModel unhandled.
 */
using Common_Journal.General.Enumerals;
using MiriRex.DTO.Cashregister.ECRModel;
using System.Collections.Generic;
using System;

namespace MiriRex.DTO.Cashregister.Documents
{
    using ECRModel = Common_Journal.General.Enumerals.ECRModel;

    /// <summary>
    /// Every call builds new DTO instances, so a caller can change the returned list without
    /// affecting the result of later calls.
    /// </summary>
    public static class DocumentRepository
    {
        /// <summary>
        /// A null model or ECRModel.Unknown still yields a list holding only the process
        /// documentation, never null.
        /// </summary>
        public static ECRDocumentListDTO CreateByModel(CashregisterModel pModel)
        {
            // Worked counts: NR5x gives 8 entries (manual, recommendation, five guides, process
            // documentation). ER900 and NR420 give 6 each. ER100 gives 3: a manual entry with no
            // path, a recommendation and the process documentation.
            var results = GetECRDocuments(pModel);

            return results;
        }

        private static ECRDocumentListDTO GetECRDocuments(CashregisterModel pModel)
        {
            // The order of the Add calls below fixes the order of the entries in the returned
            // list.
            var result = new ECRDocumentListDTO();

            var ecrManualAsPdf = GetManualAsPdf(pModel);
            if (ecrManualAsPdf != null)
            {
                result.Add(ecrManualAsPdf);
            }


            // This switch runs before the one in GetOtherDocumentsByModel. A model value unknown
            // to both therefore throws here, before any guides are looked up.
            var recommendationsAsPdf = GetRecommandationsByECRModel(pModel);
            if(recommendationsAsPdf != null)
            {
                result.Add(recommendationsAsPdf);
            }

            // This is null for a null model, for Unknown, and for models with no extra guides. The
            // null check skips AddRange in those cases.
            var documents = GetOtherDocumentsByModel(pModel);
            if(documents != null)
            result.AddRange(documents);
                
            // This step does not depend on the model, which is why the result always holds at
            // least this one entry.
            var processDoc = GetProcessDocumentation();
            if(processDoc != null)
            result.AddRange(processDoc);

            return result;
        }

        /// <summary>
        /// Returns the single process documentation entry wrapped in a list so the caller can use
        /// AddRange, as it does for the guides.
        /// </summary>
        private static IEnumerable<ECRDocumentDTO> GetProcessDocumentation()
        {
            var result = new ECRDocumentListDTO();
            var document = new ECRDocumentDTO
            {
                Path = @"ECRManuals/ProcessDocumentation/Project2020_technischeVerfahrensdokumentation_ECR.pdf",
                Description = "Verfahrensdokumentation für elektronische Registrierkassen",
                ECRDocumentType = ECRDocumentType.ProcessDocumentation
            };
            result.Add(document);

            return result;
        }

        /// <summary>
        /// Only ER900, NR5x and NR420 have extra guides; the listed models fall through to an
        /// empty list and so to null. A model value missing from every case throws
        /// ArgumentOutOfRangeException, so a new enum member must be added here.
        /// </summary>
        private static List<ECRDocumentDTO> GetOtherDocumentsByModel(CashregisterModel pModel)
        {
            // Checked before the switch reads pModel.ModelName, which would otherwise throw a
            // NullReferenceException.
            if (pModel == null)
                return null;

            // Only the three guide cases fill this list; every other listed case leaves it empty.
            var result = new ECRDocumentListDTO();

            switch (pModel.ModelName)
            {
                // Unknown returns at once and never reaches the Count check below.
                case ECRModel.Unknown:
                    return null;
                case ECRModel.ER900:
                    var er900SpecificDocuments = GetEr900SpecificDocuments();
                    if(er900SpecificDocuments != null)
                    result.AddRange(er900SpecificDocuments);
                    break;
                case ECRModel.NR5x:
                    var nr500SpecificDocuments = GetNr500SpecificDocuments();
                    if (nr500SpecificDocuments != null)
                        result.AddRange(nr500SpecificDocuments);
                    break;
                case ECRModel.NR420:
                    var nr420SpecificDocuments = GetNr420SpecificDocuments();
                    if (nr420SpecificDocuments != null)
                        result.AddRange(nr420SpecificDocuments);
                    break;
                case ECRModel.ECR120:
                case ECRModel.ECR220:
                case ECRModel.ER350SE:
                case ECRModel.ER525:
                case ECRModel.ER800:
                case ECRModel.ER200:
                case ECRModel.ER100:
                case ECRModel.ER100SE:
                case ECRModel.ER110:
                case ECRModel.ER550:
                case ECRModel.ER110SE:
                case ECRModel.ER300:
                case ECRModel.ER750:
                case ECRModel.ER350:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            // Mapping an empty list to null lets the caller's null check skip AddRange. For the
            // fourteen models grouped at the end of the switch this always happens.
            if (result.Count < 1)
                return null;
            else
                return result;
        }

        /// <summary>
        /// Builds five entries in a fixed order: firmware update, memory clearing, two setup guides
        /// and an update guide. The last three have an empty Description.
        /// </summary>
        private static IEnumerable<ECRDocumentDTO> GetNr500SpecificDocuments()
        {
            var result = new ECRDocumentListDTO();

            var firmware510 = new ECRDocumentDTO
            {
                Path = @"ECRManuals/Sam4s/NR-510/Flash Rom Update NR-500.pdf",
                Description = "Beschreibt das Firmware-Update der NR-510.",
                ECRDocumentType = ECRDocumentType.Individual,
            };
            result.Add(firmware510);

            var speicherloeschung510 = new ECRDocumentDTO
            {
                Path = @"ECRManuals/Sam4s/NR-510/Speicherlöschung510.pdf",
                Description = "Schritt für Schritt-Anleitung für das Löschen des Speichers der NR-510",
                ECRDocumentType = ECRDocumentType.Individual,
            };
            result.Add(speicherloeschung510);

            var nr500TSE_BedPrgAnleitung = new ECRDocumentDTO
            {
                Path = @"ECRManuals/Sam4s/NR-510/NR-500TSE_BedPrgAnleitung.pdf",
                Description = "",
                ECRDocumentType = ECRDocumentType.Individual,
            };
            result.Add(nr500TSE_BedPrgAnleitung);

            var nr510TSE_Anleitung = new ECRDocumentDTO
            {
                Path = @"ECRManuals/Sam4s/NR-510/NR-510_TSE_Anleitung.pdf",
                Description = "",
                ECRDocumentType = ECRDocumentType.Individual,
            };
            result.Add(nr510TSE_Anleitung);

            var nr510TSE_UPDATE_Anleitung = new ECRDocumentDTO
            {
                Path = @"ECRManuals/Sam4s/NR-510/NR-510_TSE_UPDATE_Anleitung_Ver105.pdf",
                Description = "",
                ECRDocumentType = ECRDocumentType.Individual,
            };
            result.Add(nr510TSE_UPDATE_Anleitung);

            return result;
        }

        /// <summary>
        /// Builds three entries in a fixed order, all with the same placeholder description.
        /// </summary>
        private static IEnumerable<ECRDocumentDTO> GetNr420SpecificDocuments()
        {
            var result = new ECRDocumentListDTO();

            var nr420TSE_Anleitung = new ECRDocumentDTO
            {
                Path = @"ECRManuals/Sam4s/NR-420/NR-420_TSE_Anleitung.pdf",
                Description = "???",
                ECRDocumentType = ECRDocumentType.Individual,
            };
            result.Add(nr420TSE_Anleitung);

            var nR420_TSE_UPDATE_Anleitung_Ver101 = new ECRDocumentDTO
            {
                Path = @"ECRManuals/Sam4s/NR-420/NR-420_TSE_UPDATE_Anleitung_Ver101.pdf",
                Description = "???",
                ECRDocumentType = ECRDocumentType.Individual,
            };
            result.Add(nR420_TSE_UPDATE_Anleitung_Ver101);

            var nr420TSE_BedPrgAnleitung = new ECRDocumentDTO
            {
                Path = @"ECRManuals/Sam4s/NR-420/NR420TSE_BedPrgAnleitung.pdf",
                Description = "???",
                ECRDocumentType = ECRDocumentType.Individual,
            };
            result.Add(nr420TSE_BedPrgAnleitung);

            return result;
        }

        /// <summary>
        /// Builds three entries in a fixed order; only the first has a descriptive text.
        /// </summary>
        private static IEnumerable<ECRDocumentDTO> GetEr900SpecificDocuments()
        {
            var result = new ECRDocumentListDTO();

            var firmwareUpdate = new ECRDocumentDTO
            {
                Path = @"ECRManuals/Sam4s/ER-900/ER900TSEupdate.pdf",
                Description = "Beschreibung für ein Firmware-Update der Kasse",
                ECRDocumentType = ECRDocumentType.Individual,
            };
            result.Add(firmwareUpdate);

            var bedPrgTSE = new ECRDocumentDTO
            {
                Path = @"ECRManuals/Sam4s/ER-900/ER900BedPrgTSE.pdf",
                Description = "???",
                ECRDocumentType = ECRDocumentType.Individual,
            };
            result.Add(bedPrgTSE);

            var wichtigEr900 = new ECRDocumentDTO
            {
                Path = @"ECRManuals/Sam4s/ER-900/WichtigER900.pdf",
                Description = "???",
                ECRDocumentType = ECRDocumentType.Individual,
            };
            result.Add(wichtigEr900);

            return result;
        }

        /// <summary>
        /// Each known model maps to one of two recommendation files; Unknown gives null, and an enum
        /// member missing from the cases throws ArgumentOutOfRangeException.
        /// </summary>
        private static ECRDocumentDTO GetRecommandationsByECRModel(CashregisterModel pModel)
        {
            if (pModel == null)
                return null;

            // The entry is created with its type set before the switch. Only Path varies by model,
            // and Description stays unset on every recommendation entry.
            var result = new ECRDocumentDTO();
            result.ECRDocumentType = ECRDocumentType.Recommendations;
            switch (pModel.ModelName)
            {
                case ECRModel.Unknown:
                    return null;
                case ECRModel.ECR220:
                case ECRModel.ECR120:
                    // Only two target files exist: rec_externalMedium.pdf and rec_plusbox.pdf.
                    // Adding a model means choosing one of them here and listing the model in the
                    // other switches as well.
                    result.Path = @"ECRManuals/Recommendations/rec_externalMedium.pdf";
                    break;
                case ECRModel.ER525:
                    result.Path = @"ECRManuals/Recommendations/rec_externalMedium.pdf";
                    break;
                case ECRModel.ER800:
                    result.Path = @"ECRManuals/Recommendations/rec_externalMedium.pdf";
                    break;
                case ECRModel.ER200:
                    result.Path = @"ECRManuals/Recommendations/rec_externalMedium.pdf";
                    break;
                case ECRModel.ER900:
                    result.Path = @"ECRManuals/Recommendations/rec_externalMedium.pdf";
                    break;
                case ECRModel.ER100:
                    result.Path = @"ECRManuals/Recommendations/rec_plusbox.pdf";
                    break;
                case ECRModel.ER100SE:
                    result.Path = @"ECRManuals/Recommendations/rec_plusbox.pdf";
                    break;
                case ECRModel.ER550:
                    result.Path = @"ECRManuals/Recommendations/rec_plusbox.pdf";
                    break;
                case ECRModel.ER110:
                    result.Path = @"ECRManuals/Recommendations/rec_plusbox.pdf";
                    break;
                case ECRModel.ER110SE:
                    result.Path = @"ECRManuals/Recommendations/rec_plusbox.pdf";
                    break;
                case ECRModel.ER300:
                    result.Path = @"ECRManuals/Recommendations/rec_plusbox.pdf";
                    break;
                case ECRModel.ER750:
                    result.Path = @"ECRManuals/Recommendations/rec_plusbox.pdf";
                    break;
                case ECRModel.ER350:
                    result.Path = @"ECRManuals/Recommendations/rec_plusbox.pdf";
                    break;
                case ECRModel.NR5x:
                    result.Path = @"ECRManuals/Recommendations/rec_externalMedium.pdf";
                    break;
                case ECRModel.NR420:
                    result.Path = @"ECRManuals/Recommendations/rec_externalMedium.pdf";
                    break;
                case ECRModel.ER350SE:
                    result.Path = @"ECRManuals/Recommendations/rec_externalMedium.pdf";
                    break;
                default:
                    // Reached only for an enum member added later; this throw stops the whole
                    // document list from being built.
                    throw new ArgumentOutOfRangeException();
            }

            return result;
        }

        /// <summary>
        /// Returns a user manual entry for every model except Unknown, even when GetECRManualPath
        /// gives a null path for models without a manual.
        /// </summary>
        private static ECRDocumentDTO GetManualAsPdf(CashregisterModel pResult)
        {
            // The braceless nested ifs return an entry only when the model is non-null and not
            // Unknown; every other case falls through to the null return.
            if (pResult != null)
                if(pResult.ModelName != ECRModel.Unknown)
                return new ECRDocumentDTO
                {
                    ECRDocumentType = ECRDocumentType.UserManual,
                    Path = GetECRManualPath(pResult.ModelName)
                };

            return null;
         }
        /// <summary>
        /// Only four models have a manual; all others, including Unknown, return null. These paths use
        /// lower-case folder names, unlike the model-specific guides, which matters on
        /// case-sensitive file hosts.
        /// </summary>
        private static string GetECRManualPath(ECRModel pModel)
        {
            // Unlike the two switches above, the default here returns null instead of throwing, so
            // new enum members never fail in this method.
            switch (pModel)
            {
                case ECRModel.ECR120:
                    return @"ECRManuals/Sampos//ECR120/ECR-120_Handbuch_Vers.3.00 - TSE.pdf";
                case ECRModel.ER900:
                    return @"ECRManuals/Sam4s/er-900/ER-900_TSE_Anleitung.pdf";
                case ECRModel.NR5x:
                    return @"ECRManuals/Sam4s/nr-510/NR-500.pdf";
                case ECRModel.NR420:
                    return @"ECRManuals/Sam4s/nr-420/NR-420.pdf";
                default:
                    return null;
            }
        }
    }
}
