/*
 * Drives the file-based exchange with a TSE mounted as a drive. It names a fixed set of files,
 * writes commands into the communication file and polls that file until the device replaces the
 * command with a result. It also reads info and storage files. Every write, and each read that
 * ends a command or fetches info, is appended to Log, which is created on first use. WriteCommand
 * calls itself to fetch a response when the device reports one is ready.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using BribeLix.FileInterpreter;
using CytaNex.Helper.ByteList;

using BribeLix.Helper;
using CytaNex.Helper;
using BribeLix.FileInterpreter.WormInfo.Data;

namespace BribeLix.Files
{
    public class SBFileList : List<SBFile>
    {

        public FileCommunicationLog Log { get; set; }

        public SBFileList(string pDriveLetter)
        {
            if(string.IsNullOrEmpty(pDriveLetter))
            {
                throw new ArgumentException();
            }

            // The drive string is prefixed as given, so it must end with a separator: E:\ gives
            // E:\TSE_INFO.DAT. The list starts with nine files in this order: the info file,
            // TSE_TAR.001 to TSE_TAR.007, then TSE_COMM.DAT.
            var info = new SBFile(pDriveLetter + @"TSE_INFO.DAT", SBFileType.TSEInfo);
            Add(info);
            for (int i = 1; i <= 7; i++)
            {
                var fileName = pDriveLetter + @"TSE_TAR.00" + i.ToString();
                Add(new SBFile(fileName, SBFileType.TSEStorage));
            }
            var comFileName = pDriveLetter + @"TSE_COMM.DAT";
            Add(new SBFile(comFileName, SBFileType.TSECommunication));
        }

        /// <summary>
        /// creates/extends the internal log with a read entry
        /// </summary>
        private void LogEntryRead(SBFile pFile, ByteList pContent, string pNotes = "")
        {
            if (pFile == null)
            {
                return;
            }
            // Log stays null until the first logged read or write.
            if (Log == null)
            {
                Log = new FileCommunicationLog();
            }
            Log.AddReadEntry(pContent, pFile.FileType, pNotes);
        }


        /// <summary>
        /// creates/extends the internal log with a write entry
        /// </summary>
        private void LogEntryWrite(SBFile pFile, ByteList pContent, string pNotes = "")
        {
            if (pFile == null)
            {
                return;
            }
            if (Log == null)
            {
                Log = new FileCommunicationLog();
            }
            Log.AddWriteEntry(pContent, pFile.FileType, pNotes);
        }

        public List<SBFile> GetFilesByType(SBFileType pType)
        {
            var ret = new List<SBFile>();
            foreach (var iFile in this)
            {
                if (iFile == null)
                {
                    continue;
                }
                if (iFile.FileType == pType)
                {
                    ret.Add(iFile);
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns the first match in list order, so for TSEStorage this is TSE_TAR.001; returns
        /// null when nothing matches.
        /// </summary>
        public SBFile GetFileByType(SBFileType pType)
        {
            foreach (var iFile in this)
            {
                if (iFile == null)
                {
                    continue;
                }
                if (iFile.FileType == pType)
                {
                    return iFile;
                }
            }
            return null;
        }

        /// <summary>
        /// reads the content of all files of pFileType. On each of them, pBytesToRead is taken
        /// from pOffset on.
        /// </summary>
        public ByteList ReadFileContent(SBFileType pFileType, long pOffset, int pBytesToRead)
        {
            ByteList ret = new ByteList();
            var files = GetFilesByType(pFileType);
            if (files != null)
            {
                foreach (var iFile in files)
                {
                    // With a count, each file is read up to pOffset plus pBytesToRead before
                    // GetBytesByOffset narrows it: offset 512 with count 256 reads the first 768
                    // bytes.
                    if (iFile != null)
                    {
                        // With pBytesToRead 0 each file is read from pOffset to its end; results are
                        // concatenated in list order, so storage files come out 001 to 007.
                        var read = iFile.ReadFromFile(pBytesToRead > 0 ? (int)pOffset + pBytesToRead : 0)?.GetBytesByOffset((int)pOffset, pBytesToRead);
                        if (read != null)
                        {
                            ret.AddRange(read);
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// writes the given command to the communication file
        /// </summary>
        public SwissbitResponse WriteCommand(SwissbitCommand pCommand, string pLogNotes = "")
        {
            if (pCommand == null)
            {
                throw new ArgumentNullException();
            }
            SBFile file = GetFileByType(SBFileType.TSECommunication);
            if (file == null)
            {
                throw new Exception("CommunicationFile not found");
            }

            // The command is finalized before it is stored and written, so the bytes written,
            // logged and later compared against are the finalized ones.
            pCommand.FinalizeCommand();
            file.PlainContent = pCommand;

            // Notes chain across fetches: a command named X gives X, then X.ResponseReadyToFetch,
            // and the fetch call appends .FetchResponse and then its own result code.
            if (String.IsNullOrEmpty(pLogNotes))
            {
                pLogNotes = pCommand.Name;
            }
            else
            {
                pLogNotes = pLogNotes + "." + pCommand.Name;
            }

            file.WriteToFile(pCommand);
            LogEntryWrite(file, pCommand, pLogNotes);

            // The 60-second limit counts from this write; a fetch restarts it, because the
            // recursive call takes its own start time.
            var now = DateTime.Now;
            SwissbitResponse resp = null;
            while (true)
            {
                //Timeout
                if ((DateTime.Now - now).TotalSeconds > 60)
                {
                    throw new Exception("Timed out");
                }


                // The loop polls without pausing; each pass rereads the whole file and parses it
                // before checking whether the device has answered.
                var content = file.ReadFromFile();
                resp = Response2SwissbitResponse.Convert(content);

                // Content still equal to the command means the device has not replaced it yet, so
                // polling goes on and resp is not used.
                if (content != null && content.Equals(file.PlainContent))
                {
                    continue;
                }
                if (resp == null)
                {
                    throw new InvalidOperationException("Response could not be read");
                }
                // An unknown result code aborts at once. When the directory fails the volume
                // check, the German message gains an extra question asking whether this really is
                // a Swissbit TSE.
                if (resp.ResultCode == ResultCodeEnum.Unknown)
                {
                    var errorMessage = "Unerwartete oder keine Antwort der TSE";

                    var directory = file.AsFileInfo.DirectoryName;
                    if (!String.IsNullOrEmpty(directory))
                    {
                        if (!SwissbitTSEDetector.IsSwissbitTSE(directory))
                        {
                            errorMessage += ". Ist dies wirklich eine Swissbit TSE?";
                        }
                    }
                    
                    throw new TSEUnexpectedResponseException(errorMessage);
                }
                // CommandPending is neither logged nor returned, and the loop reads again; only a
                // final result is logged, with its code appended to the notes.
                if (resp.ResultCode != ResultCodeEnum.CommandPending)
                {
                    pLogNotes = pLogNotes + "." + resp.ResultCode.ToString();
                    LogEntryRead(file, content, pLogNotes);

                    if (resp.ResultCode == ResultCodeEnum.ResponseReadyToFetch)
                    {
                        // The follow-up command goes through this same method, so the fetched
                        // response, not this one, is returned.
                        var next = new SwissbitCommand(131, 0, "FetchResponse");
                        return this.WriteCommand(next, pLogNotes);
                    }
                    else
                    {
                        // Completed and any other final result code end polling and are returned.
                        break;
                    }
                }
            }
            return resp;
        }

        /// <summary>
        /// writes processdata to the file containing such data
        /// </summary>
        public void WriteProcessData(int pOffset, ByteList pProcessData)
        {
            if(pProcessData == null)
            {
                throw new ArgumentNullException(nameof(pProcessData));
            }

            // Process data goes to the first storage file in the list, which is TSE_TAR.001 as
            // built by the constructor.
            var pdFile = GetFileByType(SBFileType.TSEStorage);
            if (pdFile == null || pdFile.AsFileInfo == null)
            {
                throw new Exception();
            }

            // OpenOrCreate does not truncate, so bytes outside the written range stay as they
            // were, and writing past the end grows the file.
            using (Stream fs = new FileStream(pdFile.AsFileInfo.FullName, FileMode.OpenOrCreate))
            {
                fs.Seek(pOffset, SeekOrigin.Begin);
                fs.Write(pProcessData.ToArray(), 0, pProcessData.Count);
            }

            LogEntryWrite(pdFile, pProcessData, "Writing processData");
        }

        /// <summary>
        /// reads from file that are of type pType, pBytesToRead from the file.
        /// Will not return a concatenated content, but the first file if more are present
        /// </summary>
        public ByteList ReadFromFile(SBFileType pType, int pBytesToRead)
        {
            ByteList bytes = new ByteList();
            var file = GetFileByType(pType);
            if (file != null)
            {
                // A count of 0 reads the whole file, as in SBFile.ReadFromFile.
                bytes = file.ReadFromFile(pBytesToRead);
            }
            // When no file of pType exists, the empty list is returned and LogEntryRead skips
            // logging because the file is null.
            LogEntryRead(file, bytes, "ReadInfo");
            return bytes;
        }

    }
}
