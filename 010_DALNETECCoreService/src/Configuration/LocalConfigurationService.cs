using System;
using MiriRex.DTO.Cashregister;
using MiriRex.DTO.Configuration;
using MiriRex.DTO.Configuration.Metadata;
using DALNETEC_Core.Service.ServiceContract;
using DALNETEC_DataAccessLayer;
using DALNETEC_ECRWrapper;

namespace DALNETEC_Core.Service.Configuration
{
    /// <summary>
    /// Parameter for loading configurations
    /// </summary>
    public class LoadConfigurationParameter
    {
        #region Pdts

        /// <summary>Gets or sets the configuration source.</summary>
        /// <value>The configuration source.</value>
        public ConfigurationSource ConfigurationSource { get; set; }

        /// <summary>Gets or sets the cr.</summary>
        /// <value>The cr.</value>
        public CashRegister CashRegister { get; set; }

        /// <summary>Gets or sets the maximum results.</summary>
        /// <value>The maximum results.</value>
        public int MaxResults { get; set; }

        #endregion

        #region Methods

        /// <summary>Returns a <see cref="System.String" /> that represents this instance.</summary>
        /// <returns>A <see cref="System.String" /> that represents this instance.</returns>
        public override string ToString()
        {
            return "Source: " + ConfigurationSource + "\n"
                                + "Cashregister: " + CashRegister + "\n"
                                + "MaxResults: " + MaxResults;
        }

        #endregion
    }

    /// <summary>
    /// Services concerned with configurations transfer and storing
    /// </summary>
    public class LocalConfigurationService : AService, ILocalConfigurationService
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="LocalConfigurationService" /> class.
        /// </summary>
        public LocalConfigurationService() : base("ECRConfigurationService")
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Determines whether if ther eis any way or driver to access the given cashregister
        /// </summary>
        /// <param name="pCr">The p cr.</param>
        /// <returns></returns>
        public bool IsConfigurable(CashRegister pCr)
        {
            // Configurable means only that a driver exists; it does not check programmability via
            // the internal GUI.
            return DriverForCashregisterExists(pCr);
        }

        public CashregisterConfiguration StoreConfiguration(CashregisterConfiguration pConfiguration)
        {
            return
                DaoFactory.Instance.ConfigurationDao.Create(
                    pConfiguration);
        }

       

        /// <summary>
        /// Load a configuration according to the given parameter
        /// </summary>
        /// <param name="pPara">The p para.</param>
        /// <exception cref="System.ArgumentNullException"></exception>
        /// <exception cref="System.ArgumentException"></exception>
        public CashregisterConfigurationList Load(LoadConfigurationParameter pPara)
        {
            if (pPara == null)
            {
                throw new ArgumentNullException();
            }
            if (pPara.CashRegister == null)
            {
                throw new ArgumentException();
            }

            // Registers not programmable through the internal GUI get null rather than an empty
            // list, so callers must check for null.
            if (!IsDALNETECSupported(pPara.CashRegister))
            {
                return null;
            }

            // Two steps are announced but only one is reported before the process ends.
            InitMainProcess("Lade Programmierung von Parametern: " + pPara, 2);


            CashregisterConfigurationList configs;

            switch (pPara.ConfigurationSource)
            {
                case ConfigurationSource.DALNETEC3:
                    configs = DaoFactory.Instance.ConfigurationDao.GetConfigurationByCashregister(pPara.CashRegister,
                                                                                      pPara.MaxResults);
                break;
                case ConfigurationSource.DALNETEC2:
                    configs = DaoFactory.Instance.ConfigurationDao.GetCompatibleConfigurationsDALNETEC2(
                        pPara.CashRegister,
                        pPara.MaxResults);

                    break;
                default:
                    throw new NotImplementedException();
            }

            // Each loaded set gets the tax rate precision of the current driver, so sets from
            // other sources show the rates with this register's precision.
            var metadata = DriverFactory.Instance.GetDriver(pPara.CashRegister).GetProgrammingMetadata(pPara.CashRegister);

            // A null list from the data access layer would throw here.
            foreach (var config in configs)
            {
                config.Metadata.TaxrateDecimalPrecision = metadata.TaxrateDecimalPrecision;
            }


            ReportMainProgress(1);

            ReportProcessEnded();

            return configs;
        }

        #endregion

        #region HelperMethods

        /// <summary>
        /// Determines whether the given cashregister can be programmed via the internal GUI.
        /// </summary>
        /// <param name="pCashregister">The p cashregister.</param>
        /// <returns></returns>
        private static bool IsDALNETECSupported(CashRegister pCashregister)
        {
            if (pCashregister == null
                || pCashregister.CashregisterModel == null
                || pCashregister.CashregisterModel.Metadata == null)
            {
                return false;
            }

            return pCashregister.CashregisterModel.Metadata.IsProgrammableViaInteralGUI;
        }

        /// <summary>
        /// Determines whether a driver exists for the given cashregister.
        /// </summary>
        /// <param name="pCr">The p cr.</param>
        /// <returns></returns>
        private static bool DriverForCashregisterExists(CashRegister pCr)
        {
            return DriverFactory.Instance.DriverExists(pCr);
        }

        #endregion
    }
}
