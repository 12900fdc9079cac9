/*
 * Loads, checks and exports cash register journals stored under each register's Integrations
 * folder. LoadJournalByCashregister reads the raw journal from disk only when the register has
 * none cached. It can then convert that journal through a date filter into a standard journal, and
 * it always stores the raw journal back on the result so later calls can refilter without
 * reloading. The exporter and converter are created lazily and reused for the lifetime of the
 * service, and exporter status events are forwarded to the base class's status handler.
 */
using System;
using Common_Journal.Converter.General;
using Common_Journal.Converter.ResultParameter;
using Common_Journal.General;
using Common_Journal.General.Enumerals;
using Common_Journal.General.StatusReporting;
using Common_Journal.Helper;
using Common_Journal.JournalModels;
using Common_Journal.JournalModels.General.DataModel.Metadata;
using Common_Journal.JournalModels.General.Export;
using Common_Journal.JournalModels.P1P2BasedModel;
using Common_Journal.JournalModels.StandardJournal.Current;
using Common_Journal.JournalModels.StandardJournal.Current.JournalFilter.DateFilter;
using MiriRex.DTO.Cashregister;
using MiriRex.Helper;
using DALNETEC_Core.Service.ServiceContract;
using DALNETEC_DataAccessLayer;

namespace DALNETEC_Core.Service {
    public class JournalService : AService, IJournalService {
        /// <summary>
        /// Folder name appended to the register's file system path to locate its journal files.
        /// </summary>
        private const String JOURNAL_DIR = "Integrations";
        private GeneralExporter mExporter = null;
        private GeneralJournalConverter mGeneralConverter = null;

        public JournalService() : base("JournalService") { }

        private GeneralExporter Exporter {
            get {
                if (mExporter == null) {
                    mExporter = new GeneralExporter();
                    // Subscribed only when the exporter is created, so the handler is attached
                    // once however often Export runs.
                    mExporter.StatusChanged += new AStatusReportingComponent.StatusChangedEvent(ReportMainStatusHandler);
                }

                return mExporter;
            }
        }

        private GeneralJournalConverter GeneralConverter {
            get {
                if (mGeneralConverter == null) {
                    mGeneralConverter = new GeneralJournalConverter();
                }

                return mGeneralConverter;
            }
        }

        public StandardJournal LoadJournalByCashregister(ElectronicCashRegisterDTO pCashregister, DateFilterDTO pFilter = null) {
            P1P2BasedModel journal = null;
            // The disk is read only when no raw journal is cached, and an existing StandardJournal
            // object is kept and filled rather than replaced.
            if (pCashregister.Journal == null || pCashregister.Journal.BaseData == null) {
                if (pCashregister.Journal == null) {
                    pCashregister.Journal = new StandardJournal();
                }

                string absoluteJournalDir = GetAbsoluteJournalPathByRegister(pCashregister);

                // The "as" cast yields null if the loaded journal is not a P1P2BasedModel.
                journal = DaoFactory.Instance.JournalDao.GetJournalByDirectory(absoluteJournalDir) as P1P2BasedModel;
            }
            else {
                // Reuses the raw data kept from an earlier load, so refiltering does not touch the
                // disk.
                journal = pCashregister.Journal.BaseData as P1P2BasedModel;
            }

            // Without a filter, the raw journal is attached to the register's journal unconverted.
            if (pFilter != null) {
                //Filter
                var allMetadata = SingletonBase<DatamodelFactory>.Instance.GetAllMetadata();

                // The filtered result is always converted to the P1P2BasedModelV30 model, whatever
                // the source model is.
                var p1P2ModelV30Metadata = allMetadata.GetByEnum(FiscalDataModel.P1P2BasedModelV30);

                ConversionParameter para = new ConversionParameter { SourceModel = journal, TargetModel = p1P2ModelV30Metadata, DateFilter = pFilter };

                ConversionResultList convertedJournal = GeneralConverter.Convert(para);

                if (convertedJournal != null) {
                    // The first result that is a StandardJournal replaces the register's journal;
                    // if none qualifies, the previous journal object stays.
                    foreach (ConversionResult conResult in convertedJournal) {
                        if (conResult != null && conResult.TargetModel != null && conResult.Result is StandardJournal) {
                            pCashregister.Journal = conResult.Result as StandardJournal;
                            break;
                        }
                    }
                }
            }

            // Called on both paths, so listeners see the process end whether or not filtering ran.
            ReportProcessEnded();

            // The unfiltered journal is set on whichever journal is returned, so a filtered
            // journal still carries the full raw data for later calls.
            pCashregister.Journal.BaseData = journal;
            pCashregister.Journal.JournalMetadata = journal.JournalMetadata;

            return pCashregister.Journal;
        }

        /// <summary>
        /// Is there a Journal for the given Cashregister.
        /// </summary>
        /// <param name="pModel"></param>
        /// <returns></returns>
        public bool JournalExists(ElectronicCashRegisterDTO pModel) {
            // Only checks for files through the DAO; nothing is parsed.
            string absoluteJournalDir = GetAbsoluteJournalPathByRegister(pModel);

            return DaoFactory.Instance.JournalDao.AnyJournalFilesExists(absoluteJournalDir);
        }

        /// <summary>
        /// Exports the requested Header, PLU, CR, etc. Data to the define outputFolder.
        /// </summary>
        /// <param name="pPara"></param>
        /// <returns></returns>
        public ExportResult ExportJournal(ExportParameter pPara) {
            // Export status is reported through the handler that was attached when the exporter
            // was created.
            return Exporter.Export(pPara);
        }

        /// <summary>
        /// For application data directory D and FilesystemPath P, the result is D\P\Integrations.
        /// </summary>
        private static string GetAbsoluteJournalPathByRegister(ElectronicCashRegisterDTO pCashregister) {
            return AppConfigHelper.ReadDirectory(DirectoryType.APP_DATA_DIRECTORY) + "\\" +
                   pCashregister.FilesystemPath + "\\" + JOURNAL_DIR;
        }
    }
}
