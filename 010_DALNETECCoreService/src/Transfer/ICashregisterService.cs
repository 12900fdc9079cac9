/*
 * Parameter objects for ConfigurationTransferService. ReadConfigurationParameter names the
 * register and medium to read from, and SendConfigurationParameter adds the configuration to send.
 * SendConfiguration requires the register, its model, the configuration and a known medium.
 */
using MiriRex.DTO.Cashregister;
using MiriRex.DTO.Configuration;
using MiriRex.Enum.SoftwareSwitches;

namespace DALNETEC_Core.Service.Transfer
{
    public class ReadConfigurationParameter
    {
        #region Properties

        public CashRegister Cashregister { get; set; }

        public ECRCommunicationMedium Medium { get; set; }

        #endregion
    }

    public class SendConfigurationParameter
    {
        #region Properties

        public CashRegister CashRegister { get; set; }

        public CashregisterConfiguration Configuration { get; set; }

        public ECRCommunicationMedium Medium { get; set; }

        public string Para { get; set; }

        #endregion
    }
}
