/*
 * Turns a set of files on disk into journal data models. Files under a path containing "volume"
 * are skipped. The rest are classified by JournalModelDetector and grouped into JournalFiles by
 * model, and IXNOVIK groups are then re-split per grandparent folder. Each group is handed to
 * DataModelFactory and filled through SetFiles, after which optional steps share the security data
 * with P1P2BasedModel journals and group the list by data producer. FiscalDataModelWhiteList is
 * instance state: LoadFromDirectory sets it, BuildJournalFileList and the final filter read it,
 * and the other entry points keep whatever an earlier LoadFromDirectory call stored.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common_Journal.General;
using Common_Journal.General.Enumerals;
using Common_Journal.General.StatusReporting;
using Common_Journal.Helper.Determination;
using Common_Journal.Helper.Factory;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK;
using Common_Journal.JournalModels;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.General.Interpreter.JournalMetadata.Producer;
using Common_Journal.JournalModels.SecurityData.BSITar;
using Common_Journal.JournalModels.SecurityData.SwissbitTSEData;
using Helper_Versioning.DataTypes.Helper;

namespace Common_Journal.Helper.JournalLoader
{
    public class GeneralJournalLoader : AStatusReportingComponent
    {
        /// <summary>
        /// Null means no restriction. Only LoadFromDirectory writes it, so its value carries over
        /// into later LoadFromDirectories or LoadFromFiles calls on the same instance.
        /// </summary>
        private List<FiscalDataModel> FiscalDataModelWhiteList { get; set; }
        public AJournalDataModelList LoadFromDirectory(string pDir, bool pMergeJournalWithExternalSecurity = false, List<FiscalDataModel> pModelWhiteList = null )
        {
            if (string.IsNullOrEmpty(pDir))
            {
                throw new ArgumentNullException("pDir");
            }
            // Each entry is mapped through DatamodelFactory.ModelOf before being stored. Passing
            // no list stores null, which lets every detected model through.
            FiscalDataModelWhiteList = pModelWhiteList == null ? null : pModelWhiteList.Select(DatamodelFactory.ModelOf).ToList();
            FileInfoList tData = new FileInfoList(DirectoryHelper.GetAllFilesRecursive(pDir));
            AJournalDataModelList tResult = LoadFromFiles(tData, pMergeJournalWithExternalSecurity);
            // The whitelist is applied twice: by detected file model while grouping, and here
            // again by each built model's metadata Name. This second pass also drops models whose
            // metadata is null.
            tResult = FilterFiscalDataModelsIfNecessary(tResult);
            return tResult;
        }

        /// <summary>
        /// Returns the input list itself when there is no whitelist or no input. Otherwise it
        /// returns a new list holding only the non-null models with metadata whose Name is
        /// whitelisted, in their original order.
        /// </summary>
        private AJournalDataModelList FilterFiscalDataModelsIfNecessary(AJournalDataModelList pResult)
        {
            AJournalDataModelList tRet = new AJournalDataModelList();
            if (pResult != null && FiscalDataModelWhiteList != null)
            {
                foreach (AJournalDataModel vResult in pResult)
                {
                    if ((vResult != null && vResult.JournalDataModelMetadata != null) && FiscalDataModelWhiteList.Contains(vResult.JournalDataModelMetadata.Name))
                    {
                        tRet.Add(vResult);
                    }
                }
            }
            else
            {
                return pResult;
            }
            return tRet;
        }

        /// <summary>
        /// Files from every directory are merged into one list before grouping, so DSFinVK files
        /// found in two directories end up in a single group and a single model. The whitelist is
        /// not set here, and the filter by metadata Name does not run.
        /// </summary>
        public AJournalDataModelList LoadFromDirectories(List<string> pDirs, bool pMergeJournalWithExternalSecurity = false, bool pGroupByDataProducer = false)
        {
            if (pDirs == null)
            {
                throw new ArgumentNullException();
            }
            FileInfoList tData = new FileInfoList(pDirs.SelectMany(DirectoryHelper.GetAllFilesRecursive).ToList());
            return LoadFromFiles(tData, pMergeJournalWithExternalSecurity, pGroupByDataProducer);
        }

        /// <summary>
        /// Flattens all groups into one JournalFiles and regroups from scratch, so any grouping, ID
        /// or Model already held by the container is discarded.
        /// </summary>
        public AJournalDataModelList LoadFromFiles(JournalFileListContainer pFiles, bool pMergeJournalWithSecurity = false, bool pGroupByDataproducer = false)
        {
            if (pFiles == null)
            {
                return null;
            }
            JournalFiles tAllFiles = pFiles.GetAllFiles();
            if (tAllFiles == null)
            {
                return null;
            }
            return LoadFromFiles(tAllFiles, pMergeJournalWithSecurity, pGroupByDataproducer);
        }

        /// <summary>
        /// Order matters: files are grouped by type first, IXNOVIK groups are then split per parent
        /// folder, and only then are models built. Merging security data runs before grouping by
        /// data producer.
        /// </summary>
        public AJournalDataModelList LoadFromFiles(FileInfoList pFiles, bool pMergeJournalWithSecurity = false, bool pGroupByDataproducer = false)
        {
            if (pFiles == null)
            {
                return null;
            }
            JournalFileListContainer tFileList = BuildJournalFileList(pFiles);
            tFileList = SplitIXNOVIK(tFileList);
            AJournalDataModelList  tData = BuildJournalModelsFromFilelist(tFileList);
            if (tData != null)
            {
                if (pMergeJournalWithSecurity)
                {
                    MergeJournalsWithExternalSecurityWithSecurityData(tData);
                }
                if (pGroupByDataproducer)
                {
                    tData.GroupByDataProducer();
                }
            }
            return tData;
        }

        /// <summary>
        /// Collects the security data from the whole list once and hands the same list object to
        /// every P1P2BasedModel entry. Other model types are left untouched.
        /// </summary>
        private static void MergeJournalsWithExternalSecurityWithSecurityData(AJournalDataModelList pAll)
        {
            if (pAll == null)
            {
                return;
            }
            SecurityDataModelList tSecurity = pAll.GetSecurityData();
            foreach (AJournalDataModel vData in pAll)
            {
                if (vData is P1P2BasedModel)
                {
                    (vData as P1P2BasedModel).AvailableSecurity = tSecurity;
                }           
            }
        }

        /// <summary>
        /// Null groups are skipped, and groups whose model the factory does not build come back
        /// null and are left out. The result is therefore never null but may be empty.
        /// </summary>
        private static AJournalDataModelList BuildJournalModelsFromFilelist(JournalFileListContainer pJournalFileList)
        {
            AJournalDataModelList tRet = new AJournalDataModelList();

            if (pJournalFileList != null)
            {
                foreach (JournalFiles vJournalFiles in pJournalFileList)
                {
                    if (vJournalFiles != null)
                    {
                        AJournalDataModel tData = BuildJournalFromJournalFiles(vJournalFiles);
                        if (tData != null)
                        {
                            tRet.Add(tData);
                        }
                    }
                }
            }
            return tRet;
        }

        private static AJournalDataModel BuildJournalFromJournalFiles(JournalFiles pFiles)
        {
            // A group whose model is StandardJournal, AKO or Unknown gets no model, and null is
            // returned here.
            AJournalDataModel tDataModel = DataModelFactory.BuildByEnum(pFiles.Model);
            if (tDataModel == null)
            {
                return null;
            }

            // SetFiles hands the group's files to the model. The catch rethrows unchanged, so any
            // exception propagates to the loader's caller.
            try {
                tDataModel.SetFiles(pFiles,true);
            }
            catch (Exception)
            {
                throw;
            }

            return tDataModel;
        }

        /// <summary>
        /// IXNOVIK files are regrouped by the name of their grandparent folder, so each such folder
        /// becomes its own journal; files without a grandparent are dropped.
        /// </summary>
        private JournalFileListContainer SplitIXNOVIK(JournalFileListContainer pJournalFileList)
        {
            if (pJournalFileList == null)
            {
                return null;
            }
            JournalFileListContainer tRet = new JournalFileListContainer();
            foreach (JournalFiles fJournal in pJournalFileList)
            {
                if (fJournal != null)
                {
                    if (fJournal.Model == FiscalDataModel.IXNOVIK)
                    {
                        foreach (FileInfo fJournalFile in fJournal)
                        {
                            if (fJournalFile != null && fJournalFile.Directory != null && fJournalFile.Directory.Parent != null)
                            {
                                // For example, a file at R\Reg1\day\a.dat has Directory day and
                                // Directory.Parent Reg1, so it joins the group with ID Reg1. All
                                // files below one grandparent share a journal, whatever their
                                // immediate folder.
                                string tID = fJournalFile.Directory.Parent.Name;
                                tRet.AddToID(fJournalFile, tID, fJournal.Model);
                            }
                        }
                    }
                    else
                    {
                        // Non-IXNOVIK groups keep a null ID, so they never match the folder-name
                        // IDs looked up by AddToID.
                        tRet.Add(fJournal);
                    }
                }
                
            }

            return tRet;
        }

        /// <summary>
        /// Gathers accepted files into groups. EJALL and BSITar get one group per file, while every
        /// other model shares one group per model, in first-seen order. For example, two EJALL
        /// files and three DSFinVK files give three groups: two single-file EJALL groups and one
        /// DSFinVK group of three.
        /// </summary>
        private JournalFileListContainer BuildJournalFileList(IReadOnlyCollection<FileInfo> pFiles)
        {
            JournalFileListContainer tRet = new JournalFileListContainer();
            if (pFiles == null)
            {
                return tRet;
            }
            foreach (FileInfo fFile in pFiles)
            {
                if (IsAnyFileSystemMetadataFile(fFile))
                {
                    continue;
                }
                FiscalDataModel tModel = JournalModelDetector.FromFile(fFile);
                if (tModel == FiscalDataModel.Unknown)
                {
                    continue; 
                }

                if (!IsInWhiteList(tModel))
                {
                    continue;
                }

                if (tModel == FiscalDataModel.EJALL || tModel == FiscalDataModel.BSITar)
                {
                    JournalFiles tList = new JournalFiles
                    {
                        fFile
                    };
                    // Set after the initializer because JournalFiles.Add may already have inferred
                    // a Model from the file; this overwrites it with the detector's result.
                    tList.Model = tModel;
                    tRet.Add(tList);
                    continue;
                }
                
                if (tRet.JournalTypeExists(tModel))
                {
                    // AddToJournalType appends to the first group with this model and does nothing
                    // if none exists, which is why the existence check comes first.
                    tRet.AddToJournalType(fFile, tModel);
                }
                else
                {
                    JournalFiles tNew = new JournalFiles
                    {
                        fFile
                    };
                    tNew.Model = tModel;
                    tRet.Add(tNew);
                }
            }

            return tRet;
        }

        private bool IsInWhiteList(FiscalDataModel pDataModelEnum)
        {
            if (FiscalDataModelWhiteList == null)
            {
                return true;
            }
            return FiscalDataModelWhiteList.Contains(pDataModelEnum);

        }

        /// <summary>
        /// True when the lowercased folder path contains "volume" anywhere, which matches C:\System
        /// Volume Information\x.dat but equally C:\Volumes\Reg1\a.dat. A null file or an empty
        /// folder name counts as a normal file.
        /// </summary>
        private static bool IsAnyFileSystemMetadataFile(FileInfo pJournalFile)
        {
            if (pJournalFile == null || string.IsNullOrEmpty(pJournalFile.DirectoryName))
            {
                return false;
            }
            return pJournalFile.DirectoryName.ToLower().Contains("volume");

        }

        private static List<FileInfo> GetFilesFromDirectoryRecursive(string pRootPath)
        {
            List<FileInfo> tRet = new List<FileInfo>();
            if (string.IsNullOrEmpty(pRootPath))
            {
                return tRet;
            }

            try
            {
                // EnumerateFiles yields lazily, so an error part way through the folder tree is
                // raised inside the loop. The catch then writes it to the console, and the files
                // added so far are still returned.
                IEnumerable<string> tFileList = Directory.EnumerateFiles(pRootPath, "*.*",
                    SearchOption.AllDirectories);
                foreach (string vTargetFile in tFileList)
                {
                    if (string.IsNullOrEmpty(vTargetFile))
                    {
                        continue;
                    }

                    tRet.Add(new FileInfo(vTargetFile));
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            return tRet;
        }

        /// <summary>
        /// True when at least one file exists below the folder and JournalModelDetector.FromFiles
        /// does not throw for the list. A missing or unreadable folder yields an empty list and
        /// therefore false.
        /// </summary>
        public bool AnyJournalFilesExists(string pDirectoryName)
        {
            List<FileInfo> tFileList = GetFilesFromDirectoryRecursive(pDirectoryName);
            if (tFileList == null || tFileList.Count < 1)
            {
                return false;
            }

            try
            {
                JournalModelDetector.FromFiles(tFileList);

            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }
    }
}
