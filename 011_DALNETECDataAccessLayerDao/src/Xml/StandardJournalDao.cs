/*
 * Builds a standardized journal for a cash register from raw journal data that DaoFactory's
 * RawCashregisterJournalDao finds by manufacturer and serial. When a date filter is given, the raw
 * data is indexed, interpreted and converted to the DataModel4 target. Without a filter, the
 * result is an empty StandardJournal that carries only the raw data as BaseData.
 * AnyJournalFilesExists passes the existence check to the same raw DAO. Status events of the
 * lazily created loader are forwarded through ReportMainStatusHandler.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security;
using Common_Journal.Converter.General;
using Common_Journal.Converter.ResultParameter;
using Common_Journal.Helper.JournalLoader;
using Common_Journal.JournalModels;
using Common_Journal.JournalModels.Combined.StandardJournal.Current;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.General.Interpreter.JournalMetadata;
using Common_Journal.General;
using Common_Journal.General.Enumerals;
using Common_Journal.General.StatusReporting;
using Common_Journal.JournalModels.General;
using log4net;
using MiriRex.DTO.Cashregister;
using MiriRex.Helper;
using DALNETEC_DataAccessLayer.Dao.Abstract;
using DALNETEC_DataAccessLayer.Dao.Interface;
using DALNETEC_DataAccessLayer.Helper;

namespace DALNETEC_DataAccessLayer.Dao.Xml
{
    internal class StandardJournalDao : AXmlDao<StandardJournal>, IStandardJournalDao
    {
        private const string JournalDir = "RawJournal";

        private GeneralJournalConverter mGeneralConverter;
        private GeneralJournalConverter GeneralConverter { get {if (mGeneralConverter == null) mGeneralConverter = new GeneralJournalConverter(); return mGeneralConverter; } }

        private GeneralJournalLoader mGeneralJournalLoader;
        /// <summary>
        /// Creates the loader on first read and attaches RethrowStatusHandler only then, so the
        /// handler is never subscribed twice.
        /// </summary>
        public GeneralJournalLoader BaseDataLoader  { 
            get 
            {
                if (mGeneralJournalLoader == null) 
                {
                    mGeneralJournalLoader = new GeneralJournalLoader();
                    mGeneralJournalLoader.StatusChanged += RethrowStatusHandler;
                }
                return mGeneralJournalLoader;
            } }


        #region IFullCRUDDao-Implementations


        public StandardJournal Create(StandardJournal pObject)
        {
            throw new NotImplementedException();
        }

        public List<StandardJournal> Create(List<StandardJournal> pObjects)
        {
            throw new NotImplementedException();
        }

        public StandardJournal CreateUpdate(StandardJournal pObject)
        {
            throw new NotImplementedException();
        }

        public List<StandardJournal> CreateUpdate(List<StandardJournal> pObjects)
        {
            throw new NotImplementedException();
        }

        public StandardJournal GetByID(long pID)
        {
            throw new NotImplementedException();
        }

        public StandardJournal Update(StandardJournal pObject)
        {
            throw new NotImplementedException();
        }

        public List<StandardJournal> Update(List<StandardJournal> pObjects)
        {
            throw new NotImplementedException();
        }

        public void Delete(StandardJournal pObject)
        {
            throw new NotImplementedException();
        }

        public bool Exists(StandardJournal pObject)
        {
            throw new NotImplementedException();
        }

        public List<StandardJournal> GetAll()
        {
            throw new NotImplementedException();
        }

        #endregion

        #region Event Distribution

        /// <summary>
        /// Passes each status change of the loader to the base class's ReportMainStatusHandler.
        /// </summary>
        private void RethrowStatusHandler(object pPsender, AStatusReportingComponent.StatusChangedEventArgs pPargs)
        {
            ReportMainStatusHandler(pPsender, pPargs);

        }

        #endregion

        /// <summary>
        /// Returns the file with the latest LastWriteTime among all files below the path, skipping
        /// null entries. A tie keeps the file met first, and the result is null when the helper
        /// returns no files.
        /// </summary>
        private FileInfo GetLatestJournalDirectoryFromPath(string pPath)
        {
            FileInfo latestFile = null;
            var files = DirectoryHelper.GetFilesFromDirectoryRecursive(pPath);
            if (files != null)
            {
                foreach (var file in files)
                {
                    if (file == null)
                        continue;

                    if (latestFile == null)
                    {
                        latestFile = file;
                        continue;
                    }

                    if (file.LastWriteTime > latestFile.LastWriteTime)
                        latestFile = file;
                }
            }
            return latestFile;
        }

        /// <summary>
        /// Throws when the register, its model or the model's metadata is null; the serial itself
        /// is not checked. Returns null when no raw data exists for the manufacturer and serial.
        /// </summary>
        public StandardJournal GetJournalByCashregister(CashRegister pCashregister, TimeRange pFilter = null)
        {
            #region argument checks and entity state check

            if (pCashregister == null)
                throw new ArgumentNullException(nameof(pCashregister));

            if (pCashregister.CashregisterModel == null)
                throw new ArgumentException();

            if (pCashregister.CashregisterModel.Metadata == null)
                throw new ArgumentException();

            Manufacturer manu = pCashregister.CashregisterModel.Metadata.Manufacturer;
            string serial = pCashregister.CashregisterModel.Serial;

            var rawData = DaoFactory.Instance.RawCashregisterJournalDao.GetBySerial(manu, serial, false);

            #endregion

            if (rawData == null)
                return null;

            // The filter's End is moved to 23:59:59 on the same day, so a filter ending at noon
            // covers that day up to its last whole second. This changes the TimeRange object the
            // caller passed in.
            if (pFilter != null)
                pFilter.End = new DateTime(pFilter.End.Year, pFilter.End.Month, pFilter.End.Day, 23, 59, 59);

            // Without a filter, this empty journal is what gets returned, with only BaseData set.
            StandardJournal journal = new StandardJournal();

            //optimization hardcoded for SWDataModel4 to avoid useless stuff happening
            if (pFilter != null)
            {
                // The target metadata must resolve; a null result throws before any interpretation
                // work is done.
                JournalDataModelMetadata md = DatamodelFactory.GetMetadataByType(FiscalDataModel.DataModel4, "");
                if (md == null)
                {
                    throw new Exception("Error fetching journalMetadata");
                }

                InterpretationParameter ip = new InterpretationParameter { DateFilter = pFilter };
                // The index is built synchronously before Interpret runs with the date filter. The
                // conversion then receives its own InterpretationParameter carrying the same
                // filter.
                rawData.CreateIndex_Sync();
                rawData.Interpret(ip);

                ConversionParameter cp = new ConversionParameter
                {
                    SourceModel = rawData,
                    TargetModel = md,
                    InterpretationParameter = new InterpretationParameter
                    {
                        DateFilter = pFilter
                    }
                };
                var result = rawData.Convert(cp);

                // A null conversion result keeps the empty journal. If ConvertedData is not a
                // StandardJournal, the cast yields null, and the method then returns null without
                // setting BaseData.
                if (result != null)
                    journal = result.ConvertedData as StandardJournal;
            }

            if (journal != null)
                journal.BaseData = rawData;            

            // Reached on every path that does not return early or throw, including the unfiltered
            // one.
            ReportProcessEnded();

            return journal;
        }

        /// <summary>
        /// Runs the same register, model and metadata checks as GetJournalByCashregister and leaves
        /// the decision to the raw DAO's AnyDataExists for that manufacturer and serial.
        /// </summary>
        public bool AnyJournalFilesExists(CashRegister pCashregister)
        {
            #region argument checks and entity state check

            if (pCashregister == null)
                throw new ArgumentNullException(nameof(pCashregister));

            if (pCashregister.CashregisterModel == null)
                throw new ArgumentException();

            if (pCashregister.CashregisterModel.Metadata == null)
                throw new ArgumentException();

            #endregion

            return DaoFactory.Instance.RawCashregisterJournalDao.AnyDataExists(
                pCashregister.CashregisterModel.Metadata.Manufacturer,
                pCashregister.CashregisterModel.Serial);
        }
    }
}
