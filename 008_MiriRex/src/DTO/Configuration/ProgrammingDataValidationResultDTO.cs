using System.Collections.Generic;
using System.Xml.Serialization;
using MiriRex.Helper;

namespace MiriRex.DTO.Configuration
{
    /// <summary>
    /// Result of validating programming data. SpecificResults is not serialized.
    /// </summary>
    [global::System.Serializable()]
    public class ProgrammingDataValidationResultDTO : ADTO
    {
        public bool AllOk { get; set; }

        /// <summary>
        /// Specific interpreter results per binary file definition
        /// </summary>
        [XmlIgnore]
        public Dictionary<ECRBinaryFile, bool> SpecificResults { get; set; }

        /// <summary>
        /// Whether the set of binary results indicate whether the configuration is valid or not
        /// </summary>
        public bool InterpetingCheckResult { get; set; }

        /// <summary>
        /// Shows only InterpetingCheckResult. AllOk is not part of the text.
        /// </summary>
        public override string ToString() {
            return "Result: " + InterpetingCheckResult;
        }
    }
}
