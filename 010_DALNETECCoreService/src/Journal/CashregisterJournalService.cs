/*
 * Loads and exports the standard journal of a cash register through the DAO layer, and reports
 * progress while loading. ExportJournal fills the caller's JournalExportParameter with the
 * register's raw journal and the MDMGSECRJournal target metadata. It hands that parameter to a
 * lazily created GeneralJournalExporter. Then, as the flags ask, it copies the model's documents
 * into a Docs folder of the export and zips the export folder. Documentation is copied before
 * compression, so the Docs folder already exists when the folder is zipped.
 */
namespace DALNETEC_Core.Service.Journal
{
    using Common_Journal;
    using Common_Journal.Exporter;
    using Common_Journal.General;
    using Common_Journal.General.Enumerals;
    using Common_Journal.Helper;
    using Common_Journal.JournalModels;
    using Common_Journal.JournalModels.Combined.DataModel.MDMGSCashregisterJournal.Current;
    using Common_Journal.JournalModels.Combined.StandardJournal.Current;
    using Common_Journal.JournalModels.General.DataModel;
    using Common_Journal.JournalModels.General.Export;
    using MiriRex.DTO.Cashregister;
    using MiriRex.DTO.Cashregister.Documents;
    using DALNETEC_Core.Service.ServiceContract;
    using DALNETEC_DataAccessLayer;
    using DALNETEC_DataAccessLayer.Dao.Interface;
    using DALNETEC_DataAccessLayer.Helper;
    using System;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// Options for one cash register export. ExportJournal requires JournalExportParameter and
    /// CashRegister. When CompressExport is set, CompressFiles also requires
    /// JournalExportParameter.Directory.
    /// </summary>
    public class CashregisterExportParameter
    {
        public JournalExportParameter JournalExportParameter { get; set; }

        public CashRegister CashRegister { get; set; }

        public bool ExportDocumentation { get; set; }

        public bool CompressExport { get; set; }

        /// <summary>
        /// Passed unchanged to PackagingHelper.CompressFolder, and only used when CompressExport is
        /// set.
        /// </summary>
        public string PasswordForCompressedFile { get; set; }
    }

    public class CashregisterJournalService : AService, ICashregisterJournalService
    {
        private GeneralJournalExporter mJournalExporter;

        public CashregisterJournalService():base($"{nameof(CashregisterJournalService)}")
        {
            
        }
        /// <summary>
        /// Created on first access and reused for every later export of the same service instance.
        /// </summary>
        private GeneralJournalExporter JournalExporter
        {
            get
            {
                if (mJournalExporter == null)
                {
                    mJournalExporter = new GeneralJournalExporter();
                }
                return mJournalExporter;
            }
        }

        /// <summary>
        /// Reports two progress steps around the single DAO call. A null filter is passed straight
        /// on to the DAO.
        /// </summary>
        public StandardJournal LoadJournalByCashregister(CashRegister pCashregister, TimeRange pFilter = null)
        {
                InitMainProcess("Lade journal", 2);
                ReportMainProgress(1);
                var r = DaoFactory.Instance.StandardJournalDao.GetJournalByCashregister(pCashregister, pFilter);
                ReportMainProgress(1);
                ReportProcessEnded();
            return r;
        }

        public bool JournalExists(CashRegister pModel)
        {
            return DaoFactory.Instance.StandardJournalDao.AnyJournalFilesExists(pModel);
        }

        public ExportResult ExportJournal(CashregisterExportParameter pParameter)
        {
            if (pParameter == null)
            {
                throw new ArgumentNullException(nameof(pParameter));
            }
            if (pParameter.JournalExportParameter == null)
            {
                throw new ArgumentException();
            }
            if (pParameter.CashRegister == null)
            {
                throw new ArgumentException();
            }
            if (JournalExporter == null)
            {
                throw new Exception("JournalExporter not set");
            }

            // Overwrites any journal and target model already set on the caller's parameter
            // object, so the caller's object is changed by this call.
            pParameter.JournalExportParameter.JournalModel = DaoFactory.Instance.RawCashregisterJournalDao.GetByCashregister(pParameter.CashRegister, true);
            pParameter.JournalExportParameter.TargetModel = DatamodelFactory.GetMetadataByType(FiscalDataModel.MDMGSECRJournal, "");

            if (JournalExporter == null)
            {
                throw new Exception("Internal error");
            }

            var lExportResult = JournalExporter.Export(pParameter.JournalExportParameter);

            // Documentation is copied only when the exporter returned a directory, and it goes
            // into that directory before any compression.
            if (lExportResult?.Directory != null && pParameter.ExportDocumentation)
            {
                CopyDocumentation(lExportResult.Directory.FullName, pParameter.CashRegister);
            }

            // With a null export result, or one without a directory, CompressFiles throws
            // ArgumentException here.
            if (pParameter.CompressExport)
            {
                lExportResult = CompressFiles(lExportResult, pParameter);
            }

            return lExportResult;
        }

        /// <summary>
        /// Zips the export folder into a file named after the folder and placed inside it, e.g.
        /// folder .../Export1 gives .../Export1/Export1.zip, and appends that file to the result's
        /// Files list. Argument checks throw, but failures during compression are only logged, and
        /// the result is then returned without the archive.
        /// </summary>
        private static ExportResult CompressFiles(ExportResult pExportResult, CashregisterExportParameter pPara)
        {
            if (pPara == null)
            {
                throw new ArgumentNullException(nameof(pPara));
            }
            if (pPara.JournalExportParameter == null)
            {
                throw new ArgumentException("ExportParameter not set");
            }
            if (pPara.JournalExportParameter.Directory == null)
            {
                throw new ArgumentException();
            }
            if (pExportResult == null || pExportResult.Directory == null)
            {
                throw new ArgumentException();
            }
            if (String.IsNullOrEmpty(pExportResult.Directory.FullName))
            {
                throw new ArgumentNullException(nameof(pExportResult));
            }
            if (pExportResult == null)
            {
                throw new ArgumentNullException(nameof(pExportResult));
            }

            try
            {
                var dir = pExportResult.Directory.FullName;
                 var zipFile = PackagingHelper.CompressFolder(dir, dir + @"/" + pExportResult.Directory.Name + ".zip", pPara.PasswordForCompressedFile);
                if (!string.IsNullOrEmpty(zipFile))
                {
                    // The list is created on demand so the archive can still be added when the
                    // exporter returned no file list.
                    if (pExportResult.Files == null)
                    {
                        pExportResult.Files = new FileInfoList();
                    }
                    pExportResult.Files.Add(new FileInfo(zipFile));
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }

            return pExportResult;
        }

        /// <summary>
        /// Copies every document of the register's model that has a non-empty path into
        /// pExportBasePath/Docs, and creates that folder if needed. FileInfo.CopyTo does not
        /// overwrite, so a file of the same name already in Docs makes it throw. The returned list
        /// holds the source files, not the copies.
        /// </summary>
        private static List<FileInfo> CopyDocumentation(string pExportBasePath, CashRegister pCashregister)
        {
            if (pCashregister == null)
            {
                throw new ArgumentNullException(nameof(pCashregister));
            }

            var mFileInfos = new List<FileInfo>();
            var documents = DocumentRepository.CreateByModel(pCashregister.CashregisterModel);
            if (documents != null)
            {
                var path = pExportBasePath + @"/Docs";
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                foreach (var doc in documents)
                {
                    if (doc != null && !string.IsNullOrEmpty(doc.Path))
                    {
                        var fi = new FileInfo(doc.Path);
                        fi.CopyTo(path + @"/" + fi.Name);
                        mFileInfos.Add(fi);
                    }
                }
            }
            return mFileInfos;
        }

        public string GetStandardExportPathByCashregister(CashRegister pRegister)
        {
            return DaoDirectoryHelper.GetExportDirectoryByCashregister(pRegister);
        }
    }
}
