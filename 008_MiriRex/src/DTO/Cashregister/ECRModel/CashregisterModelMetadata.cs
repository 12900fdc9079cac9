/*
 * Extra facts about a cash register model: its ID, model and manufacturer enums, programming
 * capabilities, tools, firmware and keyboard choices, documents and images. The two enums are
 * stored as ints (AsEnumAsInt, ManufacturerAsInt), with XmlIgnore enum views over them. Every
 * other member except ID is XmlIgnore, so XmlSerializer writes only ID and the two integers.
 */
using System;
using System.Xml.Serialization;
using MiriRex.DTO.Cashregister.KeyboardType;
using MiriRex.DTO.Configuration.Metadata;
using Helper_Versioning.DataTypes;
using Common_Journal.General.Enumerals;
using MiriRex.DTO.Cashregister.ExternalTools;
using MiriRex.DTO.Cashregister.Images;

namespace MiriRex.DTO.Cashregister.ECRModel
{
    [Serializable]
    public class CashregisterModelMetadata
    {
        /// <summary>
        /// Public field backing the Manufacturer property; because it is public and not ignored, it
        /// is the form that gets serialized.
        /// </summary>
        public int ManufacturerAsInt;

        public CashregisterModelMetadata()
        {
            // Only these two lists start non-null; ExternalToolList, Documents and Images stay
            // null until assigned.
            this.AvailableFirmware = new SoftwareVersionNumberList();
            this.AvailableKeyboardTypes = new KeyboardTypeList();
        }

        public CashregisterModelMetadata(CashregisterModelMetadata pOther)
            : this()
        {
            // Chaining to this() gives the copy fresh empty firmware and keyboard lists. Only ID
            // and a rebuilt CashregisterFunctionalMetadata come from pOther, while the enums and
            // flags keep their defaults.
            this.ID = pOther.ID;
            this.CashregisterFunctionalMetadata = new CashregisterProgrammingMetadata(pOther.CashregisterFunctionalMetadata);

        }
        #region Properties

        public long ID { get; set; }
        #endregion
        
        [XmlIgnore]
        public CashregisterProgrammingMetadata CashregisterFunctionalMetadata { get; set; }
        
        [XmlIgnore] public bool HasSerialInterface { get; set; }
        [XmlIgnore] public bool IsProgrammable { get; set; }
        [XmlIgnore] public bool IsProgrammableViaInteralGUI { get; set; }
        [XmlIgnore] public ExternalProgrammingToolDTO ProgrammingTool { get; set; }

        public int AsEnumAsInt { get; set; }

        [XmlIgnore]
        public Common_Journal.General.Enumerals.ECRModel AsEnum
        {
            // The cast accepts any integer, so a stored value with no matching enum member comes
            // back as that number.
            get { return (Common_Journal.General.Enumerals.ECRModel)this.AsEnumAsInt; }
            set { this.AsEnumAsInt = (int)value; }
        }

        [XmlIgnore]
        public Common_Journal.General.Enumerals.Manufacturer Manufacturer
        {
            get
            {
                return (Common_Journal.General.Enumerals.Manufacturer)ManufacturerAsInt;
            }
            set
            {
                ManufacturerAsInt = (int)value;
            }
        }
        
        
        [XmlIgnore] public ExternalToolListDTO ExternalToolList { get; set; }
        [XmlIgnore] public SoftwareVersionNumberList AvailableFirmware { get; set; }
        [XmlIgnore]	public KeyboardTypeList AvailableKeyboardTypes { get; set; }
        [XmlIgnore] public Documents.ECRDocumentListDTO Documents { get; set; }
        [XmlIgnore] public CashregisterImageList Images { get; set; }
    }
}
