/*
 * Hands out one shared instance of each data-access object through a lazily created singleton.
 * Every property creates its object on first read and then returns the cached one, so callers
 * across the program share the same DAO state. Most implementations come from the Xml namespaces,
 * while the external-programming-tools and manufacturer objects come from the memory-based
 * namespace. Only the external-programming-tools and standard-journal objects have their
 * StatusChanged events wired to this factory, which passes them on through its own
 * status-reporting base. Three properties also accept a replacement instance.
 */
using Common_Journal.General.Enumerals;
using Common_Journal.General.StatusReporting;
using DALNETEC_DataAccessLayer.Dao.Interface;
using DALNETEC_DataAccessLayer.Dao.MemoryBased;
using DALNETEC_DataAccessLayer.Dao.Xml;
using DALNETEC_DataAccessLayer.Dao.Xml.CRConfiguration;
using MiriRex.Helper;

namespace DALNETEC_DataAccessLayer
{
    public class DaoFactory : AStatusReportingComponent
    {
        /// <summary>
        /// Holds the single factory, created by Instance on its first read and kept for the life of
        /// the process.
        /// </summary>
        private static DaoFactory mInstance;

        #region Singleton

        /// <summary>
        /// Private so that Instance is the only way to obtain a factory, which keeps the cached
        /// DAOs shared.
        /// </summary>
        private DaoFactory()
        {
        }

        #endregion

        #region Attributes

        /// <summary>
        /// Each field stays null until its property is first read; after that the property returns
        /// the stored object rather than building a new one.
        /// </summary>
        private IExternalProgrammingToolsDao mExternalProgrammingToolsDao;
        private IStandardJournalDao mStandardJournalDao;
        private IManufacturerDao mManufacturerDao;
        private IConfigurationDao mConfigurationDao;
        private ICashRegisterDao mCashRegisterDao;
        private ISoftwareConfigurationDao mSoftwareConfigurationDao;
        private IIntegrationResultDao mIntegrationResult;
        private IExportResultDao mExportResultDao;
        private ISecurityDataDao mSecurityDataDao;
        private IRawCashregisterJournalDao mRawCashregisterJournalDao;

        #endregion

        #region Properties

        public IExternalProgrammingToolsDao ExternalProgrammingToolsDao
        {
            get
            {
                if (mExternalProgrammingToolsDao == null)
                {
                    var lTemp = new DALNETEC_DataAccessLayer.Dao.MemoryBased.ExternalProgrammingToolsDao();
                    // Subscribed once, at creation, so status changes raised by this DAO are
                    // forwarded through the factory's own status reporting.
                    lTemp.StatusChanged += RethrowStatusChangedHandler;
                    mExternalProgrammingToolsDao = lTemp;
                }
                return mExternalProgrammingToolsDao;
            }
        }

        public IRawCashregisterJournalDao RawCashregisterJournalDao
        {
            get
            {
                if (mRawCashregisterJournalDao == null)
                {
                    mRawCashregisterJournalDao = new DALNETEC_DataAccessLayer.Dao.Xml.RawCashregisterJournalDao();
                }
                return mRawCashregisterJournalDao;
            }
            // Lets a caller replace the default Xml DAO; assigning null makes the next read build
            // a fresh default instance again.
            set { mRawCashregisterJournalDao = value; }
        }

        public IStandardJournalDao StandardJournalDao
        {
            get
            {
                if (mStandardJournalDao == null)
                {
                    var lDaoInst = new DALNETEC_DataAccessLayer.Dao.Xml.StandardJournalDao();
                    lDaoInst.StatusChanged += RethrowStatusChangedHandler;
                    mStandardJournalDao = lDaoInst;
                }
                return mStandardJournalDao;
            }
        }

        /// <summary>
        /// Forwards a status event from a subscribed DAO, with its original sender and arguments,
        /// to the base class's ReportMainStatusHandler.
        /// </summary>
        private void RethrowStatusChangedHandler(object pPsender, AStatusReportingComponent.StatusChangedEventArgs pPargs)
        {
            ReportMainStatusHandler(pPsender, pPargs);
        }

        public IManufacturerDao ManufacturerDao
        {
            get
            {
                if (mManufacturerDao == null)
                {
                    mManufacturerDao = new DALNETEC_DataAccessLayer.Dao.MemoryBased.ManufacturerDao();
                }
                return mManufacturerDao;
            }
        }

        public IConfigurationDao ConfigurationDao
        {
            get
            {
                if (mConfigurationDao == null)
                {
                    mConfigurationDao = new XMLConfigurationDao();
                }
                return mConfigurationDao;
            }
        }

        public ICashRegisterDao CashRegisterDao
        {
            get
            {
                if (mCashRegisterDao == null)
                {
                    mCashRegisterDao = new CashregisterDao();
                }
                return mCashRegisterDao;
            }
        }

        public ISoftwareConfigurationDao SoftwareConfigurationDao
        {
            get
            {
                if (mSoftwareConfigurationDao == null)
                {
                    mSoftwareConfigurationDao = new DALNETEC_DataAccessLayer.Dao.Xml.SoftwareConfigurationDao();
                }
                return mSoftwareConfigurationDao;
            }
        }

        public IIntegrationResultDao IntegrationResult
        {
            get
            {
                if (mIntegrationResult == null)
                {
                    mIntegrationResult = new IntegrationResultResultDao();
                }
                return mIntegrationResult;
            }
        }

        public IExportResultDao ExportResultDao
        {
            get
            {
                if (mExportResultDao == null)
                {
                    mExportResultDao = new DALNETEC_DataAccessLayer.Dao.Xml.ExportResultDao();
                }
                return mExportResultDao;
            }
            // Same replacement rule as RawCashregisterJournalDao: assigning null restores lazy
            // creation on the next read.
            set { mExportResultDao = value; }
        }

        public ISecurityDataDao SecurityDataDao
        {
            get
            {
                if (mSecurityDataDao == null)
                {
                    mSecurityDataDao = new DALNETEC_DataAccessLayer.Dao.Xml.SecurityDataDao();
                }
                return mSecurityDataDao;
            }
            set { mSecurityDataDao = value; }
        }

        #endregion

        #region Singleton

        public static DaoFactory Instance
        {
            // Creates the factory on the first read through the null-coalescing assignment and
            // returns that same object on every later read.
            get { return mInstance ?? (mInstance = new DaoFactory()); }
        }
        #endregion
    }
}
