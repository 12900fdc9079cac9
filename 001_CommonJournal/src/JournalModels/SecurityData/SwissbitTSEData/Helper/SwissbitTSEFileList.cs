/*
 * Keeps the files a Swissbit TSE exposes (one info file, seven TAR storage files and one
 * communication file) as typed SBFile entries and drives the device through them. Files are
 * recognised only by exact file name against a fixed table, and unknown names are dropped when
 * FileInfo objects are added. Commands are exchanged by writing to the communication file and
 * polling it until a final result code appears; a ready response is fetched with a follow-up
 * command. Process data goes to the first storage file at a given offset, and reads can target one
 * file or concatenate all files of a type. Command traffic, process-data writes and ReadFromFile
 * calls are recorded in a communication log that is created on first use.
 */
using CytaNex.Helper.ByteList;
using Common_Journal.General;
using BribeLix.FileInterpreter;
using BribeLix.FileInterpreter.WormInfo.Data;
using BribeLix.FileInterpreter.WormInfo;
using BribeLix.Files;
using BribeLix.Helper;
using BribeLix;
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;

namespace Common_Journal.JournalModels.SecurityData.SwissbitTSEData.Helper
{
    public class SwissbitTSEFileList : List<SBFile>
    {
        /// <summary>
        /// Stays null until the first read or write on an existing file is logged, then is created
        /// on demand.
        /// </summary>
        public FileCommunicationLog Log { get; set; }

        /// <summary>
        /// Each FileInfo goes through the filtering Add overload, so files whose names are not in
        /// the Swissbit table are silently skipped.
        /// </summary>
        public SwissbitTSEFileList(FileInfoList pFiles)
        {
            foreach (FileInfo info in pFiles)
            {
                this.Add(info);
            }
        }

        /// <summary>
        /// This is the default way to work with a swissbitPath 
        /// </summary>
        public SwissbitTSEFileList(string pDriveLetter)
        {
            // Null or empty input throws; the letter is prefixed with no separator added, so it
            // must carry its own, e.g. "E:\" gives "E:\TSE_INFO.DAT".
            if (string.IsNullOrEmpty(pDriveLetter))
            {
                throw new ArgumentException();
            }

            //Add Infofile
            string tInfoPath = pDriveLetter + "TSE_INFO.DAT";
            SBFile infoFile = new SBFile(tInfoPath, SBFileType.TSEInfo);
            // The order is info file, then TAR 001 to 007, then the communication file, and
            // GetFileByType returns the first match in this order.
            this.Add(infoFile);

            //Add TarFiles
            for (int i = 1; i <= 7; i++)
            {
                // The loop yields TSE_TAR.001 through TSE_TAR.007; the literal "00" prefix gives
                // these names only while i is a single digit.
                string tTarPath = pDriveLetter + $"TSE_TAR.00{i}";
                this.Add(new SBFile(tTarPath, SBFileType.TSEStorage));
            }

            //Add CommFile
            string tCommPath = pDriveLetter + "TSE_COMM.DAT";
            this.Add(new SBFile(tCommPath, SBFileType.TSECommunication));
        }

        /// <summary>
        /// Lets GetFilesByType start from an empty list without touching any drive.
        /// </summary>
        private SwissbitTSEFileList()
        {

        }

        /// <summary>
        /// Writes a command to the swissbitRootFolder, waits for actual parsing if nescesarry and returns the response
        /// </summary>
        public SwissbitResponse WriteCommand(SwissbitCommand pCommand, string pLogNotes = "")
        {
            if (pCommand == null)
                throw new ArgumentNullException();

            //Find CommunicationFile
            SBFile commFile = this.GetFileByType(SBFileType.TSECommunication);
            if (commFile == null)
            {
                throw new Exception("CommunicationFile not found");
            }

            //Write Command
            pCommand.FinalizeCommand();
            // PlainContent is set to the command so that the polling loop can recognise content
            // that is still unchanged.
            commFile.PlainContent = pCommand;
            // Notes build up across fetches: notes "Init" with command "Sign" become "Init.Sign",
            // and the fetch call later logs "Init.Sign.ResponseReadyToFetch.FetchResponse".
            if (string.IsNullOrEmpty(pLogNotes))
            {
                pLogNotes = pCommand.Name;
            }
            else
            {
                pLogNotes = pLogNotes + "." + pCommand.Name;
            }

            commFile.WriteToFile(pCommand);
            LogEntryWrite(commFile, pCommand, pLogNotes);

            //Wait for execution of reading command
            DateTime tStart = DateTime.Now;

            SwissbitResponse tResponse;
            ByteList tRead;
            while (true)
            {
                // The 60-second limit runs from the start of this call; the fetch issued below
                // starts its own limit.
                if ((DateTime.Now - tStart).TotalSeconds > 60)
                {
                    throw new Exception("Timed out");
                }

                // The file is reread and converted on every pass, before the code checks whether
                // anything has changed.
                tRead = commFile.ReadFromFile(0);
                tResponse = Response2SwissbitResponse.Convert(tRead);

                //ByteList need to change do not react to first filepresent byte
                if (tRead == commFile.PlainContent)
                {
                    // Content still equal to what was just written means the device has not
                    // answered yet, so polling goes on.
                    continue;
                }

                // Once the content differs, a response that cannot be converted aborts the call
                // with InvalidOperationException.
                if (tResponse == null)
                {
                    throw new InvalidOperationException();
                }

                // CommandPending keeps polling; any other code has its name appended to the notes
                // and is logged before being acted on.
                if (tResponse.ResultCode == ResultCodeEnum.CommandPending)
                {
                    continue;
                }
                else
                {
                    pLogNotes = pLogNotes + "." + tResponse.ResultCode.ToString();
                    LogEntryRead(commFile, tRead, pLogNotes);

                    if (tResponse.ResultCode == ResultCodeEnum.ResponseReadyToFetch)
                    {
                        //write FetchCommand
                        SwissbitCommand tCommand = new SwissbitCommand(0x83, 0x00, "FetchResponse");
                        // Sends command 0x83 with 0x00 and returns that call's result, so the
                        // caller gets the fetched response rather than this status.
                        return WriteCommand(tCommand, pLogNotes);
                    }
                    else if (tResponse.ResultCode == ResultCodeEnum.Unknown)
                    {
                        // Unknown ends the loop and this response is returned; any other final
                        // code is logged and polling continues until the code changes or the
                        // timeout hits.
                        break;
                    }
                    else
                    {
                        //no break, wait until finished
                    }
                }
            }

            return tResponse;
        }

        public void WriteProcessData(int pOffset, ByteList pProcessData)
        {
            if (pProcessData == null)
            {
                throw new ArgumentNullException(nameof(pProcessData));
            }

            // Only the first storage file in list order receives the data, e.g. TSE_TAR.001 for a
            // list built from a drive letter.
            SBFile tarFile = this.GetFileByType(SBFileType.TSEStorage);
            if (tarFile == null || tarFile.AsFileInfo == null)
            {
                throw new Exception();
            }

            // OpenOrCreate does not truncate, so bytes outside the written range keep their
            // previous values.
            using (Stream stream = new FileStream(tarFile.AsFileInfo.FullName, FileMode.OpenOrCreate))
            {
                stream.Seek(pOffset, SeekOrigin.Begin);
                stream.Write(pProcessData.ToArray(), 0, pProcessData.Count);
            }

            LogEntryWrite(tarFile, pProcessData, "Writing processData");
        }

        public new void Add(FileInfo pInfo)
        {
            // Builds an SBFile typed from the name table; files the table does not know are
            // ignored rather than rejected.
            if (IsSwissbitFile(pInfo))
            {
                SBFileType tType = GetTypeOfFile(pInfo);
                SBFile tFile = new SBFile(pInfo, tType);
                this.Add(tFile);
            }
        }

        private static Dictionary<SBFileType, List<string>> GetFileDefinitions()
        {
            // Rebuilt on every call; each type maps to its exact file names, with seven names for
            // the storage type.
            Dictionary<SBFileType, List<string>> tFileDefinitions = new Dictionary<SBFileType, List<string>>
            {
                { SBFileType.TSECommunication, new List<string>() },
                { SBFileType.TSEInfo, new List<string>() },
                { SBFileType.TSEStorage, new List<string>() },
            };

            tFileDefinitions[SBFileType.TSEInfo].Add("TSE_INFO.DAT");
            tFileDefinitions[SBFileType.TSECommunication].Add("TSE_COMM.DAT");

            for (int i = 1; i <= 7; i++)
            {
                string tTarfileName = $"TSE_TAR.00{i}";
                tFileDefinitions[SBFileType.TSEStorage].Add(tTarfileName);
            }
            return tFileDefinitions;
        }

        private SBFileType GetTypeOfFile(FileInfo pInfo)
        {
            if (pInfo == null)
            {
                throw new ArgumentNullException();
            }

            Dictionary<SBFileType, List<string>> tFileDefinitions = GetFileDefinitions();

            foreach (KeyValuePair<SBFileType, List<string>> tFileDefinition in tFileDefinitions)
            {
                SBFileType tPropabilityType = tFileDefinition.Key;

                // Only the bare file name is compared, with ordinary string equality, so the
                // directory is ignored but case must match.
                if (tFileDefinition.Value.Contains(pInfo.Name))
                {
                    return tPropabilityType;
                }
            }

            // An unknown name throws, which IsSwissbitFile turns into false.
            throw new NotSupportedException();
        }

        public ByteList ReadFromFile(SBFileType pType, int pBytesToRead)
        {
            ByteList content = new ByteList();

            SBFile tFile = GetFileByType(pType);
            // When no file of the type exists, an empty ByteList is returned and nothing is
            // logged, since LogEntryRead ignores a null file.
            if (tFile != null)
            {
                content = tFile.ReadFromFile(pBytesToRead);
            }

            LogEntryRead(tFile, content, "ReadInfo");
            return content;
        }

        private bool IsSwissbitFile(FileInfo pInfo)
        {
            try
            {
                // Any exception, including the null check in GetTypeOfFile, counts as not being a
                // Swissbit file.
                GetTypeOfFile(pInfo);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public SwissbitTSEFileList GetFilesByType(SBFileType pType)
        {
            SwissbitTSEFileList tResultList = new SwissbitTSEFileList();
            foreach (SBFile tFile in this)
            {
                if (tFile == null)
                {
                    continue;
                }

                if (tFile.FileType == pType)
                {
                    tResultList.Add(tFile);
                }
            }
            return tResultList;
        }

        /// <summary>
        /// Reads each file of the type from pOffset on and concatenates the results.
        /// </summary>
        public ByteList ReadFileContent(SBFileType pFileType, long pOffset, int pBytesToRead)
        {
            ByteList tResultList = new ByteList();
            SwissbitTSEFileList tFiles = GetFilesByType(pFileType);
            if (tFiles != null)
            {
                foreach (SBFile tFile in tFiles)
                {
                    if (tFile == null)
                    {
                        continue;
                    }

                    // Example: offset 512 and 100 bytes reads 612 bytes from each file and asks
                    // GetBytesByOffset for 100 bytes at offset 512; with 0 or fewer bytes
                    // requested, 0 is passed to ReadFromFile.
                    ByteList tContent = tFile.ReadFromFile(pBytesToRead > 0 ? (int)pOffset + pBytesToRead : 0)?.GetBytesByOffset((int)pOffset, pBytesToRead);
                    if (tContent != null)
                    {
                        // Slices are appended in list order, so the result is the per-file pieces
                        // back to back.
                        tResultList.AddRange(tContent);
                    }
                }
            }
            return tResultList;
        }

        /// <summary>
        /// Returns the first non-null entry of that type in list order, or null when there is none.
        /// </summary>
        public SBFile GetFileByType(SBFileType pType)
        {
            foreach (SBFile file in this)
            {
                if (file == null)
                {
                    continue;
                }

                if (file.FileType == pType)
                {
                    return file;
                }
            }
            return null;
        }

        private void LogEntryRead(SBFile pFile, ByteList pContent, string pNotes = "")
        {
            if (pFile == null)
            {
                return;
            }

            if (this.Log == null)
                this.Log = new FileCommunicationLog();

            this.Log.AddReadEntry(pContent, pFile.FileType, pNotes);
        }

        private void LogEntryWrite(SBFile pFile, ByteList pContent, string pNotes = "")
        {
            if (pFile == null)
            {
                return;
            }

            if (this.Log == null)
                Log = new FileCommunicationLog();

            Log.AddWriteEntry(pContent, pFile.FileType, pNotes);
        }

        public FileInfoList ToFileInfoList()
        {
            FileInfoList fileInfoList = new FileInfoList();
            foreach (SBFile file in this)
            {
                fileInfoList.Add(file.AsFileInfo);
            }

            return fileInfoList;
        }
    }
}
