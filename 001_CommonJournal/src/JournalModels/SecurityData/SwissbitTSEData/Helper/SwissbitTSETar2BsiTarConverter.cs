/*
 * Rebuilds one TAR archive from a Swissbit TSE's storage files by appending their raw bytes, file
 * after file, to a single output file. The public Convert reads the total TAR size from the TSE
 * info file, then copies each storage file through the private Convert. The private Convert reads
 * fixed chunks and appends them until the output reaches that size or a second all-zero chunk
 * turns up. Progress is reported through the base status-reporting component between StartProcess
 * and EndProcess. The output file is opened only for appending, so any content it already holds
 * stays in front of the copied data.
 */
using Common_Journal.General;
using Common_Journal.General.StatusReporting;
using Common_Journal.Properties;
using CytaNex.Helper.ByteList;
using log4net;
using BribeLix.FileInterpreter.WormInfo;
using BribeLix.FileInterpreter.WormInfo.Data;
using BribeLix.Files;
using System;
using System.IO;

namespace Common_Journal.JournalModels.SecurityData.SwissbitTSEData.Helper
{
    public class SwissbitTSETar2BsiTarConverter : AStatusReportingComponent
    {
        public SwissbitTSETar2BsiTarConverter(int pChunkCount = 10000)
        {
            // Chunks are whole 512-byte blocks; the default count of 10000 gives 512 * 10000 =
            // 5,120,000 bytes per read.
            this.BufferSize = 512 * pChunkCount;
        }

        private int BufferSize { get; set; }

        /// <summary>
        /// Writes the content of the swissBitTarFile to the outputFile.
        /// attention: the whole file is appended in the targetFile. Extract the files before operation if necessary.
        /// </summary>
        private FileInfo Convert(FileInfo pSwissbitTarFile, FileInfo pOutputFile, long pTargetSize = 0)
        {
            if (pOutputFile == null)
            {
                throw new ArgumentNullException();
            }

            if (pSwissbitTarFile == null)
            {
                throw new ArgumentNullException();
            }

            // A missing output directory is created before the first append.
            if (!pOutputFile.Directory.Exists)
            {
                Directory.CreateDirectory(pOutputFile.Directory.FullName);
            }

            // Counts all-zero chunks for this source file only and is never reset, so two such
            // chunks end the copy even with data chunks between them.
            int tNullByteCounter = 0;

            using (FileStream stream = new FileStream(pSwissbitTarFile.FullName, FileMode.Open))
            {
                byte[] tBuffer = new byte[this.BufferSize];

                int tPacketCount = 0;

                // Only the bytes actually read are written, so a short last read appends just
                // its own bytes.
                int tBytesRead;
                while ((tBytesRead = stream.Read(tBuffer, 0, tBuffer.Length)) > 0)
                {
                    tPacketCount++;

                    // The output is reopened in append mode for each chunk, so its Length includes
                    // bytes from earlier storage files, and the size check below counts them too.
                    using (FileStream outputStream = System.IO.File.Open(pOutputFile.FullName, FileMode.Append))
                    {
                        outputStream.Write(tBuffer, 0, tBytesRead);

                        ByteList tNewBytes = new ByteList(tBuffer);
                        if (tNewBytes.AllBytesNotSet())
                        {
                            tNullByteCounter++;
                            if (tNullByteCounter == 2)
                            {
                                break;
                            }
                        }

                        // A target of 0 turns off the size limit; otherwise the check runs after
                        // writing, e.g. with a 6,000,000 target, 5,120,000 bytes continue and
                        // 10,240,000 stop.
                        if (pTargetSize != 0)
                        {
                            if (outputStream.Length >= pTargetSize)
                            {
                                break;
                            }
                        }
                    }

                    this.ReportMainProgress(tBuffer.Length);
                }
            }

            return new FileInfo(pOutputFile.FullName);
        }

        public FileInfo Convert(FileInfoList pFiles, FileInfo pOutputFile)
        {
            // Files with names outside the Swissbit table are dropped by this constructor.
            SwissbitTSEFileList tTSEFiles = new SwissbitTSEFileList(pFiles);

            //find cummulative tar filesize
            SBFile tInfoFile = tTSEFiles.GetFileByType(SBFileType.TSEInfo);
            long tTotalTarSize = 0;

            // The TarExportSize from the info file is both the progress total and the size limit;
            // without it the limit is 0 and each storage file is copied to its end or its second
            // all-zero chunk.
            TSEInfoContent infoContent = TSEInfoFileInterpreter.Interprete(tInfoFile.AsFileInfo);
            if (infoContent != null)
            {
                tTotalTarSize = infoContent.TarExportSize;
            }

            SwissbitTSEFileList tTarfiles = tTSEFiles.GetFilesByType(SBFileType.TSEStorage);

            StartProcess("Extracting tar-Container from swissbitFiles", tTotalTarSize);

            if (tTarfiles != null)
            {
                // Storage files are processed in the order they appear in pFiles.
                foreach (SBFile tarfile in tTarfiles)
                {
                    //Convert detects tarSize and exports the whole tarfiles
                    pOutputFile = Convert(tarfile.AsFileInfo, pOutputFile, tTotalTarSize);
                    // No further storage files are copied once the output is larger than the total
                    // TAR size.
                    if (tTotalTarSize != 0 && pOutputFile.Length > tTotalTarSize)
                    {
                        break;
                    }
                }
            }

            this.EndProcess();

            return pOutputFile;
        }

        private void EndProcess()
        {
            this.ReportProcessEnded();
        }

        private void StartProcess(string pMessage, long pTargetSize)
        {
            this.InitMainProcess(pMessage, (int)pTargetSize);
        }
    }
}
