using System.Collections.Generic;
using System.Xml.Serialization;
using MiriRex.DTO.Configuration.KeyboardLayout;
using Common_Journal.General.Enumerals;

namespace MiriRex.DTO.Configuration.Metadata
{
    /// <summary>
    /// Keyboard size, reserved keys and key limits of a register.
    /// </summary>
    public class KeyboardLayoutMetadata
    {
        /// <summary>
        /// Public backing field for KeyboardKeyType. XML stores this int, because the enum property
        /// is ignored.
        /// </summary>
        public int mKeyboardKeyType;

        public KeyboardLayoutMetadata()
        {
        }

        /// <summary>
        /// Width (x-axis) of keyboard in whatever-unit is needed
        /// </summary>
        public int X { get; set; }

        /// <summary>
        /// Height (y-axis) of keyboard in whatever-unit is needed
        /// </summary>
        public int Y { get; set; }

        /// <summary>
        /// Keys that are "Device type" and not programmable i.e. the "Cancel" key
        /// </summary>
        public List<KeyboardKey> ReservedKeys { get; set; }

        /// <summary>
        /// How many programable keys of the type PLU are supported by the ECR keyboard
        /// </summary>
        public int MaxNumberPluKeys { get; set; }

        /// <summary>
        /// How many programable keys of the type Department are supported by the ECR keyboard
        /// </summary>
        public int MaxNumberDepartmentKeys { get; set; }

        [XmlIgnore]
        public KeyboardKeyType KeyboardKeyType
        {
            get => (KeyboardKeyType) mKeyboardKeyType;
            set => mKeyboardKeyType = (int) value;
        }

        public int MaxPluLevel { get; set; }

        public bool KeyboardLayoutIsProgrammable { get; set; }
    }
}
