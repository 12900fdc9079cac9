/*
 * Builds a journal model from a list of files. SetFiles keeps only entries that exist and pass the
 * IXNOVIK file check, then wraps each in an IXNOVIKFile through Add. Add stores new files and
 * counts duplicates in the metadata's RedundancyCount. After all files are added, the list is
 * reordered by start date and then by start receipt number. Post-processing only sets metadata,
 * and CSV serialization and Upgrade throw NotImplementedException.
 */
namespace Common_Journal.JournalModels.P1P2BasedModel.IXNOVIK
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Common_Journal.General;
    using Common_Journal.General.Enumerals;
    using Common_Journal.JournalModels.General;
    using Common_Journal.JournalModels.General.DataModel;
    using Common_Journal.JournalModels.General.JournalMetadata;
    using Common_Journal.JournalModels.P1P2BasedModel.Element;
    using Common_Journal.JournalModels.P1P2BasedModel.IXNOVIK.Searcher;
    using Common_Journal.JournalModels.P1P2BasedModel.IXNOVIK.Validation;

    public class IXNOVIK : P1P2BasedModel
    {
        public IXNOVIK(RegisterInfo pRegisterInfo)
            : base(FiscalDataModel.IXNOVIK, "1.0.0", pRegisterInfo, new IXNOVIKValidator(), new IXNOVIKSearcher())
        {
            this.JournalDataModelMetadata.Description = "Basis-Daten-Format für Sampos-Kassen";
        }

        /// <summary>
        /// Files and FileInfo are created on first use. A file that ElementExist reports as already
        /// present is not stored, and RedundancyCount goes up instead, so loading the same file
        /// twice leaves one entry and a count of 1.
        /// </summary>
        private void Add(FileInfo pFile, RegisterInfo pInfo = null)
        {
            if (this.Files == null)
            {
                this.Files = new P1P2BasedFileList();
            }

            IXNOVIKFile file = new IXNOVIKFile(this, pFile);

            if (this.ElementExist(file) == false)
            {
                this.Files.Add(file);

                if (this.FileInfo == null)
                {
                    this.FileInfo = new List<FileInfo>();
                }

                this.FileInfo.Add(pFile);
            }
            else
            {
                if (this.JournalMetadata == null)
                {
                    this.JournalMetadata = new JournalMetadata();
                }

                this.JournalMetadata.RedundancyCount++;
            }
        }

        protected override List<FileInfo> SerializeCSV(string pDir)
        {
            throw new NotImplementedException();
        }

        public override void DoPostProcessing()
        {
            this.SetMetadata();
        }

        public override void SetFiles(List<FileInfo> pAsList)
        {
            if (pAsList != null)
            {
                this.InitMainProcess("Reading single IXNOVIK-Files", pAsList.Count);

                foreach (FileInfo fi in pAsList)
                {
                    // Progress advances once for every input entry, including ones that are
                    // skipped, so the main process always reaches the pAsList.Count passed to
                    // InitMainProcess.
                    this.ReportMainProgress(1);

                    // Null, missing or non-IXNOVIK entries are skipped silently.
                    if (fi != null && fi.Exists && JournalFileDeterminationHelper.IsIXNOVIKFile(fi, false))
                    {
                        this.Add(fi, this.RegisterInfo);
                    }
                }

                // Sorting runs once, after every file has been added, rather than on each insert.
                this.SortByMetaData();
            }

            // The process is reported as ended even when pAsList is null and nothing was read.
            this.ReportProcessEnded();
        }

        public override AJournalDataModel Upgrade()
        {
            throw new NotImplementedException();
        }

        private void SortByMetaData()
        {
            if (this.Files == null)
            {
                return;
            }

            // The sorted copy is built before Files is cleared because Files is refilled in place.
            // OrderBy/ThenBy is a stable sort, so files with equal start date and start receipt
            // number keep their load order.
            List<P1P2BasedFile> sorted = this.Files.OrderBy(p => p.ElementMetadata.StartDate).ThenBy(p => p.ElementMetadata.StartReceiptNumber).ToList();
            this.Files.Clear();

            foreach (P1P2BasedFile item in sorted)
            {
                this.Files.Add(item);
            }
        }

        protected override void GetRegisterInfo()
        {
            if (this.RegisterInfo == null)
            {
                this.RegisterInfo = new RegisterInfo();
            }

            // The manufacturer is overwritten on every call, even when RegisterInfo already
            // existed.
            this.RegisterInfo.BrandAsEnum = Manufacturer.Sampos;
        }
    }
}
