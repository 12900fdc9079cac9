/*
 * Builds, for one cash register model, a list of document references: relative PDF paths with a
 * document type and sometimes a description, all fixed in code. CreateByModel hands off to
 * GetECRDocuments, which asks three helpers in a fixed order: the user manual, the journal file
 * request document, then model-specific additions. Each helper returns null when it has nothing to
 * give, and the assembler skips nulls, so a null or NotSet model yields an empty list rather than
 * null. An ECRModel value that a switch does not list throws ArgumentOutOfRangeException.
 */
using System;
using System.Collections.Generic;
using Common_Journal.General.Enumerals;
using MiriRex.DTO.Cashregister;
using MiriRex.DTO.Cashregister.Documents;

namespace DALNETEC_DataAccessLayer.Dao.MemoryBased
{
    /// <summary>
    /// Stateless static class, so calls are independent and each call builds new DTO objects.
    /// </summary>
    public static class Documents
    {
        /// <summary>
        /// Public entry point. For example, ER900 yields five entries (manual, request, three
        /// additions) while ER230 yields two (manual and request only).
        /// </summary>
        public static ECRDocumentListDTO CreateByModel(ECRModelDTO pModel)
        {
            return GetECRDocuments(pModel);
        }

        /// <summary>
        /// The order of the three blocks sets the order of the list, so the manual always comes
        /// first when present and model-specific additions always come last.
        /// </summary>
        private static ECRDocumentListDTO GetECRDocuments(ECRModelDTO pModel)
        {
            //Den Rückgabewert definieren
            var documentListDto = new ECRDocumentListDTO();

            //Das Handbuch laden
            var manualAsDoc = GetManualAsPdf(pModel);
            // Null only for a null or NotSet model; every other listed model gets a manual.
            if (manualAsDoc != null)
            {
                documentListDto.Add(manualAsDoc);
            }

            //Die Bitte an den Bediener um Rückmeldung einfügen
            var recommandations = GetRecommandationsByECRModel(pModel);
            // Null for a null or NotSet model, so no request entry is added in those cases.
            if (recommandations != null)
            {
                documentListDto.Add(recommandations);
            }

            //Andere Dokumente laden
            var otherDocuments = GetOtherDocumentsByModel(pModel);
            // The helper returns null instead of an empty list when there are no extras, so this
            // guard is what keeps AddRange from receiving null.
            if (otherDocuments != null)
            {
                documentListDto.AddRange(otherDocuments);
            }
            return documentListDto;
        }

        /// <summary>
        /// Only ER900 and NR500 contribute entries; every other listed model breaks out with an
        /// empty list, which is turned into null below.
        /// </summary>
        private static List<ECRDocumentDTO> GetOtherDocumentsByModel(ECRModelDTO pModel)
        {
            if (pModel == null)
            {
                return null;
            }

            var aOtherDocumentsForModel = new ECRDocumentListDTO();

            //Die ECR-Spezifischen Dokumente hinzufügen
            switch (pModel.AsEnum)
            {
                // Returns immediately, before the empty-list check, with the same null result.
                case ECRModel.NotSet:
                    return null;
                case ECRModel.ECR120:
                    break;
                case ECRModel.ECR1880:
                    break;
                case ECRModel.ECR1280:
                    break;
                case ECRModel.ECR1810:
                    break;
                case ECRModel.ER900:
                    // Adds the three ER900 additions in their listed order.
                    var er900spezific = GetEr900SpecificDocuments();
                    if (er900spezific != null)
                    {
                        aOtherDocumentsForModel.AddRange(er900spezific);
                    }
                    break;
                case ECRModel.ER230:
                    break;
                case ECRModel.ER525:
                    break;
                case ECRModel.ER5200:
                    break;
                case ECRModel.ER5200M:
                    break;
                case ECRModel.ER430:
                    break;
                case ECRModel.ER420:
                    break;
                case ECRModel.ER390:
                    break;
                case ECRModel.ER380:
                    break;
                case ECRModel.NR500:
                    // Adds the two NR500 additions in their listed order.
                    var nr500spezific = GetNr500SpecificDocuments();
                    if (nr500spezific != null)
                    {
                        aOtherDocumentsForModel.AddRange(nr500spezific);
                    }
                    break;
                case ECRModel.NR420:
                    break;
                case ECRModel.ER280:
                    break;
                // Any ECRModel value not named above throws, including an integer cast to the enum
                // that matches no name. A new model therefore needs a case here as well as in the
                // two other switches below.
                default:
                    throw new ArgumentOutOfRangeException();
            }

            //Falls die Liste leer ist, null zurückgeben
            if (aOtherDocumentsForModel.Count < 1)
            {
                return null;
            }
            
            return aOtherDocumentsForModel;
        }

        /// <summary>
        /// Returns exactly two Addition entries, firmware update first and memory clearing second,
        /// each with a German description for display.
        /// </summary>
        private static IEnumerable<ECRDocumentDTO> GetNr500SpecificDocuments()
        {
            var returnValue = new ECRDocumentListDTO();
            //Flashrom
            var flashRom =
                new ECRDocumentDTO()
                    {
                        Path = @"ECRManuals/Sam4s/NR-510/Flash Rom Update NR-500.pdf",
                        Description = "Beschreibt das Firmware-Update der NR-510.",
                        ECRDocumentType = ECRDocumentType.Addition
                    };
            returnValue.Add(flashRom);

            var clearmemory = new ECRDocumentDTO()
            {
                Path = @"ECRManuals/Sam4s/NR-510/Speicherlöschung510.pdf",
                Description = "Schritt für Schritt-Anleitung für das Löschen des Speichers der NR-510",
                ECRDocumentType = ECRDocumentType.Addition
            };
            returnValue.Add(clearmemory);

            return returnValue;
        }

        /// <summary>
        /// Returns exactly three Addition entries in order: Dallas key login setup, SD card
        /// firmware update, and fiscal memory replacement.
        /// </summary>
        private static IEnumerable<ECRDocumentDTO> GetEr900SpecificDocuments()
        {
            var aErDocumentsList = new ECRDocumentListDTO();

            //Dallas-Schlüssel
            var dallasSpezificdoc = new ECRDocumentDTO()
                {
                    Path = @"ECRManuals/Sam4s/ER-900/ER-900-Dallas Schloss Anmeldung.pdf",
                    Description = @"Beschreibt, wie man die Dallas-Schlüssel einzelnen Bedienern zuweist und die Anmeldung per Dallas-Schlüssel aktiviert.",
                    ECRDocumentType = ECRDocumentType.Addition
                };
            aErDocumentsList.Add(dallasSpezificdoc);

            var sdKarteUpdate = new ECRDocumentDTO()
            {
                Path = @"ECRManuals/Sam4s/ER-900/SD karten update.pdf",
                Description = @"Beschreibung für ein Firmware-Update der Kasse per SD-Karte",
                ECRDocumentType = ECRDocumentType.Addition
            };
            aErDocumentsList.Add(sdKarteUpdate);

            var sdwechselDoc = new ECRDocumentDTO()
                {
                    Path = @"ECRManuals/Sam4s/ER-900/SDwechsel900neu.pdf",
                    Description = @"Falls ein Wechsel des Fiskalspeichers nötig ist, können Sie hier nachlesen, wie Sie den Speicher in der Kasse wechseln.",
                    ECRDocumentType = ECRDocumentType.Addition
                };
            aErDocumentsList.Add(sdwechselDoc);


            return aErDocumentsList;
        }

        /// <summary>
        /// Every entry has the type JournalfileRequest and no description; only the path changes.
        /// ECR models, ER900, NR500 and NR420 get the external-medium file; the other ER models get
        /// the plus-box file.
        /// </summary>
        private static ECRDocumentDTO GetRecommandationsByECRModel(ECRModelDTO pModel)
        {
            if (pModel == null)
            {
                return null;
            }
            // The object is created before the switch, so for NotSet it is built and then dropped
            // when null is returned.
            var doc = new ECRDocumentDTO() {ECRDocumentType = ECRDocumentType.JournalfileRequest};
            switch (pModel.AsEnum)
            {
                case ECRModel.NotSet:
                    return null;
                case ECRModel.ECR120:
                    doc.Path = @"ECRManuals/Recommendations/rec_externalMedium.pdf";
                    break;
                case ECRModel.ECR1880:
                    doc.Path = @"ECRManuals/Recommendations/rec_externalMedium.pdf";
                    break;
                case ECRModel.ECR1280:
                    doc.Path = @"ECRManuals/Recommendations/rec_externalMedium.pdf";
                    break;
                case ECRModel.ECR1810:
                    doc.Path = @"ECRManuals/Recommendations/rec_externalMedium.pdf";
                    break;
                case ECRModel.ER900:
                    doc.Path = @"ECRManuals/Recommendations/rec_externalMedium.pdf";
                    break;
                case ECRModel.ER230:
                    doc.Path = @"ECRManuals/Recommendations/rec_plusbox.pdf";
                    break;
                case ECRModel.ER525:
                    doc.Path = @"ECRManuals/Recommendations/rec_plusbox.pdf";
                    break;
                case ECRModel.ER5200:
                    doc.Path = @"ECRManuals/Recommendations/rec_plusbox.pdf";
                    break;
                case ECRModel.ER5200M:
                    doc.Path = @"ECRManuals/Recommendations/rec_plusbox.pdf";
                    break;
                case ECRModel.ER430:
                    doc.Path = @"ECRManuals/Recommendations/rec_plusbox.pdf";
                    break;
                case ECRModel.ER420:
                    doc.Path = @"ECRManuals/Recommendations/rec_plusbox.pdf";
                    break;
                case ECRModel.ER390:
                    doc.Path = @"ECRManuals/Recommendations/rec_plusbox.pdf";
                    break;
                case ECRModel.ER380:
                    doc.Path = @"ECRManuals/Recommendations/rec_plusbox.pdf";
                    break;
                case ECRModel.NR500:
                    doc.Path = @"ECRManuals/Recommendations/rec_externalMedium.pdf";
                    break;
                case ECRModel.NR420:
                    doc.Path = @"ECRManuals/Recommendations/rec_externalMedium.pdf";
                    break;
                case ECRModel.ER280:
                    doc.Path = @"ECRManuals/Recommendations/rec_plusbox.pdf";
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            return doc;
        }

        /// <summary>
        /// The NotSet check has to stay here because GetECRManualPath has no NotSet case and would
        /// throw ArgumentOutOfRangeException for it.
        /// </summary>
        private static ECRDocumentDTO GetManualAsPdf(ECRModelDTO pResult)
        {
            if (pResult == null || pResult.AsEnum == ECRModel.NotSet)
                return null;

            // The Path comes from the lookup below; Description is left unset for manuals.
            var returnValue = new ECRDocumentDTO()
                {
                    ECRDocumentType = ECRDocumentType.UserManual,
                    Path = GetECRManualPath(pResult.AsEnum)
                };
            return returnValue;
        }

        /// <summary>
        /// Maps each model except NotSet to one manual path. ER525, ER5200 and ER5200M share one
        /// file, while ECR1880 and ECR1810 point to files with the same name in different folders.
        /// </summary>
        private static string GetECRManualPath(ECRModel pModel)
        {
            switch (pModel)
            {
                case ECRModel.ECR120:
                    return @"ECRManuals/Sampos//ECR120/ECR-120_Handbuch.pdf";
                case ECRModel.ECR1880:
                    return @"ECRManuals/Sampos/ECR1880/ECR-18xxAnleitung.pdf";
                case ECRModel.ECR1280:
                    return @"ECRManuals/Sampos/ECR1280/ECR-1280_Anleitung_V.1.00.pdf";
                case ECRModel.ECR1810:
                    return @"ECRManuals/Sampos/ECR1810/ECR-18xxAnleitung.pdf";
                case ECRModel.ER900:
                    return @"ECRManuals/Sam4s/er-900/ER-900 Vers.1.01 Anleitung.pdf";
                case ECRModel.ER230:
                    return @"ECRManuals/Sam4s/er-230/ER-230.pdf";
                case ECRModel.ER525:
                    return @"ECRManuals/Sam4s/er-52xx/ER-52xxM_Bedienung(1.1).pdf";
                case ECRModel.ER5200:
                    return @"ECRManuals/Sam4s/er-52xx/ER-52xxM_Bedienung(1.1).pdf";
                case ECRModel.ER5200M:
                    return @"ECRManuals/Sam4s/er-52xx/ER-52xxM_Bedienung(1.1).pdf";
                case ECRModel.ER430:
                    return @"ECRManuals/Sam4s/er-430/ER-430M_Bedienung(v1.1).pdf";
                case ECRModel.ER420:
                    return @"ECRManuals/Sam4s/er-420/ER-420M_Bedienung(v1.1).pdf";
                case ECRModel.ER390:
                    return @"ECRManuals/Sam4s/er-390/ER390M-Bedien_v3.0_2012.pdf";
                case ECRModel.ER380:
                    return @"ECRManuals/Sam4s/er-380/ER-380M_Bedien_v2.1_2012.pdf";
                case ECRModel.ER280:
                    return @"ECRManuals/Sam4s/er-280/ER-280.pdf";
                case ECRModel.NR500:
                    return @"ECRManuals/Sam4s/nr-510/NR-500.pdf";
                case ECRModel.NR420:
                    return @"ECRManuals/Sam4s/nr-420/NR-420.pdf";
                // Reached for NotSet or any unlisted value; the argument name is passed as the
                // exception's parameter name.
                default:
                    throw new ArgumentOutOfRangeException("pModel");
            }
        }
    }
}
