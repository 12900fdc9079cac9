/*
 * Stores and reads security data files in a directory per device serial, whose path comes from
 * DaoDirectoryHelper.GetSecurityDataDir. Create and Update copy the model's FileInfo entries into
 * that directory (Create without overwriting, Update with overwriting) and then read the data back
 * through GetBySerial. GetBySerial wraps the most recently written tar file under the directory in
 * a new BsiTar, and Exists uses the same newest-file search. Integrate copies a batch of files for
 * a TSE serial and records, per file, whether it was new, replaced as a newer version or left as
 * already integrated. Status events from the lazily created loader are forwarded through
 * ReportMainStatusHandler.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Common_Journal.General;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.Helper.JournalLoader;
using MiriRex.DTO.Dataloader.Integration;
using Common_Journal.General.StatusReporting;
using Common_Journal.JournalModels.General.Interpreter.JournalMetadata.Producer;
using Common_Journal.JournalModels.SecurityData.BSITar;
using MiriRex.Helper;
using DALNETEC_DataAccessLayer.Dao.Abstract;
using DALNETEC_DataAccessLayer.Dao.Interface;
using DALNETEC_DataAccessLayer.Helper;

namespace DALNETEC_DataAccessLayer.Dao.Xml
{
    public class SecurityDataDao : AXmlDao<ASecurityDataModel>, ISecurityDataDao
    {
        /// <summary>
        /// Backing field for BaseDataLoader; it stays null until the property is first read.
        /// </summary>
        private GeneralJournalLoader mBaseDataLoader;
        /// <summary>
        /// Creates the loader on first read and subscribes RethrowStatusHandler only inside the
        /// null branch, so the handler is attached once and later reads return the same instance.
        /// </summary>
        private GeneralJournalLoader BaseDataLoader
        {
            get
            {
                if (mBaseDataLoader == null)
                {
                    mBaseDataLoader = new GeneralJournalLoader();
                    mBaseDataLoader.StatusChanged += RethrowStatusHandler;
                }
                return mBaseDataLoader;
            }
        }

        #region Event Distribution

        /// <summary>
        /// Passes each status change of the loader to the base class's ReportMainStatusHandler, so
        /// listeners on this DAO also see the loader's progress.
        /// </summary>
        private void RethrowStatusHandler(object pSender, AStatusReportingComponent.StatusChangedEventArgs pArgs)
        {
            ReportMainStatusHandler(pSender, pArgs);
        }

        #endregion

        #region IDao-Implementations

        /// <summary>
        /// Throws unless the model, its producer info, a non-empty serial and the FileInfo list are
        /// all present. CopyTo is called without the overwrite flag, so a file of the same name
        /// already in the serial directory makes it throw IOException; files copied before that
        /// point stay in place. The returned model comes from GetBySerial, so it holds the newest
        /// tar file in the directory, which is not necessarily one of the files just copied, and it
        /// is null if no tar file is found.
        /// </summary>
        public ASecurityDataModel Create(ASecurityDataModel pObject)
        {
            #region argument checks and entity state check

            if (pObject == null)
                throw new ArgumentNullException(nameof(pObject));

            ADataProducerInfo info = pObject.GetDataProducer();
            if (info == null)
                throw new ArgumentException("The source of securityData is not defined");

            string serial = info.Serial;
            if (String.IsNullOrEmpty(serial))
                throw new ArgumentException("serial not defined");

            if (pObject.FileInfo == null)
                throw new ArgumentException("no files defined in securityData");

            #endregion

            var baseDir = DaoDirectoryHelper.GetSecurityDataDir(serial);
            if (!Directory.Exists(baseDir))
                Directory.CreateDirectory(baseDir);

            string secDir = GetOrCreateDirectoryBySerial(serial);

            if (String.IsNullOrEmpty(secDir))
                throw new Exception("Error while generating the target directory");

            if (!Directory.Exists(secDir))
                Directory.CreateDirectory(secDir);
            
            foreach (var file in pObject.FileInfo)
            {
                // Only the file name is kept, so the source folder structure is flattened. For
                // example, a serial directory ".../S1" and a source file "a/b/x.tar" give the
                // target ".../S1/x.tar".
                string secFile = secDir + "/" + file.Name;
                file.CopyTo(secFile);
            }
            
            return GetBySerial(serial);
        }

        /// <summary>
        /// Creates the resolved directory only when the path is non-empty;
        /// Directory.CreateDirectory does nothing if the directory already exists. An empty path is
        /// returned unchanged so that Create can detect it and throw.
        /// </summary>
        private static string GetOrCreateDirectoryBySerial(string pSerial)
        {
            string dir = DaoDirectoryHelper.GetSecurityDataDir(pSerial);

            if (!String.IsNullOrEmpty(dir))
                Directory.CreateDirectory(dir);

            return dir;
        }

        #region not used
        public List<ASecurityDataModel> Create(List<ASecurityDataModel> pObjects)
        {
            throw new NotImplementedException();
        }

        public ASecurityDataModel CreateUpdate(ASecurityDataModel pObject)
        {
            throw new NotImplementedException();
        }

        public List<ASecurityDataModel> CreateUpdate(List<ASecurityDataModel> pObjects)
        {
            throw new NotImplementedException();
        }

        public ASecurityDataModel GetByID(long pID)
        {
            throw new NotImplementedException();
        }

        #endregion


        /// <summary>
        /// Runs the same checks as Create, but copies with overwrite set to true, so files of the
        /// same name are replaced. It does not create the serial directory, so CopyTo throws
        /// DirectoryNotFoundException when that directory is missing. The result is reread through
        /// GetBySerial.
        /// </summary>
        public ASecurityDataModel Update(ASecurityDataModel pObject)
        {
            #region argument and entity state checks

            if (pObject == null)
                throw new ArgumentNullException(nameof(pObject));

            ADataProducerInfo info = pObject.GetDataProducer(); 
            if (info == null)
                throw new ArgumentException();

            if (String.IsNullOrEmpty(info.Serial))
                throw new ArgumentException("serial not defined");

            if (pObject.FileInfo == null)
                throw new ArgumentException("no Files defined");

            #endregion

            string dir = DaoDirectoryHelper.GetSecurityDataDir(info.Serial);
            foreach (var file in pObject.FileInfo)
            {
                string targetFilename = dir + "/" + file.Name;

                file.CopyTo(targetFilename, true);
            }

            return GetBySerial(info.Serial);
        }

        public List<ASecurityDataModel> Update(List<ASecurityDataModel> pObjects)
        {
            throw new NotImplementedException();
        }

        public void Delete(ASecurityDataModel pObject)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Invalid input never throws here: a null model, a missing producer or an empty serial
        /// each return false. The result is true only when a tar file is found under the serial
        /// directory.
        /// </summary>
        public bool Exists(ASecurityDataModel pObject)
        {
            #region argument checks and entity state check

            if (pObject == null)
                return false;

            ADataProducerInfo info = pObject.GetDataProducer();

            if (info == null)
                return false;

            string serial = info.Serial;
         
            if (String.IsNullOrEmpty(serial))
                return false;

            #endregion

            string dir = DaoDirectoryHelper.GetSecurityDataDir(serial);

            if (String.IsNullOrEmpty(dir))
                return false;

            return GetNewestTarFileByDirectory(dir) != null;
        }

        public List<ASecurityDataModel> GetAll()
        {
            throw new NotImplementedException();
        }

        #endregion

        /// <summary>
        /// Walks every file below the directory recursively and keeps, among those that
        /// IsBsiTarFile accepts, the one with the latest LastWriteTime. Because the comparison is
        /// strict, a tie keeps the file met first. Returns null when the helper yields no files or
        /// none of them match. An empty path throws ArgumentNullException.
        /// </summary>
        private static FileInfo GetNewestTarFileByDirectory(string pDirectory)
        {
            if (String.IsNullOrEmpty(pDirectory))
                throw new ArgumentNullException(nameof(pDirectory));

            var files = DirectoryHelper.GetFilesFromDirectoryRecursive(pDirectory);
            FileInfo newestFile = null;
            if (files != null)
            {
                foreach (var file in files)
                {
                    if (JournalFileDeterminationHelper.IsBsiTarFile(file))
                    {
                        if (newestFile == null)
                            newestFile = file;

                        else if (newestFile.LastWriteTime < file.LastWriteTime)
                            newestFile = file;
                    }
                }
            }
            return newestFile;
        }

        /// <summary>
        /// Returns null when the path is empty, the directory does not exist, or no tar file is
        /// found. Otherwise the BsiTar holds only the single newest tar file, and older tar files
        /// in the same directory are not included.
        /// </summary>
        public ASecurityDataModel GetBySerial(string pSerial)
        {
            //hardcoded for bsi tar only, because simply nothing else exists yet
            string tarPath = DaoDirectoryHelper.GetSecurityDataDir(pSerial);

            if (String.IsNullOrEmpty(tarPath))
                return null;

            if (!Directory.Exists(tarPath))
                return null;

            FileInfo newestFile = GetNewestTarFileByDirectory(tarPath);
            if (newestFile == null)
                return null;

            BsiTar tar = new BsiTar();
            tar.SetFiles(new FileInfoList{newestFile}, true);
            return tar;
        }
        

        #region IBaseData-Implementations

        /// <summary>
        /// Copies the given files into the directory for the TSE serial. An existing file is
        /// overwritten only when the incoming file is larger and is then listed as a new version;
        /// otherwise it is listed as already integrated. Files that did not exist yet are copied
        /// and listed as new files.
        /// </summary>
        public IntegrationResult Integrate(FileInfoList pFilesToIntegrate, TSEInfo pInfo)
        {
            // The result is built before the checks so that the early return for an empty input
            // still gives a result with the input as its data point and an empty TouchedFileList.
            var result = new IntegrationResult
            {
                IntegrationDataPoint =
                    new IntegrationDataPoint {Files = pFilesToIntegrate, Number = 1},
                TouchedFileList = new TouchedFileList()
            };

            #region argument and state checks

            // Reading the property also triggers its lazy creation and status subscription, so the
            // loader exists after this check.
            if (BaseDataLoader == null)
                throw new Exception("Basedataloader is null");

            // A null or empty file list returns the prepared result instead of throwing.
            if (pFilesToIntegrate == null || pFilesToIntegrate.Count < 1)
                return result;

            if(pFilesToIntegrate == null)
                throw new ArgumentNullException();

            if (pFilesToIntegrate == null || pFilesToIntegrate.Count < 1)
                throw new ArgumentException();

            var tse = pInfo;

            if (pInfo == null)
                throw new ArgumentException();

            if(String.IsNullOrEmpty(tse.Serial))
                throw new ArgumentException();

            #endregion

            string tsedir = DaoDirectoryHelper.GetSecurityDataDir(tse.Serial);

            if (String.IsNullOrEmpty(tsedir))
                throw new Exception("TSE directory could not be determined");

            if (!Directory.Exists(tsedir))
                Directory.CreateDirectory(tsedir);

            foreach (var file in pFilesToIntegrate)
            {
                // The target path is the TSE directory plus the bare file name, so two inputs with
                // the same name from different folders map to one target file.
                string tsefile = tsedir + "/" + file.Name;
                if (File.Exists(tsefile))
                {
                    FileInfo tsefi = new FileInfo(tsefile);
                    // File size is the only criterion. If the existing file has 1000 bytes, an
                    // incoming 1500-byte file is copied over it and listed as NewVersion. An
                    // incoming file of 1000 or 800 bytes leaves the stored file untouched and is
                    // listed as AlreadyIntegrated, even if its content differs.
                    if (tsefi.Length < file.Length)
                    {
                        file.CopyTo(tsefile, true);
                        result.TouchedFileList.Add(JournalFileUpdateAction.NewVersion, file);
                    }
                    else
                    {
                        result.TouchedFileList.Add(JournalFileUpdateAction.AlreadyIntegrated, file);
                    }
                }

                else
                {
                    file.CopyTo(tsefile, true);
                    result.TouchedFileList.Add(JournalFileUpdateAction.NewFile, file);
                }

            }

            // The description is whatever TSEInfo.ToString produces for the given info.
            result.Description = pInfo.ToString();
            return result;
        }

        #endregion
    }
}
