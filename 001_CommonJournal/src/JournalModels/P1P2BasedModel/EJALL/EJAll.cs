/*
 * Reads Sam4s electronic-journal files into the P1P2-based model. SetFiles passes each given file
 * through IsEJFile, wraps every accepted file in an EJAllFile and records it in both Files and
 * FileInfo. A file whose checksum is already present is not added again; it is counted in
 * JournalMetadata.RedundancyCount instead. After the inherited Interprete has collected all
 * records, DoPostProcessing runs SetMetadata, which in turn calls GetRegisterInfo to name the
 * register from the first file.
 */
using System.Collections.Generic;
using System.IO;
using Common_Journal.General.Enumerals;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.General.Searcher;
using Common_Journal.JournalModels.P1P2BasedModel.EJALL.Helper;
using Common_Journal.JournalModels.P1P2BasedModel.EJALL.Searcher;
using Common_Journal.JournalModels.P1P2BasedModel.EJALL.Validation;
using Common_Journal.JournalModels.P1P2BasedModel.Element;

namespace Common_Journal.JournalModels.P1P2BasedModel.EJALL;

/// <summary>
/// [EJAll ]
/// Date of creation: 17-03-2023
/// </summary>
public class EJAll : P1P2BasedModel
{
    #region ConstructorsAndDestructors

    public EJAll(RegisterInfo pRegisterInfo):
        base(
            FiscalDataModel.EJALL, 
            "1.0.0", 
            pRegisterInfo, 
            new EJAllValidator(), new EjAllSearcher())
    {
        JournalDataModelMetadata.Description = "Basis-Daten-Format für Sam4s-Kassen";
    }
    #endregion

    /// <summary>
    /// Called by the base Interprete once every file has been read, so the metadata is built from
    /// the complete file list.
    /// </summary>
    public override void DoPostProcessing()
    {


        SetMetadata();
    }


    private void Add(FileInfo pFile, RegisterInfo? pInfo = null)
    {
        if (Files == null)
        {
            Files = new P1P2BasedFileList();
        }
        
        EJAllFile eJAllFile = new EJAllFile(this,pFile);

        // Duplicates are detected by file checksum, so the same content under a different file
        // name is counted as redundant instead of being added.
        if (!ElementExist(eJAllFile))
        {
            Files.Add(eJAllFile);
        }
        else
        {
            JournalMetadata ??= new General.JournalMetadata.JournalMetadata();
            
            JournalMetadata.RedundancyCount++;

        }
    }

    public override void SetFiles(List<FileInfo> pFiles)
    {
        if (pFiles != null)
        {
            InitMainProcess("Reading EJALL-Files", pFiles.Count);

            foreach (FileInfo fileToAdd in pFiles)
            {
                ReportMainProgress(1);
                if (fileToAdd != null && fileToAdd.Exists)
                {
                    if (JournalFileDeterminationHelper.IsEJFile(fileToAdd))
                    {
                        
                        Add(fileToAdd, RegisterInfo);
                        // The file is recorded here even when Add rejected it as a duplicate, so
                        // FileInfo can hold more entries than Files.
                        FileInfo ??= new List<FileInfo>();

                        FileInfo.Add(fileToAdd);
                    }

                    
                }
            }
            ReportProcessEnded();


            

        }
    }

    protected override void GetRegisterInfo()
    {
        RegisterInfo ??= new RegisterInfo();

        if (Files != null && Files.Count > 0)
        {
            // Only the first file is inspected. The register name is the ToString of the model it
            // yields, and the brand is set to Sam4s whatever that model is. With no files,
            // RegisterInfo stays as it was created or passed in.
            ECRModel marke = EjAllModellFetcher.FetchFromEjAllFile(Files[0] as EJAllFile);

            RegisterInfo.Name = marke.ToString();
            RegisterInfo.BrandAsEnum = Manufacturer.Sam4s;
        }
        
    }
}
