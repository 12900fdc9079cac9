/*
 * Reads tar archives entry by entry with SharpZipLib, either to count entries or to load a range
 * of them into memory as TarContainerFile objects. Large archives are split into chunks of
 * ChunkSize entries. GetChunkCount and InterpretChunk turn a chunk number into a start and end
 * index for Interpret. Both passes stream the archive from the start, and both report progress
 * through the inherited status-reporting methods.
 */
using System;
using System.IO;
using CytaNex.Helper.ByteList;
using CytaNex.Helper.TarContainer;
using CytaNex.LogMessages.Helper;
using Common_Journal.General.StatusReporting;
using ICSharpCode.SharpZipLib.Tar;

namespace Common_Journal.JournalModels.SecurityData.BSITar.Helper
{
  public class TarContainerInterpreter : AStatusReportingComponent
  {
    private int ChunkSize { get; set; }

    public TarContainerInterpreter(int pChunkSize = 10000)
    {
      ChunkSize = pChunkSize;
    }
    
    /// <summary>
    /// Counts entries by reading every header; a null file gives 0. Progress is measured in bytes,
    /// starting from the file length and moving on by each entry's size.
    /// </summary>
    public int GetFileCount(FileInfo pTarFile)
    {
      if (pTarFile == null)
      {
        return 0;
      }
      StartProcess("Getting fileCount of "+pTarFile.Name, pTarFile.Length);
      using (var fileStream = new FileStream(pTarFile.FullName, FileMode.Open, FileAccess.Read))
      {
        var tarIn = new TarInputStream(fileStream);
        var i = 0;
        var failed = 0;
        while(true)
        {
          TarEntry tarOutputEntry = null;
          try
          {
            tarOutputEntry = tarIn.GetNextEntry();
          }
          catch (Exception)
          {
            // A header that cannot be read is skipped and reported as one 512-byte tar block so
            // progress still moves on; more failures than the file has blocks end the count.
            ReportProgress(512);   //block-size
            if (++failed > pTarFile.Length / 512)
            {
              break;
            }
            continue;
          }
          if (tarOutputEntry == null)
          {
            break;
          }
          i++;
          ReportProgress((int) tarOutputEntry.Size);
        }
        tarIn.Close();

        EndProcess();
        return i;
      }
    }
    
    private void EndProcess()
    {
      ReportProcessEnded();
    }

    private void ReportProgress(int pP0, bool pB = false)
    {
      ReportMainProgress(pP0);
    }

    private void StartProcess(string pGettingFilecountOf, long pTarFileLength)
    {
      InitMainProcess(pGettingFilecountOf, (int) pTarFileLength);
    }

    /// <summary>
    /// Takes entries whose running index lies in (pStartIndex, pEndIndex], counting from 1. With
    /// start 10000 and end 20000, entries 10001 to 20000 are loaded. An end of 0 means "up to the
    /// last entry", but the start check runs first, so a start above 0 with end 0 throws.
    /// </summary>
    public TarContainerFileList Interpret(FileInfo pFile, long pStartIndex = 0, long pEndIndex = 0)
    {
      if (pFile == null)
      {
        return null;
      }
      if (pStartIndex > pEndIndex)
      {
        throw new ArgumentException();
      }
      if (pEndIndex == 0)
      {
        pEndIndex = GetFileCount(pFile);
      }

      var endIndexplusStart = pEndIndex - pStartIndex;
      StartProcess("Interpreting " + endIndexplusStart.ToString() + " entries", (int) endIndexplusStart);
      var ret = new TarContainerFileList();

      using (var fileStream = new FileStream(pFile.FullName, FileMode.Open, FileAccess.Read))
      {
        var tarIn = new TarInputStream(fileStream);                
        var i = 0;
        while(true)
        {
          // The index also moves on for headers that fail to read and for directories, so those
          // still use up positions in the range.
          i++;
          TarEntry tarOutputEntry = null;
          try
          {
            tarOutputEntry = tarIn.GetNextEntry();
          }
          catch (Exception)
          {
            if (i > pEndIndex)
            {
              break;
            }
            continue;
          }
          // A null entry marks the end of the archive, so ranges past the last entry simply return
          // fewer items or none.
          if (tarOutputEntry == null || i > pEndIndex)
          {
            break;
          }
          if (i > pStartIndex)
          {
            if (!tarOutputEntry.IsDirectory)
            {
              ReportProgress(ret.Count, true);
              // The content must be copied now, while the stream is still on this entry; the next
              // GetNextEntry call moves past it.
              var currentData = new TarContainerFile()
              {
                Header = tarOutputEntry.TarHeader,
                Content = FetchPlainContentFromEntry(tarIn)
              };
              if (!string.IsNullOrEmpty(tarOutputEntry.Name))
              {
                // Archive names use "/", which is turned into the local separator and has any root
                // removed before parsing. Only names containing ".log" are parsed into log-message
                // metadata.
                var currentFilename = tarOutputEntry.Name.Replace(@"/", Path.DirectorySeparatorChar.ToString());
                if (Path.IsPathRooted(currentFilename))
                {
                  currentFilename = currentFilename.Substring(Path.GetPathRoot(currentFilename).Length);
                }
                if (currentFilename != null && currentFilename.Contains(".log"))
                {
                  var dataMd = LogMessageFilenameHelper.ParseFileName(currentFilename);
                  if (dataMd != null)
                  {
                    currentData.Metadata = dataMd;
                  }
                }
              }
              ret.Add(currentData);
            }
          }
        }
        tarIn.Close();
      }

      return ret;
    }

    private static ByteList FetchPlainContentFromEntry(TarInputStream pTarIn)
    {
      if (pTarIn == null)
      {
        return null;
      }
      var entryMemStream = new MemoryStream();
      pTarIn.CopyEntryContents(entryMemStream);
      return new ByteList(entryMemStream.ToArray());
    }

    public TarContainerFileList InterpretChunk(int pChunkSize, int pOffset, FileInfo pTarFile)
    {
      var endIndex = pOffset + pChunkSize;
      return this.Interpret(pTarFile, pOffset, endIndex);
    }

    /// <summary>
    /// Chunk numbers start at 0: with ChunkSize 10000, chunk 2 covers entries 20001 to 30000.
    /// </summary>
    public TarContainerFileList InterpretChunk(int pChunkNumber, FileInfo pTarFile)
    {
      var offset = ChunkSize*pChunkNumber;
      return InterpretChunk(ChunkSize, offset, pTarFile);
    }

    /// <summary>
    /// Rounds up, so 25000 entries with a chunk size of 10000 give 3 chunks.
    /// </summary>
    public int GetChunkCount(FileInfo pTarFile)
    {
      return (int)Math.Ceiling(GetFileCount(pTarFile)/(decimal) ChunkSize);
    }
  }
}
