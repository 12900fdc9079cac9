/*
 * Represents one journal as a list of files plus its fiscal data model and an optional grouping
 * ID. Adding a single file infers the Model from that file only while the Model is still Unknown,
 * so the first such file decides it unless the caller sets Model afterwards. CopyTo copies the
 * files into a target folder and repoints the list at the copies. MakeFilenamesUnique renames
 * journal files on disk from data-producer details, and TryGetSerialFromJournalName reads the
 * serial back out of an EJALL name built in that pattern.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common_Journal.General;
using Common_Journal.General.Enumerals;
using Common_Journal.Helper.Determination;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.Interpreter.JournalMetadata.Producer;

namespace Common_Journal.Helper.JournalLoader
{
    /// <summary>
    /// Files of one journal, with the data model and an optional ID used to group IXNOVIK journals.
    /// </summary>
    public class JournalFiles : FileInfoList
    {
        public JournalFiles()
        {
            
        }

        /// <summary>
        /// Files go through Add(FileInfo), so Model inference applies to each one.
        /// </summary>
        public JournalFiles(List<FileInfo> pFiles)
        {
            if (pFiles != null)
            {
                foreach (var vFile in pFiles)
                {
                    Add(vFile);
                }
            }
        }
        public string ID { get; set; }
        public FiscalDataModel Model { get; set; }

        public override string ToString()
        {
            string tRet = Model.ToString() + " " + ID;
             if (Count > 0)
            {
                tRet += " Files: " + Count;
            }
            else
            {
                tRet += " no files";
            }
            
            return tRet;
        }

        public void Add(string[] pFiles)
        {
            foreach (string vFile in pFiles)
            {
                Add(new FileInfo(vFile));
            }
        }

        /// <summary>
        /// The Model is inferred from the file only while it is Unknown, so later files never
        /// change it.
        /// </summary>
        public void Add(FileInfo pFileInfo)
        {
            if (Model == FiscalDataModel.Unknown)
            {
                Model = GetDataModelByFile(pFileInfo);
            }
            
            base.Add(pFileInfo);
        }

        public void Add(FileInfoList pFileList)
        {
            foreach (FileInfo fFile in pFileList)
            {
                Add(fFile);
            }
        }

        private static FiscalDataModel GetDataModelByFile(FileInfo pInfo)
        {
            return JournalFileDeterminationHelper.GetModelByFile(pInfo);
        }

        public void AddRange(FileInfoList pFileList)
        {
            if (pFileList != null)
            {
                foreach (FileInfo vFile in pFileList)
                {
                    Add(vFile);
                }
            }
        }

        /// <summary>
        /// Renames each journal file in place to a name built from the producer: an optional prefix
        /// chosen by manufacturer, the serial with a trailing underscore, then the software
        /// version, keeping the extension. For example, a manufacturer that maps to EJALL_, serial
        /// 123 and version 1.0 turn an EJALL file x.txt into EJALL_123_1.0.txt. The Model must be
        /// known and the serial, version and manufacturer non-empty, or it throws before any file
        /// is touched.
        /// </summary>
        private void MakeFilenamesUnique(ADataProducerInfo pDataProducer)
        {
            if (Model == FiscalDataModel.Unknown)
            {
                throw new Exception("cannot perform action, because data-model is unknown");
            }

            if (pDataProducer == null)
            {
                throw new ArgumentNullException();
            }

            if (string.IsNullOrEmpty(pDataProducer.Serial))
            {
                throw new ArgumentException();
            }

            if (string.IsNullOrEmpty(pDataProducer.SoftwareVersion))
            {
                throw new ArgumentException();
            }

            if (string.IsNullOrEmpty(pDataProducer.Manufacturer))
            {
                throw new ArgumentException();
            }

            string tSerial = pDataProducer.Serial;
            string tVersion = pDataProducer.SoftwareVersion;
            string tManufacturer = pDataProducer.Manufacturer;

            // Only two exact manufacturer strings get a prefix, EJALL_ or IXNOVIK_; any other
            // leaves the prefix empty.
            string tEJALLPlaceHolder = "";
            if (tManufacturer == "Sam4s")
            {
                tEJALLPlaceHolder = "EJALL_";
            }
            else if (tManufacturer == "Sampos")
            {
                tEJALLPlaceHolder = "IXNOVIK_";
            }


            string tSerialNoNew = "UnknownSerial";
            if (!string.IsNullOrEmpty(tSerial))
            {
                tSerialNoNew = tSerial +"_";
            }

            string tVersionNew = "UnknownFW";
            if (!string.IsNullOrEmpty(tVersion))
            {
                tVersionNew = tVersion;
            }

            foreach (FileInfo fileInfo in this)
            {
                string tNameNew="";
                // Files that JournalFileDeterminationHelper does not recognise as journal files
                // keep their names.
                if (JournalFileDeterminationHelper.IsAnyJournalFile(fileInfo))
                {
                    string tExtension = fileInfo.Extension;
                    string tDate = "";
                    // IXNOVIK names start with the file's LastWriteTime as year.month.day, without
                    // zero padding, followed by an underscore.
                    if (Model == FiscalDataModel.IXNOVIK)
                    {
                        DateTime tDateTime = fileInfo.LastWriteTime;
                        tDate = tDate + tDateTime.Year + "." + tDateTime.Month + "." + tDateTime.Day;
                        tNameNew = tNameNew + tDate + "_";
                    }

                    tNameNew = tNameNew + tEJALLPlaceHolder + tSerialNoNew + tVersionNew;

                    string tCurrentDir = fileInfo.Directory.FullName;
                    // IXNOVIK files are moved up out of every folder whose name contains ixnovik.
                    if (Model == FiscalDataModel.IXNOVIK)
                    {
                        tCurrentDir = RemoveIXNOVIKSubdir(tCurrentDir);
                    }

                    string tNewFullname = Path.Combine(tCurrentDir, tNameNew + tExtension);
                    // MoveTo also points this FileInfo, which stays in the list, at the new path.
                    fileInfo.MoveTo(tNewFullname);
                }
            }
        }

        /// <summary>
        /// Drops every path segment that contains "ixnovik" and leaves a trailing backslash, e.g.
        /// "C:\\a\\IXNOVIK\\b" gives "C:\\a\\b\\".
        /// </summary>
        private static string RemoveIXNOVIKSubdir(string pCurrentDir)
        {
            string tRet = "";
            string[] tSplit = pCurrentDir.Split(Path.DirectorySeparatorChar);
            foreach (string vSplit in tSplit)
            {
                if (!vSplit.ToLower().Contains("ixnovik"))
                {
                    tRet += vSplit + Path.DirectorySeparatorChar;
                }
            }
            return tRet;
        }

        /// <summary>
        /// pTargetDir must end with a backslash. IXNOVIK files keep their immediate folder name below
        /// it. Files already present at the target with the same content are skipped and disappear
        /// from this list, which is then replaced by the copied paths.
        /// </summary>
        public void CopyTo(string pTargetDir)
        {
            FileInfoList tNewGlobalPaths = new FileInfoList();
            foreach (FileInfo fFile in this)
            {
                string tTargetDir = pTargetDir;
                if (Model == FiscalDataModel.IXNOVIK )
                {
                    if (fFile.Directory != null)
                    {
                        string tSubdir = fFile.Directory.Name;
                        tTargetDir += tSubdir + Path.DirectorySeparatorChar;
                    }
                   
                }
               
                string tTargetFile = tTargetDir + fFile.Name;
                // The existing target and the source are both read fully into memory and compared
                // byte by byte. The copy runs only when the target is missing or differs.
                if (!System.IO.File.Exists(tTargetFile) || !System.IO.File.ReadAllBytes(tTargetFile).SequenceEqual(System.IO.File.ReadAllBytes(fFile.FullName)))
                {
                    if (!Directory.Exists(tTargetDir))
                    {
                        Directory.CreateDirectory(tTargetDir);
                    }
                    // Overwrite is allowed because a differing file may already exist at the
                    // target.
                    fFile.CopyTo(tTargetFile, true);
                    FileInfo tNewGlobalPath = new FileInfo(tTargetFile)    ; 
                    tNewGlobalPaths.Add(tNewGlobalPath);
                }
            }

            // Model and ID stay as they were. Re-adding through Add keeps the Model unless it is
            // Unknown.
            Clear();
            foreach (var vNewGlobalPath in tNewGlobalPaths)
	        {
                Add(vNewGlobalPath);
	        }

        }

        /// <summary>
        /// Only EJALL groups are read, and only the first non-null file counts. Its name is split
        /// at underscores, and the second part is returned with the extension text removed.
        /// EJALL_123_1.0.txt splits into EJALL, 123 and 1.0.txt, and so gives 123. A name without
        /// an underscore makes tSplit[1] throw, which the catch turns into null.
        /// </summary>
        public string TryGetSerialFromJournalName()
        {
            try
            {
                if (Model != FiscalDataModel.EJALL)
                {
                    return null;
                }
                foreach (FileInfo fInfo in this)
                {
                    if (fInfo != null)
                    {
                        string[] tSplit = fInfo.Name.Split('_');
                        if (tSplit.Length != 0)
                        {
                            string tRet = tSplit[1];
                            string tExtension = fInfo.Extension;
                            return tRet.Replace(tExtension, "");
                        }
                    }
                }
                return null;
            }
            catch (Exception)
            {
                return null;
                
            }
            
        }
    }
}
