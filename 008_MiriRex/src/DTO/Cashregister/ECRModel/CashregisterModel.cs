/*
 * Describes one cash register model by its ModelName enum, software version, keyboard and serial,
 * and groups such models in CashregisterModelList for lookups. Only those four values reach
 * XmlSerializer output, because the attached CashregisterModelMetadata is marked XmlIgnore and
 * must be set separately. The list's lookups match on different keys. Contains needs the model
 * name and an equal version, the keyboard overload matches only the key type, and GetByEnum
 * returns only models that carry metadata.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using System.Xml.Serialization;
using Common_Journal.General.Enumerals;
using MiriRex.DTO.Cashregister.Images;
using MiriRex.DTO.Cashregister.KeyboardType;
using MiriRex.DTO.Configuration.Metadata;
using Helper_Versioning.DataTypes;
using MiriRex.DTO.Cashregister.ExternalTools;

namespace MiriRex.DTO.Cashregister.ECRModel
{
    [Serializable]
    public class CashregisterModel
    {
        #region Constructor
        public CashregisterModel()
        {
        }

        /// <summary>
        /// Only Metadata is carried over, rebuilt through the CashregisterModelMetadata copy
        /// constructor; ModelName, version, keyboard and serial keep their defaults.
        /// </summary>
        public CashregisterModel(CashregisterModel pOther)
        {
            Metadata = new CashregisterModelMetadata(pOther.Metadata);
        }
        #endregion
        [XmlIgnore] public CashregisterModelMetadata Metadata { get; set; }

        public Common_Journal.General.Enumerals.ECRModel ModelName { get; set; }
        public SoftwareVersionNumber SoftwareVersionNumber { get; set; }
        
        public KeyboardMetadata KeyboardType { get; set; }
        public string Serial             { get; set; }

        public bool FirmwareSpecified()
        {
            // A missing version and a version that reports IsZeroVersion both count as no
            // firmware.
            return this.SoftwareVersionNumber != null && !this.SoftwareVersionNumber.IsZeroVersion();
        }

        /// <summary>
        /// A keyboard type of Unknown counts the same as having no keyboard at all.
        /// </summary>
        public bool KeyboardTypeSpecified()
        {
            return this.KeyboardType != null && this.KeyboardType.KeyboardKeyType != KeyboardKeyType.Unknown;
        }

        public override string ToString()
        {
            // Null parts concatenate as empty text. For example, a model with no version or
            // keyboard prints "Software: " and "KeyboardType: " with nothing after them.
            return ""
                   + "Model: " + ModelName
                   + "\nSoftware: " + SoftwareVersionNumber
                   + "\nKeyboardType: " + KeyboardType
                   + "\nSerial: " + Serial;
        }
    }

    public class CashregisterModelList : List<CashregisterModel>
    {
        public bool Contains(CashregisterModel pNeedle)
        {
            if (pNeedle == null)
            {
                return false;
            }

            foreach (CashregisterModel model in this)
            {
                if (model.ModelName == pNeedle.ModelName)
                {
                    // Both sides must have a version, and the versions must be Equal. A needle
                    // without a version never matches, even when its ModelName is in the list.
                    if (model.SoftwareVersionNumber != null && pNeedle.SoftwareVersionNumber != null && model.SoftwareVersionNumber.Equals(pNeedle.SoftwareVersionNumber))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public bool Contains(KeyboardKeyType pKeyType)
        {
            foreach (CashregisterModel model in this)
            {
                if (model == null)
                {
                    continue;
                }

                // Only the key type is checked; NumberOfKeys plays no part.
                if (model.KeyboardType != null && model.KeyboardType.KeyboardKeyType == pKeyType)
                {
                    return true;
                }
            }

            return false;
        }

        public CashregisterModel GetByEnum(Common_Journal.General.Enumerals.ECRModel pAsEnum)
        {
            foreach (CashregisterModel model in this)
            {
                if (model == null)
                {
                    continue;
                }
				
                // Entries without Metadata are skipped even when ModelName matches, so a list
                // holding only such a model returns null for its enum.
                if (model.Metadata == null)
                {
                    continue;
                }

                if (model.ModelName == pAsEnum)
                {
                    return model;
                }
            }
            return null;
        }
    }
}
