/*
 * Gives the whole core one shared set of service objects through a lazily created singleton. The
 * first read of Instance runs the private constructor, which creates every service held in a field
 * initializer, in declaration order. Only CashregisterJournalService waits until its property is
 * first read. Services reach one another through ServiceFactory.Instance, as
 * ConfigurationTransferService does, so their constructors must not read Instance: mInstance is
 * assigned only after construction finishes, and such a read would start building another factory.
 */
using Common_Journal.General;
using Common_Journal.General.StatusReporting;
using MiriRex.DTO.SoftwareConfiguration;
using DALNETEC_Core.Exceptions;
using DALNETEC_Core.Service.Configuration;
using DALNETEC_Core.Service.Configuration.Export;
using DALNETEC_Core.Service.Dataloader;
using DALNETEC_Core.Service.Integration;
using DALNETEC_Core.Service.Journal;
using DALNETEC_Core.Service.ServiceContract;
using DALNETEC_Core.Service.SoftwareUpdate;
using DALNETEC_Core.Service.Transfer;

namespace DALNETEC_Core.Service
{
    public class ServiceFactory : AStatusReportingComponent
    {
        #region Fields

        private static ServiceFactory mInstance;
        #endregion

        #region Properties



        /// <summary>
        /// Created on first read rather than together with the other services; if its constructor
        /// throws, the field stays null and the next read tries again.
        /// </summary>
        public CashregisterJournalService CashregisterJournalService
        {
            get
            {
                if (mCashregisterJournalService == null)
                {
                    mCashregisterJournalService = new CashregisterJournalService();
                }
                return mCashregisterJournalService;
            }
        }

        private CashregisterJournalService mCashregisterJournalService;





        public static ServiceFactory Instance
        {
            get
            {
                // The ?? check creates the factory on the first read and returns the stored one
                // afterwards; if any service constructor throws, the exception leaves this getter
                // and mInstance stays null.
                return mInstance ?? (mInstance = new ServiceFactory());
            }
        }

        /// <summary>
        /// These are public fields, not properties, so any caller can replace a service instance
        /// for every later user of the factory.
        /// </summary>
        public ConfigurationTransferService ConfigurationTransferService = new ConfigurationTransferService();
        public LocalCashRegisterService LocalCashRegisterService = new LocalCashRegisterService();
        public LocalConfigurationService LocalConfigurationService = new LocalConfigurationService();
        public CashregisterExportService FileExportService = new CashregisterExportService();
        public ManufacturerService ManufacturerService = new ManufacturerService();
        public ExternalProgrammingToolsService ExternalProgrammingToolsService = new ExternalProgrammingToolsService();
        /// <summary>
        /// A few services are held by interface type, so callers of these fields see only the
        /// contract's members.
        /// </summary>
        public ISecurityDataService SecurityDataService = new DALNETEC_Core.Service.SecurityData.SecurityDataService();
        public TemplateService TemplateService = new TemplateService();
        public ValidationService ValidationService = new ValidationService();
        public FeedbackService FeedBackService = new FeedbackService();
        public CompressionService CompressionService = new CompressionService();
        public CashregisterJournalDataLoaderService CashregisterJournalDataLoaderService = new CashregisterJournalDataLoaderService();
        public SecurityDataLoaderService SecurityDataLoaderService = new SecurityDataLoaderService();
        public SoftwareConfigurationService SoftwareConfigurationService = new SoftwareConfigurationService();
        public ECRConfigurationExportService ECRConfigurationExportService = new ECRConfigurationExportService();
        public ECRFunctionService ECRFunctionService = new ECRFunctionService();
        public ColorService ColorService = new ColorService();
        public ILanguageService LanguageService = new LanguageService();
        public SoftwareUpdateService SoftwareUpdateService = new SoftwareUpdateService();
        public ICommunicationDeviceService CommunicationDeviceService = new CommunicationDeviceService();
        public DataIntegrationService DataIntegrationService = new DataIntegrationService();



        #endregion

        #region Constructor
        
        /// <summary>
        /// Private, so Instance is the only way to obtain a factory.
        /// </summary>
        private ServiceFactory() : base()
        {
            
        }
        #endregion
    }


}
