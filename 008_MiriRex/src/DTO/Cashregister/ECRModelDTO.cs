namespace MiriRex.DTO.Cashregister
{
    using global::System;
    using global::System.IO.Ports;
    using global::System.Xml.Serialization;

    using Common_Journal.General.Enumerals;

    using Helper_Versioning.DataTypes;

    using MiriRex.DTO.Cashregister.ExternalTools;
    using MiriRex.DTO.Cashregister.KeyboardType;
    using MiriRex.DTO.Cashregister.Documents;
    using MiriRex.DTO.Cashregister.Images;
    


    /// <summary>
    /// DTO which contains the information of an ECR Model
    /// </summary>
    /// <remarks>
    /// Made Serializable for caching purposes
    /// </remarks>
    [Serializable]
    public class ECRModelDTO
    {
        /// <summary>
        /// gets or sets the ID of the DTO
        /// </summary>
        public long ID { get; set; }

        /// <summary>
        /// Flag, which indicates whether an serial interface is available for this model
        /// </summary>
        [XmlIgnore]
        public bool HasSerialInterface { get; set; }

        /// <summary>
        /// store the isprogrammable flag (for faster comparison)
        /// </summary>
        [XmlIgnore]
        public bool IsProgrammable { get; set; }

        /// <summary>
        /// indicates whether the programming takes place within the gui or not
        /// </summary>
        [XmlIgnore]
        public bool IsProgrammableViaInteralGUI { get; set; }

        /// <summary>
        /// store the external programming tool
        /// </summary>
        [XmlIgnore]
        public ExternalProgrammingToolDTO ProgrammingTool { get; set; }

        /// <summary>
        /// gets or sets the as enum value as integer
        /// </summary>
        public int AsEnumAsInt { get; set; }

        /// <summary>
        /// gets or sets the as enum value
        /// </summary>
        [XmlIgnore]
        public Common_Journal.General.Enumerals.ECRModel AsEnum
        {
            get
            {
                // Casting back gives a value even when AsEnumAsInt matches no ECRModel member; the
                // integer is the stored form because it is the one that is serialized.
                return (Common_Journal.General.Enumerals.ECRModel)AsEnumAsInt;
            }

            set
            {
                // AsEnum and AsEnumAsInt share one backing value, so setting either changes both.
                AsEnumAsInt = (int)value;
            }
        }

        /// <summary>
        /// gets or sets the manufacturer
        /// </summary>
        public int ManufacturerAsInt;

        /// <summary>
        /// gets or sets the manufacturer as type
        /// </summary>
        [XmlIgnore]
        public Common_Journal.General.Enumerals.Manufacturer Manufacturer
        {
            get
            {
                // Same scheme as AsEnum: only the integer field is serialized, and this property
                // converts on every access.
                return (Common_Journal.General.Enumerals.Manufacturer)ManufacturerAsInt;
            }

            set
            {
                ManufacturerAsInt = (int)value;
            }
        }

        /// <summary>
        /// gets or sets the keyboard type
        /// </summary>
        public KeyboardTypeDTO KeyboardType { get; set; }

        /// <summary>
        /// get or sets the software version number
        /// </summary>
        public SoftwareVersionNumber SoftwareVersionNumber { get; set; }

        /// <summary>
        /// human readable description of the specific ecrmodeldto
        /// </summary>
        /// <returns>human readable description of the specific ecrmodeldto</returns>
        public override string ToString()
        {
            // Without a version number the text shows 0.0.0, which is the same as a zero version
            // that FirmwareSpecified rejects.
            string softwareVersionNumberAsString = "0.0.0";
            if (SoftwareVersionNumber != null)
            {
                softwareVersionNumberAsString = SoftwareVersionNumber.ToString();
            }

            // A null KeyboardType adds an empty string, so the text ends with a trailing space.
            return this.AsEnum + " " + softwareVersionNumberAsString + " " + this.KeyboardType;
        }

        /// <summary>
        /// gets or sets additonal information about the ecr
        /// </summary>
        [XmlIgnore]
        public ExternalToolListDTO ExternalToolList { get; set; }


        /// <summary>
        /// gets or sets the available firmware list
        /// </summary>
        [XmlIgnore]
        public SoftwareVersionNumberList AvailableFirmware { get; set; }

        /// <summary>
        /// gets or sets the available keyboard types
        /// </summary>
        [XmlIgnore]
        public KeyboardTypeListDTO AvailableKeyboardTypes { get; set; }

        /// <summary>
        /// gets or sets the available documents
        /// </summary>
        [XmlIgnore]
        public ECRDocumentListDTO Documents { get; set; }

        /// <summary>
        /// gets or sets the available images
        /// </summary>
        [XmlIgnore]
        public ECRImagesDTO Images { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ECRModelDTO"/> class
        /// </summary>
        public ECRModelDTO()
        {
            // Both lists start empty, not null, so callers can add to them at once; the other list
            // properties stay null.
            this.AvailableFirmware = new SoftwareVersionNumberList();
            this.AvailableKeyboardTypes = new KeyboardTypeListDTO();
        }

        
        /// <summary>
        /// determines whether the firmware is specified or not
        /// </summary>
        /// <returns>determines whether the firmware is specified or not</returns>
        public bool FirmwareSpecified()
        {
            // A missing version and a zero version both count as unspecified.
            if (this.SoftwareVersionNumber == null)
            {
                return false;
            }
            else if (this.SoftwareVersionNumber.IsZeroVersion())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// determines whether the keyboardtype is specifed or not
        /// </summary>
        /// <returns>determines whether the keyboardtype is specifed or not</returns>
        public bool KeyboardTypeSpecified()
        {
            if (this.KeyboardType == null)
            {
                return false;
            }
            else if (this.KeyboardType.KeyType == global::Common_Journal.General.Enumerals.KeyboardType.Unknown)
            {
                return false;
            }

            return true;
        }
    }
}
