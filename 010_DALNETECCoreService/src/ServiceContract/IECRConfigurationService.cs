using MiriRex.DTO.Cashregister;
using MiriRex.DTO.ConfigurationTypes;
using MiriRex.Enum.SoftwareSwitches;

namespace DALNETEC_Core.Service.ServiceContract
{
    /// <summary>
    /// Configuration operations on a register: reading from its binaries, storing, applying to the
    /// driver, and history lookup.
    /// </summary>
    interface IECRConfigurationService
    {
        /// <summary>
        /// Converts the given "Configuration"-File to all soured Configurations and stores them at the driver.
        /// </summary>
        /// <param name="pCashRegister"></param>
        /// <param name="pMedium"></param>
        void ApplyConfiguration(ElectronicCashRegisterDTO pCashRegister, ECRCommunicationMedium pMedium);

        /// <summary>
        /// Determine if the given ECR can be configured.
        /// </summary>
        /// <param name="pCr"></param>
        /// <returns></returns>
        bool IsConfigurable(ElectronicCashRegisterDTO pCr);

        /// <summary>
        /// Returns a number of ECRConfiguration from the history.
        /// </summary>
        /// <param name="pRegister">The Register to fetch the configs</param>
        /// <param name="pCount">How many configs to return.</param>
        /// <returns></returns>
        ConfigurationHistoryDTO GetConfigurationHistory(ElectronicCashRegisterDTO pRegister, int pCount);

        /// <summary>
        /// True when the register holds binary configuration data.
        /// </summary>
        bool BinaryConfigurationExists(ElectronicCashRegisterDTO pCashregister);

        /// <summary>
        /// True when a pre-interpreted configuration is present for the register.
        /// </summary>
        bool PreInterpretedConfigurationExists(ElectronicCashRegisterDTO pCashregister);

        /// <summary>
        /// True when a configuration is present for the register.
        /// </summary>
        bool ConfigurationExists(ElectronicCashRegisterDTO pCashregister);

        /// <summary>
        /// Parses the configuration from the register's binaries. Unlike StoreConfiguration, this
        /// is not described as saving or adding a history entry.
        /// </summary>
        ECRConfigurationDTO ReadFromBinaries(ElectronicCashRegisterDTO pElectronicCashRegister);
        
        /// <summary>
        /// Pars the configuration values from the binary data of the pElectronicCashRegister instance and saves the resulting ECRConfiguration instance
        /// in XML format. Furthermore each created configuration will be saved as a history entry.
        /// </summary>
        /// <param name="pElectronicCashRegister">Cashregister, from wich the configuration will be read and stored.</param>
        /// <returns>An instance of the DTO-Class "ECRConfiguration" with the values of the stored configuration.</returns>
        ECRConfigurationDTO StoreConfiguration(ElectronicCashRegisterDTO pElectronicCashRegister);
    }
}
