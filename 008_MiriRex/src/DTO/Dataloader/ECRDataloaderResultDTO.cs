namespace MiriRex.DTO.Dataloader
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.IO;

    using MiriRex.DTO.Cashregister;
    using global::System.Xml.Serialization;

    using Helper_Versioning.DataTypes;

    


    /// <summary>
    /// The result of the dataload operation
    /// </summary>
    [Serializable]
    public class ECRDataloaderResultDTO
    {
        #region Public Fields

        /// <summary>
        /// Indication, whether the informations of the model are unique (not the same as another model)
        /// </summary>
        public bool ModelInformationsAreUnique;

        /// <summary>
        /// Indication whether the model can be managed
        /// </summary>
        public bool ModelCanBeManaged;
        #endregion

        #region Public Properties

        /// <summary>
        /// represents the cash register the ecr that has been/should be loaded
        /// </summary>
        [XmlIgnore]
        public ElectronicCashRegisterDTO IncomingRegister { get; set; }

        /// <summary>
        /// Indication whether the cash register the model has already been loaded
        /// </summary>
        [XmlIgnore]
        public bool CashRegisterIsAlreadyManaged { get; set; }

        /// <summary>
        /// gets or sets the parameter used
        /// </summary>
        public ECRDataloaderParameterDTO Parameter { get; set; }

        /// <summary>
        /// Get or set a list of all loaded FileInfos which are involved in 
        /// reading a cash register
        /// </summary>
        [XmlIgnore]
        public List<FileInfo> FileInfosFiles { get; set; }

        /// <summary>
        /// the actual directory (for sd fetch) - where we're searching for
        /// information
        /// </summary>
        public string ActualDirectory { get; set; }

        /// <summary>
        /// the number of the sd card (for sd fetch)
        /// </summary>
        public int SDCardNumber { get; set; }

        /// <summary>
        /// gets or sets the amount of configuration files detected
        /// </summary>
        public int AmountConfigurationFiles { get; set; }

        /// <summary>
        /// gets or sets the amount of journal files
        /// </summary>
        public int AmountJournalFiles { get; set; }

        /// <summary>
        /// gets or sets the amount of ECR metadata files
        /// </summary>
        public int AmountECRMetadata { get; set; }

        /// <summary>
        /// gets or sets the amount of other files
        /// </summary>
        public int AmountOtherFiles { get; set; }

        /// <summary>
        /// the source were the file result originated from.
        /// </summary>
        public string OriginalSource { get; set; }
        #endregion
    } // class ECRDataloaderResultDTO
} // namespace MiriRex.DTO.Dataloader
