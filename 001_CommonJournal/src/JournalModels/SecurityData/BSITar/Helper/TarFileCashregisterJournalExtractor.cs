/*
 * Pulls cash-register electronic journals out of a BSI TAR archive and writes them as
 * manufacturer-specific journal files. Extract reads the archive one chunk at a time through a
 * TarContainerInterpreter and turns each chunk into log messages. ExtractAsByteList then groups
 * receipt process data by manufacturer and client. LogMessagesToCashregisterJournalFiles appends
 * each group to a file whose name and folder depend on the manufacturer. Because every chunk
 * appends to the same files, a client's data spread over several chunks ends up in one file.
 * Interpreter status changes are forwarded as progress steps of this extractor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Common_Journal.Enumerals_Converter;
using Common_Journal.General;
using Common_Journal.General.Enumerals;
using Common_Journal.General.StatusReporting;
using Common_Journal.Helper.TSERepair.RepairChain.Journal.Helper;
using CytaNex.Helper.ByteList;
using CytaNex.LogMessages;
using CytaNex.LogMessages.Meta;
using CytaNex.LogMessages.ApplicationData.Transaction;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.General;
using CytaNex.LogMessages.Helper;
using Manufacturer = Common_Journal.General.Enumerals.Manufacturer;

namespace Common_Journal.JournalModels.SecurityData.BSITar.Helper
{
  public class TarFileCashregisterJournalExtractor : AStatusReportingComponent
  {
    /// <summary>
    /// Byte markers that identify a manufacturer's data inside receipt plain content; they are
    /// detected and then stripped before writing.
    /// </summary>
    private static readonly ByteList IXNOVIKPrefix = new ByteList { 0x45, 0x58, 0x52, 0x45, 0x44, 0x5F };
    private static readonly ByteList EJALLPrefix = new ByteList { 0x45, 0x4A, 0x41, 0x4C, 0x4C, 0x5F };

    private int ChunkSize { get; }
    private TarContainerInterpreter TarInterpreter { get; set; }

    public TarFileCashregisterJournalExtractor(int pChunkSize = 10000)
    {
      ChunkSize = pChunkSize;
      TarInterpreter = new TarContainerInterpreter(ChunkSize);
      TarInterpreter.StatusChanged += InterpreterStatusChangedJHandler;
    }

    /// <summary>
    /// Each interpreter status change moves this extractor's main progress on by one step.
    /// </summary>
    private void InterpreterStatusChangedJHandler(object pSender, StatusChangedEventArgs pStatusChangedEventArgs)
    {
      ReportProgress();
    }

    /// <summary>
    /// Groups invoice process data by manufacturer and client into one byte buffer per key, e.g.
    /// "Sam4s_" plus the client ID. Only transaction log entries of receipt process data whose
    /// plain content carries a known marker are taken; everything else is skipped without error.
    /// Returns an empty dictionary for null input.
    /// </summary>
    private static Dictionary<string, ByteList> ExtractAsByteList(CytaNex.LogMessages.LogMessages pLogMessages)
    {
      var retListDict = new Dictionary<string, ByteList>();
      if (pLogMessages != null)
      {
        foreach (var logMessage in pLogMessages)
        {

          if (logMessage != null && logMessage.ApplicationData != null && logMessage.ApplicationData.CertifiedDataType == CertifiedDataType.LogTra)
          {
            if (logMessage.ApplicationData.CertifiedData is CertifiedDataTransaction)
            {
              var logMessageData = logMessage.ApplicationData.CertifiedData as CertifiedDataTransaction;
              if (logMessageData != null && logMessageData.ProcessData != null  
                                         && logMessageData.ProcessData.PlainContent != null                                         
                                         && logMessageData.ProcessDataType != null
                                         && logMessageData.ProcessDataType.AsEnum == AoProcessDataType.Kassenbeleg)
              {
                var processDataBytes = logMessageData.ProcessData.PlainContent;
                if (processDataBytes.Count > 0)
                {
                  // The manufacturer must be found before the marker is removed below. The key is
                  // the enum name plus the client ID, so GetManufacturerByPrefix(string) can
                  // recover the manufacturer from it later.
                  var manufacturer = GetManufacturerByPrefix(processDataBytes);
                  if (manufacturer != Manufacturer.Unknown)
                  {
                    var concatKey = manufacturer.ToString() + "_" + logMessageData.ClientID;
                    if (!string.IsNullOrEmpty(concatKey))
                    {
                      if (!retListDict.ContainsKey(concatKey))
                      {
                        retListDict.Add(concatKey, new ByteList());
                      }

                      var currentBytesList = retListDict[concatKey];
                      if (currentBytesList == null)
                      {
                        currentBytesList = new ByteList();
                      }
                      // This removes both markers from the log message's own PlainContent list
                      // before appending it to the group buffer.
                      RemoveManufacturerPrefix(processDataBytes);                      
                      currentBytesList.Add(processDataBytes);                                         
                    }
                  }
                }
              }
            }
          }
        }
      }
      return retListDict;
    }

    private static void RemoveManufacturerPrefix(ByteList pData)
    {
      if (pData == null)
      {
        return;
      }
      pData.Remove(IXNOVIKPrefix);
      pData.Remove(EJALLPrefix);
    }


    private static FileInfo WriteBytesToFile(string pFileName, ByteList pBytes)
    {
      var retFileInfo = new FileInfo(pFileName);
      if (retFileInfo.Directory != null && !retFileInfo.Directory.Exists)
      {
        Directory.CreateDirectory(retFileInfo.Directory.FullName);
      }
      FileHelper.AppendBytesToFile(pFileName, pBytes.ToArray());
      return retFileInfo;
    }
    

    /// <summary>
    /// The key is matched for a model name; a key with neither name gives "", which places Sampos
    /// files directly under the target folder.
    /// </summary>
    private static string GetModelFromSerial(string pSerial)
    {
      if (pSerial.Contains("ECR120"))
      {
        return "ECR120";
      }
      if (pSerial.Contains("ECR220"))
      {
        return "ECR220";
      }
      return "";
    }
    
    /// <summary>
    /// Reads the part of a group key before the first '_' and compares it case-insensitively with
    /// the two enum names written by ExtractAsByteList.
    /// </summary>
    private static Manufacturer GetManufacturerByPrefix(string pDataPrefix)
    {
      if (!string.IsNullOrEmpty(pDataPrefix))
      {
        var passedManufacturerString = pDataPrefix.Split('_').First();
        if (!string.IsNullOrEmpty(passedManufacturerString))
        {
          if (passedManufacturerString.ToLower() == "sampos")
          {
            return Manufacturer.Sampos;
          }
          if (passedManufacturerString.ToLower() == "sam4s")
          {
            return Manufacturer.Sam4s;
          }
        }
      }
      return Manufacturer.Unknown;
    }

    /// <summary>
    /// IXNOVIKPrefix is checked first, so data containing both markers counts as Sampos.
    /// </summary>
    private static Manufacturer GetManufacturerByPrefix(ByteList pBytes)
    {
      if (pBytes != null)
      {
        if (pBytes.Contains(IXNOVIKPrefix))
        {
          return Manufacturer.Sampos;
        }
        if (pBytes.Contains(EJALLPrefix))
        {
          return Manufacturer.Sam4s;
        }
      }
      return Manufacturer.Unknown;
    }

    private static string GetTempPath()
    {
      return Path.Combine(Path.GetTempPath(), "ExtractedJournals") + Path.DirectorySeparatorChar;
    }

    /// <summary>
    /// With no target directory, files go into an "ExtractedJournals" folder under the system temp
    /// path. Groups with no bytes are skipped, and each written file is returned once per call.
    /// </summary>
    private static FileInfoList LogMessagesToCashregisterJournalFiles(CytaNex.LogMessages.LogMessages pLogMessages, DirectoryInfo pTargetDir = null)
    {
      var retList = new FileInfoList();

      var dataTempDir= GetTempPath();
      if (pTargetDir != null)
      {
        dataTempDir = pTargetDir.FullName;
      }

      var journalDataRelation = ExtractAsByteList(pLogMessages);

      if (journalDataRelation != null)
      {
        foreach (var journalDataEntry in journalDataRelation)
        {
          var journalSerial = journalDataEntry.Key;
          var journalBytes = journalDataEntry.Value;
          if (journalBytes != null && journalBytes.Count >= 1)
          {
            var journalManufacturer = GetManufacturerByPrefix(journalSerial);
            var journalFilename = GetFilenameBySerial(journalManufacturer, journalSerial);

            // Sampos journals go to <target>\<model>\<key>\0\IXNOVIK_<key>.ej; other manufacturers
            // go flat into the target folder.
            if (journalManufacturer == Manufacturer.Sampos)
            {
              // For key "Sampos_ECR120x", this gives <target>\ECR120\IXNOVIK_Sampos_ECR120x.ej;
              // only its directory is used to build the final path below.
              var folderModel = Path.Combine(GetModelFromSerial(journalSerial), journalFilename);
              var dirAndFileInfo = new FileInfo(Path.Combine(dataTempDir, folderModel));
              if (dirAndFileInfo.Directory == null)
              {
                throw new Exception("internal exception");
              }

              journalFilename = Path.Combine(dirAndFileInfo.Directory.FullName, journalSerial, "0", journalFilename);              
              // The key contains a client ID taken from the log data. Paths that resolve outside
              // the target folder, for example through separators or "..", are skipped instead of
              // written.
              if (!IsInsideDirectory(dataTempDir, journalFilename))
              {
                continue;
              }
              retList.Add(WriteBytesToFile(journalFilename, journalBytes));              
            }
            else if (!string.IsNullOrEmpty(journalFilename))
            {
              var targetFilename = Path.Combine(dataTempDir, journalFilename);
              if (!IsInsideDirectory(dataTempDir, targetFilename))
              {
                continue;
              }
              var fileInfo = WriteBytesToFile(targetFilename, journalBytes);
              retList.Add(fileInfo);
            }
          }
        }
      }
      return retList;
    }

    private static bool IsInsideDirectory(string pBaseDir, string pPath)
    {
      // The trailing separator stops a sibling folder that shares the base name as a prefix from
      // counting as inside.
      var baseFull = Path.GetFullPath(pBaseDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
      var pathFull = Path.GetFullPath(pPath);
      return pathFull.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
    }

    private static string GetFilenameBySerial(Manufacturer pManufacturer, string pSerial)
    {
      var retFilename = "";
      switch (pManufacturer)
      {
        case Manufacturer.Sam4s:
          retFilename += "EJALL_";
          if (!string.IsNullOrEmpty(pSerial))
          {
            retFilename += pSerial + ".dat";
          }
          break;
        case Manufacturer.Sampos:
          retFilename += "IXNOVIK_";
          if (!string.IsNullOrEmpty(pSerial))
          {
            retFilename += pSerial + ".ej";
          }
          break;
        default:
          throw new NotImplementedException();      //should not happen! so don't change this!
      }
      return retFilename;
    }

    /// <summary>
    /// Both arguments are required. The target folder is deleted first, and any failure is ignored,
    /// because files are only ever appended to. Output left from an earlier run would otherwise
    /// stay inside the new journals.
    /// </summary>
    public FileInfoList Extract(FileInfo pTarFile, DirectoryInfo pTargetDir)
    {
      if (pTarFile == null)
      {
        throw new ArgumentNullException();
      }
      if (pTargetDir == null)
      {
        throw new ArgumentNullException();
      }

      var retList = new FileInfoList();
      try
      {
        //clear old stuff
        if (pTargetDir.Exists)
        {
          pTargetDir.Delete(true);
        }
      }
      catch (Exception)
      {
      }

      var chunkCount = TarInterpreter.GetChunkCount(pTarFile);
      StartProcess("Extracting journal-data", chunkCount);
      // Runs chunk indexes 0 through chunkCount inclusive; an index past the last entry reads
      // through the archive and returns no log messages.
      for (int i = 0; i <= chunkCount; i++)
      {
        ReportProgress();

        var logMessages = TarInterpreter.InterpretChunk(i, pTarFile).GetLogMessages();
        var journalFiles = LogMessagesToCashregisterJournalFiles(logMessages, pTargetDir);
        if (journalFiles != null && journalFiles.Count > 0)
        {
          // The same journal file can be appended to by several chunks; AddIfNotExists keeps it
          // listed only once.
          retList.AddIfNotExists(journalFiles);
        }        
      }
      EndProcess();
      return retList;
    }

    private void EndProcess()
    {
      ReportProcessEnded();
    }

    private void ReportProgress()
    {
      ReportMainProgress(1);
    }

    private void StartProcess(string pExtractingJournalData, int pChunkCount)
    {
      InitMainProcess(pExtractingJournalData, pChunkCount);
    }
  }
}
