/*
 * A cash register function with external and internal codes, a name, a type and a macro flag, plus
 * XmlIgnore metadata.
 */
namespace MiriRex.DTO.Configuration.System.Functions
{
    public class FunctionDTO
    {
        #region Constructor

        public FunctionDTO()
        {
        }

        public FunctionDTO(FunctionDTO pDto)
        {
            // Copies the five function values; ID and FunctionMetadata are left unset.
            InternalFunctionCode = pDto.InternalFunctionCode;
            ExternalFunctionCode = pDto.ExternalFunctionCode;
            FunctionName         = pDto.FunctionName;
            Type                 = pDto.Type;
            MacroAllowed         = pDto.MacroAllowed;
        }

        #endregion

        public long ID { get; set; }

        public int ExternalFunctionCode { get; set; }
        public int InternalFunctionCode { get; set; }
        public string FunctionName { get; set; }
        public Enum.SoftwareSwitches.FunctionType Type { get; set; }
        public bool MacroAllowed { get; set; }

        public override string ToString()
        {
            // For example, codes 12 and 3 named "Cash" give "Ext: 12int: 3 Name: Cash".
            return "Ext: " + ExternalFunctionCode + "int: " + InternalFunctionCode + " Name: " + FunctionName;
        }

        #region Additionals

        /// <summary>
        /// The global:: prefix is needed because inside this namespace the name System resolves to
        /// MiriRex.DTO.Configuration.System.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnore] public Metadata.FunctionMetaDataDTO FunctionMetadata { get; set; }

        #endregion
    }
}
