/*
 * Describes a keyboard kind with an optional key count, and provides a list type that builds and
 * searches such entries. The kind is stored as a plain public int field, and the enum-typed
 * KeyType property only casts to and from it. Because KeyType is marked XmlIgnore, XML
 * serialization writes the number rather than the enum. Equality and the list's membership check
 * compare only the kind and ignore the key count.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Common_Journal.General.Enumerals;

namespace MiriRex.DTO.Cashregister.KeyboardType
{
    [global::System.Serializable]
    public class KeyboardTypeDTO
    {
        /// <summary>
        /// Backing store for KeyType; XmlSerializer writes public fields, so this int is what ends
        /// up in the XML.
        /// </summary>
        public int KeyTypeAsInt;
        public int NumberOfKeys { get; set; }

        [XmlIgnore]
        public Common_Journal.General.Enumerals.KeyboardType KeyType
        {
            get { return (Common_Journal.General.Enumerals.KeyboardType) KeyTypeAsInt; }
            set { KeyTypeAsInt = (int) value; }
        }

        /// <summary>
        /// For a kind with 12 keys, this yields the kind name followed by " 12 Tasten"; a count of
        /// zero or less gives just the kind name.
        /// </summary>
        public override string ToString()
        {
            var output = KeyType.ToString();

            if (NumberOfKeys > 0)
            {
                output += " " + NumberOfKeys + " Tasten";
            }

            return output;
        }

        /// <summary>
        /// Matches on KeyType alone, so entries of the same kind with 8 and 12 keys count as equal;
        /// a null argument gives false.
        /// </summary>
        public bool Equals(KeyboardTypeDTO pOther)
        {
            if (pOther == null)
            {
                return false;
            }

            return pOther.KeyType == KeyType;
        }
    }

    public class KeyboardTypeListDTO : List<KeyboardTypeDTO>
    {
        public void AddKeyboardType(Common_Journal.General.Enumerals.KeyboardType pHub, int pNumberKeys = 0)
        {
            var keyboardType = new KeyboardTypeDTO()
            {
                KeyType = pHub,
                NumberOfKeys = pNumberKeys
            };
            Add(keyboardType);
        }

        /// <summary>
        /// Linear scan that skips null entries; a null argument finds nothing because Equals
        /// returns false for null.
        /// </summary>
        public bool ContainsKeyboardType(KeyboardTypeDTO pKeyboardType)
        {
            foreach (var keyboardTypeDTO in this)
            {
                if (keyboardTypeDTO != null && keyboardTypeDTO.Equals(pKeyboardType))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
