/*
 * Serves journal data from files: it checks whether a directory holds journal files and selects
 * journal folders beneath a root. The check goes through a single GeneralJournalLoader, built on
 * first access to BaseDataLoader and wired so that its status changes are passed on to
 * ReportMainStatusHandler. Folder selection resolves a relative root against the app-data
 * directory and keeps the immediate subfolders whose paths contain either of two filter words.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common_Journal.Base.Interface;
using Common_Journal.Helper;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.StandardJournal.Current;
using MiriRex.Helper;
using DALNETEC_DataAccessLayer.Dao.Abstract;
using DALNETEC_DataAccessLayer.Dao.Interface;
using MiriRex.DTO.Cashregister;
using Common_Journal.JournalModels.General.Interface;
using Common_Journal.General.StatusReporting;

namespace DALNETEC_DataAccessLayer.Dao.Xml
{
    internal partial class JournalDao : AXmlDao<StandardJournal>, IJournalDao
    {
        /// <summary>
        /// Stays null until BaseDataLoader is first read, then is kept for the life of this object,
        /// so its status subscription is attached only once.
        /// </summary>
        private GeneralJournalLoader mGeneralJournalLoader;
        
        public StandardJournal Create(StandardJournal pObject)
        {
            throw  new System.NotImplementedException();
        }

        public List<StandardJournal> Create(List<StandardJournal> pObjects)
        {
            throw new System.NotImplementedException();
        }

        public StandardJournal CreateUpdate(StandardJournal pObject)
        {
            throw new System.NotImplementedException();
        }

        public List<StandardJournal> CreateUpdate(List<StandardJournal> pObjects)
        {
            throw new System.NotImplementedException();
        }

        public StandardJournal GetByID(long pID)
        {
            throw new System.NotImplementedException();
        }

        public StandardJournal Update(StandardJournal pObject)
        {
            throw new System.NotImplementedException();
        }

        public List<StandardJournal> Update(List<StandardJournal> pObjects)
        {
            throw new System.NotImplementedException();
        }

        public void Delete(StandardJournal pObject)
        {
            throw new System.NotImplementedException();
        }

        public bool Exists(StandardJournal pObject)
        {
            throw new System.NotImplementedException();
        }

        public List<StandardJournal> GetAll()
        {
            throw new System.NotImplementedException();
        }

        public StandardJournal GetJournalMetadataByDirectory(string pECRRootDir)
        {
            var stdJournal = new StandardJournal();
            throw new System.NotImplementedException(); 
        }
        /// <summary>
        /// Builds the loader and subscribes RethrowStatusHandler before returning it, so every
        /// later caller gets the same loader and its status changes reach this DAO's main status
        /// reporting.
        /// </summary>
        public  GeneralJournalLoader BaseDataLoader
        {
            get
            {
                if (this.mGeneralJournalLoader == null)
                {
                    this.mGeneralJournalLoader = new GeneralJournalLoader();
                    this.mGeneralJournalLoader.StatusChanged += this.RethrowStatusHandler;
                }
                return this.mGeneralJournalLoader;
            }
        }


        /// <summary>
        /// Passes the loader's status change, with sender and arguments unchanged, to
        /// ReportMainStatusHandler.
        /// </summary>
        private void RethrowStatusHandler(object pPsender, AStatusReportingComponent.StatusChangedEventArgs pPargs)
        {
            this.ReportMainStatusHandler(pPsender, pPargs);
        }
      /// <summary>
      /// Hands the recursive check to the shared loader, which this call creates if it does not
      /// exist yet.
      /// </summary>
      public bool AnyJournalFilesExists(string pDirectory)
      {
          return this.BaseDataLoader.AnyJournalFilesExists(pDirectory);
      }
      private List<string> GetJournalDirectorys(string pRootDir)
      {
          // A root containing a colon, such as "C:\data", is used as it stands; any other root,
          // such as "123456", is appended with a backslash to the directory AppConfigHelper
          // returns for AppdataDir.
          string absolutePath = (pRootDir.Contains(":"))?pRootDir:(AppConfigHelper.ReadDirectory(DirectoryType.AppdataDir) + "\\" + pRootDir);
          // Yields full paths of the immediate subfolders only, not deeper levels; a directory
          // that does not exist makes this throw rather than yield nothing.
          var subDirs = Directory.EnumerateDirectories(absolutePath);
          List<string> relevantSubDirs = new List<string>();
          List<string> filters = new List<string>();
          filters.Add("IXNOVIK");
          filters.Add("journal");
          // Matching ignores case, and "IXNOVIK" and "journal" are matched anywhere in the full
          // path, parents included. A folder matching both filters is added twice.
          foreach (var subDir in subDirs)
          {
              foreach (var filter in filters)
              {
                  // With a root of "C:\journals", every subfolder is kept, since the root part of
                  // each path already contains "journal".
                  if (subDir.ToLower().Contains(filter.ToLower()))
                  {
                      relevantSubDirs.Add(subDir);
                  }
              }
          }

          // The order follows the file system enumeration, which is not guaranteed to be sorted.
          return relevantSubDirs;

      }

    }
}
