/*
 * Holds journal file groups as a list of JournalFiles. The loader finds a group by Model or by ID,
 * always taking the first match. It builds the container through AddToJournalType and AddToID, and
 * GetAllFiles flattens it back into a single group.
 */
using System.Collections.Generic;
using System.IO;
using Common_Journal.General;
using Common_Journal.General.Enumerals;
using Common_Journal.Helper.Converter;

namespace Common_Journal.Helper.JournalLoader
{
    public class JournalFileListContainer : List<JournalFiles>
    {
        /// <summary>
        /// Shallow copy: the new container holds the same JournalFiles objects, so adding files to
        /// a group through either container changes both.
        /// </summary>
        public JournalFileListContainer(JournalFileListContainer pOther)
        {
            if (pOther != null)
            {
                foreach( JournalFiles j in pOther)
                {
                    Add(j);
                }                
            }
        }

        public JournalFileListContainer()
        {
            
        }
        /// <summary>
        /// Each path becomes its own single-file group, as with Add(FileInfo).
        /// </summary>
        public JournalFileListContainer(string[] pFiles)
        {
            if (pFiles != null)
            {
                foreach (string vFile in pFiles)
                {
                    Add(new FileInfo(vFile));
                }
            }
        }

        /// <summary>
        /// Never returns null. Group boundaries, IDs and Models are lost. The files pass through
        /// JournalFiles.AddRange and Add, so the flattened group's Model is inferred from its first
        /// file while it is Unknown.
        /// </summary>
        public JournalFiles GetAllFiles()
        {
            JournalFiles tRet = new JournalFiles();

            foreach (JournalFiles vJournalFiles in this)
            {
                if (vJournalFiles != null)
                {
                    tRet.AddRange(vJournalFiles);                    
                }
            }

            return tRet;
        }

        public bool JournalTypeExists(FiscalDataModel pAsEnum)
        {
            return GetByType(pAsEnum) != null;
        }

        private JournalFiles GetByType(FiscalDataModel pType)
        {
            foreach (JournalFiles fFile in this)
            {
                if (fFile != null && fFile.Model == pType)
                {
                    return fFile;
                }
            }

            return null;
        }

        private JournalFiles GetByID(string pID)
        {
            foreach (JournalFiles fFile in this)
            {
                if (fFile != null && fFile.ID == pID)
                {
                    return fFile;
                }
            }
            return null;
        }

        public string GetTotalFileSizeAsString()
        {
            long tRet = 0;
            foreach (JournalFiles fFile in this)
            {
                tRet += fFile.GetTotalFilesize();
            }

            return ConvertHelper.FileSizeToString(tRet);
        }

        public void Add(FileInfo pFile)
        {


            JournalFiles tData = new JournalFiles
            {
                pFile
            };
           
            Add(tData);
        }

        public void AddRange(FileInfoList pList)
        {
            if (pList != null)
            {
                foreach (FileInfo fDataFile in pList)
                {
                    Add(fDataFile);
                }
            }
        }

        /// <summary>
        /// Silently ignores the file when no group of that model exists, so callers check
        /// JournalTypeExists first.
        /// </summary>
        public void AddToJournalType(FileInfo pJournalFile, FiscalDataModel pType)
        {
            JournalFiles p = GetByType(pType);
            if (p != null)
            {
                p.Add(pJournalFile);
            }
           
            
        }



        /// <summary>
        /// The first file for an ID creates a group with that ID and model. Later files with the
        /// same ID are appended, and pDataModel is ignored for them. For example, three files under
        /// Reg1 and one under Reg2 give two groups, holding three files and one file.
        /// </summary>
        public void AddToID(FileInfo pFile, string pID, FiscalDataModel pDataModel)
        {
            JournalFiles tExisting = GetByID(pID);
            if (tExisting == null)
            {
                JournalFiles tData = new JournalFiles
                {
                    pFile
                };
                tData.ID = pID;
                tData.Model = pDataModel;
                Add(tData);
            }
            else
            {
                tExisting.Add(pFile);
            }
        }

        /// <summary>
        /// One entry per group: "ID: " and the ID, then "Files: " with the group's own ToString and
        /// a newline.
        /// </summary>
        public override string ToString()
        {
            string tRet = "";
            foreach (JournalFiles fFile in this)
            {
                tRet += "ID: " + fFile.ID;
                tRet += "Files: " + fFile + "\n";
            }
            return tRet;
        }

        public void SetDataModelToAll(FiscalDataModel pModel)
        {
            foreach (JournalFiles fFile in this)
            {
                fFile.Model = pModel;
            }
        }
    }
}
