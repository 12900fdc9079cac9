namespace MiriRex.DTO.Dataloader
{
    using global::System.Xml.Serialization;
    using Common_Journal.General.Enumerals;
    using MiriRex.Enum.SoftwareSwitches;



    /// <summary>
    /// parameter for dataloader requests
    /// </summary>
    public class ECRDataloaderParameterDTO
    {
        /// <summary>
        /// gets or sets the communication medium that is incoming
        /// </summary>
        public ECRCommunicationMedium Medium { get; set; }

        /// <summary>
        /// gets or sets the path where the file should be transfered
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// gets or sets the ECRModel that should match the data that is incoming
        /// </summary>
        public ECRModel ECRModel { get; set; }
    }
} // namespace MiriRex.DTO.Dataloader
