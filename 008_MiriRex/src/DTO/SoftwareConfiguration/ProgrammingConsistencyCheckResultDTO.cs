using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using MiriRex.Helper;

namespace MiriRex.DTO.SoftwareConfiguration
{
    /// <summary>
    /// Erfasst DTO für Ergebnisse einer Konsistenprüfung
    /// </summary>
    [Serializable]
    public class ProgrammingConsistencyCheckResultDTO:ADTO
    {
        /// <summary>
        /// ob alle Files in Ordnung sind
        /// </summary>
        public bool AllFilesOk
        {
            // A file with no Validation, or a null entry, counts as OK. A null list also gives
            // true.
            get {
                if(FilesChecked != null) {
                    foreach(var lFile in FilesChecked) {
                        if(lFile != null && lFile.Validation!=null 
                            && lFile.Validation.AllSuccess == false) return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Die getesteten Dateien
        /// </summary>
        [XmlIgnore]
        public List<ECRBinaryConfigurationFile> FilesChecked { get; set; }

        /// <summary>
        /// Setzt Interpretationsergebnis bei allen ECRBinaryConfigurationFiles 
        /// verwendet z.B. wenn Kasse im Endusersmodus und InterpretationResults somit in Kasse 
        /// nicht überprüft werden können
        /// </summary>
        /// <param name="pValue"></param>
        public void SetInterpretationResult(bool pValue) {
            // Only entries whose File exists on disk are updated; null entries and missing files
            // are skipped.
            if(FilesChecked != null) {
                foreach(var lECRBinaryConfigurationFile in FilesChecked) {
                    if(lECRBinaryConfigurationFile != null && lECRBinaryConfigurationFile.File.Exists) {
                        lECRBinaryConfigurationFile.SetInterpretationResult(pValue);
                    }
                }
            }
        }

        public override string ToString()
        {
            // The text reflects only AllFilesOk.
            string lReturn = "AllValid: "+AllFilesOk.ToString();
            return lReturn;
        }
    }
}
