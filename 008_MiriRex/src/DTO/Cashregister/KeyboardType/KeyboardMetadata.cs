/*
 * Keyboard description for a cash register model: the key type, stored as an int with an XmlIgnore
 * enum view, and a key count. KeyboardTypeList adds a shortcut for appending entries. It also adds
 * a membership test that treats two keyboards as the same when their key types match.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Common_Journal.General.Enumerals;

namespace MiriRex.DTO.Cashregister.KeyboardType
{
    [Serializable]
    public class KeyboardMetadata
    {
        public int KeyTypeAsInt { get; set; }
        public int NumberOfKeys { get; set; }
        
        [XmlIgnore]
        public KeyboardKeyType KeyboardKeyType
        {
            get
            {
                return (KeyboardKeyType)KeyTypeAsInt;
            }
            set
            {
                KeyTypeAsInt = (int)value;
            }
        }

        #region Overrides of Object

        /// <inheritdoc />
        public override string ToString()
        {
            string res = "KeyType: " + KeyboardKeyType.ToString();
            // A count of zero or less is left out. For example, a keyboard prints "KeyType: X"
            // with no count, but "KeyType: X 60 Keys" when NumberOfKeys is 60.
            if (NumberOfKeys > 0)
            {
                res += " " + NumberOfKeys + " Keys";
            }

            return res;
        }

        #endregion

        #region Equality Functions

        /// <inheritdoc />
        public bool Equals(KeyboardMetadata pOther)
        {
            if (pOther == null)
            {
                return false;
            }

            // Only the key type is compared, and NumberOfKeys is ignored. This overload does not
            // override object.Equals, so List.Contains would not call it.
            return pOther.KeyboardKeyType == this.KeyboardKeyType;
        }
        #endregion
    }

    public class KeyboardTypeList : List<KeyboardMetadata>
    {
        public void AddKeyboardType(KeyboardKeyType pHub, int pNumberKeys = 0)
        {
            var keyboardMeta = new KeyboardMetadata {KeyboardKeyType = pHub, NumberOfKeys = pNumberKeys};
            Add(keyboardMeta);
        }

        public bool ContainsKeyboardType(KeyboardMetadata pKeyboardType)
        {
            foreach (var keyboardType in this)
            {
                if (keyboardType == null)
                {
                    continue;
                }
                
                // The typed Equals is called directly. If pKeyboardType is null, every call
                // returns false, so the result is false.
                if (keyboardType.Equals(pKeyboardType))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
