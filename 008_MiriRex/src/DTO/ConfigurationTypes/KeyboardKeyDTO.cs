/*
 * One key on a keyboard layout: its position, number and type, and what it triggers (a function,
 * up to three PLU levels or a department). It also carries a caption text.
 */
using MiriRex.DTO.Configuration;
using MiriRex.DTO.Configuration.System.Functions;
using MiriRex.Enum;
using SoftwareSwitches = MiriRex.Enum.SoftwareSwitches;

namespace MiriRex.DTO.ConfigurationTypes
{
    public class KeyboardKeyDTO
    {
        public KeyboardKeyDTO()
        {
        }

        /// <summary>
        /// Copies KeyNumber and builds new function, PLU and department objects through their copy
        /// constructors, but only for references that are non-null. ID, key type, reserved flag,
        /// coordinates and caption are not copied.
        /// </summary>
        public KeyboardKeyDTO(KeyboardKeyDTO pDto)
        {
            KeyNumber = pDto.KeyNumber;
            if (pDto.Function != null) Function = new FunctionDTO(pDto.Function);

            if (pDto.Plu != null) Plu = new PluDTO(pDto.Plu, true);

            if (pDto.Department != null) Department = new DepartmentDTO(pDto.Department);

            if (pDto.PluLevel2 != null) PluLevel2 = new PluDTO(pDto.PluLevel2, true);

            if (pDto.PluLevel3 != null) PluLevel3 = new PluDTO(pDto.PluLevel3, true);
        }

        public long ID { get; set; }
        public SoftwareSwitches.KeyboardKeyType KeyboardKeyType { get; set; }

        public bool IsReserved { get; set; }

        public int CoordX { get; set; }

        public int CoordY { get; set; }

        public int KeyNumber { get; set; }

        public FunctionDTO Function { get; set; }

        public PluDTO Plu { get; set; }
        public PluDTO PluLevel2 { get; set; }
        public PluDTO PluLevel3 { get; set; }
        public DepartmentDTO Department { get; set; }
        public string Caption { get; set; }

        /// <summary>
        /// Reads both codes from Function, so Function must be set before calling this.
        /// </summary>
        public override string ToString()
        {
            return "Key: " + KeyNumber + " (X:" + CoordX + " Y: " + CoordY + " F " + Function.ExternalFunctionCode +
                   " (ext) " + Function.InternalFunctionCode + " (int)";
        }
    }
}
