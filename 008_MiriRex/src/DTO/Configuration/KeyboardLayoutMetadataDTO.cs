/*
 * Carries the size, reserved keys, key limits and type of a keyboard layout as plain settable
 * properties, with no behaviour.
 */
using MiriRex.DTO.ConfigurationTypes;
using System.Collections.Generic;
using Common_Journal.General.Enumerals;

namespace MiriRex.DTO.Configuration
{
    public class KeyboardLayoutMetadataDTO
    {
        public int X { get; set; }

        public int Y { get; set; }

        /// <summary>
        /// Stays null until a caller assigns a list.
        /// </summary>
        public List<KeyboardKeyDTO> ReservedKeys { get; set; }

        public int MaxNumberPluKeys { get; set; }

        public int MaxNumberDepartmentKeys { get; set; }

        public KeyboardType KeyboardType { get; set; }

        public int MaxPluLevel { get; set; }

        public bool KeyboardLayoutIsProgrammable { get; set; }
    }
}
