/*
 * Loads a journal model from a directory. Every file below the directory is collected recursively
 * and the format is detected from them. For the IXNOVIK and EJ formats, a matching model is
 * created, given the files and tagged with the detected format in its metadata. The same file scan
 * backs a yes/no check of whether a directory holds a recognisable journal.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Common_Journal.General.Enumerals;
using Common_Journal.General.StatusReporting;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.General.DataModel.Metadata;
using Common_Journal.JournalModels.P1P2BasedModel.EJALL;
using Common_Journal.JournalModels.P1P2BasedModel.IXNOVIK;
using Common_Journal.JournalModels.StandardJournal.Current;

namespace Common_Journal.Helper
{
    /// <summary>
    /// Pairs the detected format with the files the model is built from.
    /// </summary>
    public class JournalDataLoaderParameter
    {
        public FiscalDataModel DataModel { get; set; }
        public List<FileInfo> Files { get; set; }
    }

    public class GeneralJournalLoader : AStatusReportingComponent
    {
        /// <summary>
        /// Throws on an empty path. Detection throws when no file is found or none matches a known
        /// format, so those cases never reach the model switch.
        /// </summary>
        public AJournalDataModel LoadFromDirectory(string pDir)
        {
            if (string.IsNullOrEmpty(pDir)) {
                throw new ArgumentNullException("pDir");
            }
            JournalDataLoaderParameter para = new JournalDataLoaderParameter();
            para.Files = GetFilesFromDirectoryRecursive(pDir);
            para.DataModel = JournalModelDetector.FromFiles(para.Files);

            return LoadDataFromParameter(para);
        }

        private AJournalDataModel LoadDataFromParameter(JournalDataLoaderParameter pPara)
        {
            if (pPara == null) {
                return null;
            }
            JournalDataLoaderParameter para = pPara;
            AJournalDataModel dataModel = null;

            // Only IXNOVIK and EJALL are loaded; the other recognised formats yield null, and values
            // outside the enum throw.
            switch (para.DataModel) {
                case FiscalDataModel.IXNOVIK: {
                    IXNOVIK ixnovik = new IXNOVIK(CreateRegisterInfo());
                    dataModel = ixnovik;
                    // Subscribed before SetFiles, so any status the model raises while taking in
                    // the files reaches ReportMainStatusHandler.
                    dataModel.StatusChanged += ReportMainStatusHandler;
                    dataModel.SetFiles(para.Files);
                }
                    break;
                case FiscalDataModel.EJALL: {
                    EJAll ejAll = new EJAll(CreateRegisterInfo());
                    dataModel = ejAll;
                    dataModel.StatusChanged += ReportMainStatusHandler;
                    dataModel.SetFiles(para.Files);
                }
                    break;
                case FiscalDataModel.IDEA:
                case FiscalDataModel.StandardJournal:
                case FiscalDataModel.Taxonomie:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            if (dataModel != null) {
                if (dataModel.JournalDataModelMetadata == null) {
                    dataModel.JournalDataModelMetadata = new JournalDataModelMetadata();
                }
                // The metadata name is always overwritten with the detected format, whatever the
                // model set itself.
                dataModel.JournalDataModelMetadata.Name = pPara.DataModel;
            }
            return dataModel;
        }

        /// <summary>
        /// An empty RegisterInfo, with none of the placeholder texts the exporter fills in.
        /// </summary>
        private static RegisterInfo CreateRegisterInfo()
        {
            RegisterInfo info = new RegisterInfo();
            return info;
        }

        /// <summary>
        /// True only when at least one file exists and detection recognises one of them. A missing
        /// directory gives false, because the scan swallows its error and returns no files.
        /// </summary>
        public bool AnyJournalFilesExists(string pDirectoryName)
        {
            List<FileInfo> files = GetFilesFromDirectoryRecursive(pDirectoryName);
            if (files == null || files.Count < 1) {
                return false;
            }
            try {
                JournalModelDetector.FromFiles(files);
            } catch (Exception) {
                return false;
            }
            return true;
        }

        private static List<FileInfo> GetFilesFromDirectoryRecursive(string pRootPath)
        {
            List<FileInfo> selectedFiles = new List<FileInfo>();

            if (string.IsNullOrEmpty(pRootPath)) {
                return selectedFiles;
            }

            try {
                // EnumerateFiles is lazy, so an error partway through, such as a missing folder or
                // denied access, keeps the files already collected. The error message only goes to
                // the console.
                foreach (var filename in Directory.EnumerateFiles(pRootPath, "*.*", SearchOption.AllDirectories)) {
                    if (!string.IsNullOrEmpty(filename)) {
                        selectedFiles.Add(new FileInfo(filename));
                    }
                }
            } catch (Exception e) {
                Console.WriteLine(e.Message);
            }

            return selectedFiles;
        }
    }
}
