/*
 * Base for journal models built from P1P2-based files. Subclasses fill Files, and Interprete turns
 * every file into records that are joined, in file order, into RecordList. After reading,
 * Interprete calls the subclass's DoPostProcessing. SetMetadata fills JournalMetadata with the
 * total size and duration of the files and then calls the subclass's GetRegisterInfo.
 * SetChecksumToAllRecords walks RecordList afterwards, keeping a running sum and writing notes on
 * the records. Each long step reports progress through InitMainProcess, ReportMainProgress and
 * ReportProcessEnded.
 */
using System;
using Common_Journal.General.Enumerals;
using Common_Journal.Helper;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.General.Searcher;
using Common_Journal.JournalModels.General.Validation;
using Common_Journal.JournalModels.P1P2BasedModel.Element;
using Common_Journal.JournalModels.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.P1P2BasedModel.P1;
using Common_Journal.JournalModels.P1P2BasedModel.P2;
using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.P1P2BasedModel.Searcher;
using Common_Journal.JournalModels.P1P2BasedModel.Validation;
using Common_Journal.JournalModels.StandardJournal.Current.JournalFilter.DateFilter;

namespace Common_Journal.JournalModels.P1P2BasedModel;

/// <summary>
/// [P1P2BasedModel]
/// Date of creation: 31-10-2022
/// </summary>
public abstract class P1P2BasedModel:AJournalDataModel
{
    #region Properties

    /// <summary>
    /// Implemented by each concrete model to fill RegisterInfo. It is called as the second step of
    /// SetMetadata, after the file totals have been set.
    /// </summary>
    protected abstract void GetRegisterInfo();

    public P1P2BasedFileList? Files { get; set; }

    public P1P2BasedRecordList? RecordList { get; set; }


    #endregion

    #region ProtectedTools

    /// <summary>
    /// Appends without any duplicate check and creates the list on first use; callers that need
    /// de-duplication test ElementExist first.
    /// </summary>
    protected void AddElement(P1P2BasedFile pEl)
    {
        if (Files == null)
        {
            Files = new P1P2BasedFileList();
        }


        Files.Add(pEl);
        
    }

    #endregion

    #region ConstructorsAndDeconstructor

    protected P1P2BasedModel(
        FiscalDataModel pModelName, 
        string pSchemeVersion, 
        RegisterInfo pRegisterInfo, 
        P1P2BasedModelValidator pValidator, 
        P1P2BasedSearcher pSearcher) : base(pModelName, pSchemeVersion, pRegisterInfo, pValidator, pSearcher)
    {
    }

    #endregion


    #region PrimaryTools

    /// <summary>
    /// A null file counts as already present, so callers that add only when this returns false
    /// never add null. Matching uses ElementMetadata.CheckSum alone, so two files with equal
    /// checksums are treated as one.
    /// </summary>
    protected bool ElementExist(P1P2BasedFile pSingleFile)
    {
        if (pSingleFile == null)
        {
            return true;
        }

        if (Files == null)
        {
            return false;
        }

        P1P2BasedFile? elAlreadyFound = Files.GetElementByChecksum(pSingleFile.ElementMetadata.CheckSum);

        return elAlreadyFound != null;
    }
    #endregion

    #region PublicTools

    public void Interprete(DateFilterDTO? pFilter = null)
    {
        // A fresh list is made on every call, so interpreting twice does not duplicate records.
        // When Files is null the result is just this empty list, and neither post-processing nor
        // progress reporting runs.
        RecordList = new P1P2BasedRecordList();

        if (Files != null)
        {
            InitMainProcess("Reading base-data", Files.Count);

            foreach (P1P2BasedFile p1P2BasedFile in Files)
            {
                ReportMainProgress(1);

                if (p1P2BasedFile != null)
                {
                    // The optional date filter is handed to each file, which decides which of its
                    // records to return; a null result adds nothing.
                    var recordsOfCurrentElement = p1P2BasedFile.Interprete(pFilter);
                    if (recordsOfCurrentElement != null)
                    {
                        RecordList.AddRange(recordsOfCurrentElement);
                    }
                }

            }

            // Runs before the process is reported as ended, so subclass post-processing sees the
            // complete RecordList.
            DoPostProcessing();
            
            ReportProcessEnded();
        }
    }





    #endregion




    /// <summary>
    /// Sum of the sizes reported by each non-null file; zero when there are no files.
    /// </summary>
    protected override long GetFileSize()
    {

        long result = 0;
        if (Files != null)
        {

            foreach (P1P2BasedFile p1P2BasedFile in Files)
            {
                if (p1P2BasedFile != null)
                {
                    result += p1P2BasedFile.GetFileSize();
                }
            }
        }

        return result;
    }

    public override void SetMetadata()
    {

        // An exception in either step is caught here and not passed on, and the finally block
        // still reports the process as ended. The two progress steps match the total of 2.
        try
        {
            InitMainProcess("Setting Metadata", 2);
            #region 1. JournalMetadata
            SetOverallMetadata();
            ReportMainProgress(1);
            #endregion

            #region 2. RegisterInfo
                 
            
            GetRegisterInfo();
            ReportMainProgress(1);

            

            #endregion      


        }
        catch (Exception e)
        {

        }
        finally
        {
            ReportProcessEnded();
        }

    }

    #region SetMetadataTools


    private void SetOverallMetadata()
    {
        if (JournalMetadata == null)
        {
            JournalMetadata = new General.JournalMetadata.JournalMetadata();
        }

        if (Files != null)
        {
            SetTotalFileSize();
            SetTotalDuration();

        }
        
    }

    /// <summary>
    /// Adds to the Duration already held in JournalMetadata rather than resetting it. It is only
    /// reached when Files is not null.
    /// </summary>
    private void SetTotalDuration()
    {
        foreach (P1P2BasedFile p1P2BasedFile in Files)
        {
            if (p1P2BasedFile != null)
            {
                JournalMetadata.Duration += p1P2BasedFile.Duration;
            }
        }
    }

    private void SetTotalFileSize()
    {
        JournalMetadata.FileSize = GetFileSize();
    }

    private void SetMetadataOnElements()
    {
        if (Files == null)
        {
            return;
        }
        foreach (P1P2BasedFile p1P2BasedFile in Files)
        {
            if (p1P2BasedFile != null)
            {
                p1P2BasedFile.SetMetadata();
            }
        }

    }

    #endregion



    /// <summary>
    /// Walks RecordList in order and keeps a running sum of BuildSum over the bytes of each record
    /// that IsChecksumElement includes; a record that is neither only gets a note. At a checksum
    /// record, its content is parsed as hexadecimal and compared with the running sum. On a
    /// mismatch the running sum is reset to the expected value, so later comparisons start from the
    /// stored total. Example: included records summing to 300 and 500 give 800, and a checksum
    /// content of "320" parses to 800 and matches.
    /// </summary>
    protected void SetChecksumToAllRecords()
    {

        int runningChecksum = 0;
        if (Files != null)
        {
            InitMainProcess("Checking checksums", Files.Count);
        }
        if (RecordList != null)
        {
            foreach (P1P2BasedRecord p1P2BasedRecord in RecordList)
            {
                ReportMainProgress(1);
                // Records without PlainBytes are skipped entirely; they get no note and do not
                // change the sum.
                if (p1P2BasedRecord != null && p1P2BasedRecord.PlainBytes != null)
                {
                    // Each record first gets the running total as it stood before this record.
                    p1P2BasedRecord.Notes.AddNote(NoteSender.Interpreter, "Total-checkSum -> " + runningChecksum);
                    if (p1P2BasedRecord.IsCheckSum())
                    {
                        if (p1P2BasedRecord.Content != null)
                        {
                            string expectedCheckSumAsString = p1P2BasedRecord.Content.GetContentAsString();

                            int expectedCheckSum =
                                int.Parse(expectedCheckSumAsString, System.Globalization.NumberStyles.AllowHexSpecifier);

                            p1P2BasedRecord.Notes.AddNote(NoteSender.Interpreter, "Expected-checksum ->" + expectedCheckSum);

                            if (runningChecksum != expectedCheckSum)
                            {
                                int differenceBetweenExpectedAndCurrent = expectedCheckSum - runningChecksum;
                                // Integer division. An expected 0x3A0 (928) against a running 800
                                // gives a difference of 128, and 1 here; a negative difference
                                // gives zero or a negative count.
                                var numberOfBytesNotCounted = differenceBetweenExpectedAndCurrent / 128;

                                p1P2BasedRecord.Notes.AddNote(NoteSender.Interpreter, "CheckSum does not match expected value. Difference is " + differenceBetweenExpectedAndCurrent + " (approximatly " + numberOfBytesNotCounted.ToString("N") + @" bytes)");
                                p1P2BasedRecord.Notes.AddNote(NoteSender.Interpreter, "Total checksum set to expected, because of a missmatch");

                                runningChecksum = expectedCheckSum;
                            }
                            else
                            {

                                p1P2BasedRecord.Notes.AddNote(NoteSender.Interpreter,"checksum matched");
                            }
                        }
                    }
                    else
                    {
                        if (!p1P2BasedRecord.IsChecksumElement())
                        {
                            p1P2BasedRecord.Notes.AddNote(NoteSender.Interpreter, "checksum of this record ignored, because it is not included in total checksum");
                        }
                        else
                        {
                            
                            var sumOfCurrentElement = p1P2BasedRecord.PlainBytes.BuildSum();
                            runningChecksum += sumOfCurrentElement;

                            p1P2BasedRecord.Notes.AddNote(NoteSender.Interpreter, "checksum this record -> " + sumOfCurrentElement);

                        }
                    }


                }

            }
        }

        ReportProcessEnded();

        // Runs after the loop in every case; JournalMetadata must already exist, for example from
        // SetMetadata.
        JournalMetadata.Duration += GetDuration();
    }


    public override string ToString()
    {
        string result = base.ToString(); // Parent written in the result

        long size = 0;
        long numberOfElements = 0;
        if (Files != null)
        {
            // The element count includes null entries, while the size below skips them.
            numberOfElements = Files.Count;
            foreach (P1P2BasedFile p1P2BasedFile in Files)
            {
                if (p1P2BasedFile != null)
                {
                    size += p1P2BasedFile.GetFileSize();
                }
            }
        }

        string stringToferedSize = ConvertHelper.FileSizeToString(size);


        result += "\nSize: " + stringToferedSize;
        result += "\nin " + numberOfElements + " elements";

        return result;
    }


    /// <summary>
    /// Zero until Interprete or GetAllRecords has created RecordList.
    /// </summary>
    public int GetTotalRecordCount()
    {
        if (RecordList != null)
        {
            return RecordList.Count;
        }


        return 0;
    }



    /// <summary>
    /// Get all records of the given content-type
    /// </summary>
    /// <param name="pContentType"></param>
    /// <returns></returns>
    public P1P2BasedRecordList GetRecordsByType(P2ContentType pContentType)
    {
        // RecordList must exist, so Interprete or GetAllRecords has to run first.
        return RecordList.GetRecordsByContentType(pContentType);
    }


    /// <summary>
    /// Get all records, indexed and ordered by their occurence in the files
    /// </summary>
    /// <returns></returns>
    public P1P2BasedRecordList GetAllRecords()
    {
        // Creates an empty list on demand so callers never get null; the next Interprete replaces
        // it.
        if (RecordList == null)
        {
            RecordList = new P1P2BasedRecordList();
        }
        
        return RecordList;
    }
    
}
