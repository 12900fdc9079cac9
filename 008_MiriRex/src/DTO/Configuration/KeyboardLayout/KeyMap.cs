/*
 * Describes a keyboard layout as a KeyMap of keys placed on an X/Y grid, wrapped with an ID in
 * KeyboardLayoutConfiguration. A key can carry a function, up to three Plu levels and a
 * department. The copy constructor rebuilds each of these through its own copy constructor, so the
 * copy owns separate objects.
 */
using System.Collections.Generic;

namespace MiriRex.DTO.Configuration.KeyboardLayout
{
    public class KeyMap : List<KeyboardKey>
    {
        public KeyboardKey GetKeyByCoords(int pCoordinateX, int pCoordinateY)
        {
            foreach (KeyboardKey key in this)
            {
                // Returns the first key at both coordinates, or null when no key sits there.
                if (key.CoordX == pCoordinateX && key.CoordY == pCoordinateY)
                {
                    return key;
                }
            }

            return null;
        }
    }

    public class KeyboardKey
    {
        #region Constructor
        public KeyboardKey()
        {
        }

        public KeyboardKey(KeyboardKey pDto)
        {
            // Only KeyNumber and the five linked objects are taken from pDto; ID, KeyboardKeyType,
            // IsReserved, CoordX, CoordY and Caption keep their defaults. Null links stay null.
            KeyNumber = pDto.KeyNumber;
            if (pDto.Function != null)
            {
                Function = new System.Functions.FunctionDTO(pDto.Function);
            }
            if (pDto.Plu != null)
            {
                Plu = new MiriRex.DTO.Configuration.Plu.PluDTO(pDto.Plu, true);
            }
            if (pDto.Department != null)
            {
                Department = new MiriRex.DTO.Configuration.Department.Department(pDto.Department);
            }
            if (pDto.PluLevel2 != null)
            {
                PluLevel2 = new MiriRex.DTO.Configuration.Plu.PluDTO(pDto.PluLevel2, true);
            }
            if (pDto.PluLevel3 != null)
            {
                PluLevel3 = new MiriRex.DTO.Configuration.Plu.PluDTO(pDto.PluLevel3, true);
            }
        }
        #endregion

        public long ID { get; set; }

        public Enum.SoftwareSwitches.KeyboardKeyType KeyboardKeyType { get; set; }

        public bool IsReserved { get; set; }

        public int CoordX { get; set; }
        public int CoordY { get; set; }

        #region Runtime

        public int  KeyNumber { get; set; }
        
        public System.Functions.FunctionDTO Function { get; set; }
        public MiriRex.DTO.Configuration.Plu.PluDTO Plu { get; set; }
        public MiriRex.DTO.Configuration.Plu.PluDTO PluLevel2 { get; set; }
        public MiriRex.DTO.Configuration.Plu.PluDTO PluLevel3 { get; set; }
        public MiriRex.DTO.Configuration.Department.Department Department { get; set; }
        public string Caption { get; set; }

        public override string ToString()
        {
            // A key without a function prints nothing for either code, for example "Key: 5 (X:1 Y:
            // 2 F  (ext)  (int)".
            return "Key: " + KeyNumber + " (X:" + CoordX + " Y: " + CoordY + " F " + Function?.ExternalFunctionCode + " (ext) " + Function?.InternalFunctionCode + " (int)";
        }
        #endregion
    }

    public class KeyboardLayoutConfiguration
    {
        public long ID { get; set; }
        public KeyMap KeyMap { get; set; }
    }
}
