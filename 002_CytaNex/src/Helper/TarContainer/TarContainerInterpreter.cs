/*
 * Reads a tar archive from disk with SharpZipLib's TarInputStream and turns each non-directory
 * entry into a TarContainerFile holding its header and content. When an entry name contains .log,
 * its log metadata is added as well. An optional window of 1-based entry numbers limits which
 * entries are kept, and a static Status event reports progress whenever a window end is set. A
 * malformed archive stops the reading, but the entries collected so far are still returned.
 */
using System;
using System.IO;
using CytaNex.Helper.ByteList;
using CytaNex.LogMessages.Helper;
using ICSharpCode.SharpZipLib.Tar;

namespace CytaNex.Helper.TarContainer
{
    public static class TarContainerInterpreter
    {
        public class InterpretingStatusEventArgs
        {
            public int Percent { get; set; }
            public string Message { get; set; }
        }

        public delegate void InterpretingStatusEvent(object pSender, InterpretingStatusEventArgs pArgs);

        /// <summary>
        /// Because the event is static, handlers stay attached across all Interpret calls until
        /// they are removed. It is raised with a null sender.
        /// </summary>
        public static event InterpretingStatusEvent Status;

        /// <summary>
        /// pStartIndex and pEndIndex count entries, not bytes, and directories are counted too.
        /// With start 3 and end 5, the third to fifth entries are kept and the loop breaks at the
        /// sixth. An end of 0 means no limit and no progress events.
        /// </summary>
        public static TarContainerFileList Interpret(FileInfo pFile,
            long pStartIndex = 0, long pEndIndex = 0)
        {
            if (pFile == null)
            {
                return null;
            }

            var lResult = new TarContainerFileList();

            using (var lS = new FileStream(path: pFile.FullName, mode: FileMode.Open, access: FileAccess.Read))
            {
                var lTarIn = new TarInputStream(lS);
                TarEntry lEntry;
                var lCounter = 0;
                try
                {
                    while ((lEntry = lTarIn.GetNextEntry()) != null)
                    {
                        lCounter++;
                        if (pEndIndex != 0)
                        {
                            var lArgs = new InterpretingStatusEventArgs() { Message = lCounter + " elements read" };
                            // The percentage is the entry count over the window end, so entry 2 of
                            // 8 gives 25.
                            var lFraction = (decimal)lCounter/(decimal)pEndIndex;
                            var lPercent = (int)(lFraction * 100);
                            lArgs.Percent = lPercent;
                            OnStatus(null, lArgs);
                        }

                        if (pEndIndex != 0 && lCounter > pEndIndex)
                        {
                            break;
                        }

                        if (lCounter < pStartIndex)
                        {
                            continue;
                        }

                        if (lEntry.IsDirectory)
                        {
                            continue;
                        }

                        // The content must be copied now, before the next GetNextEntry moves the
                        // stream past this entry's data.
                        var lNewTarFile = new TarContainerFile
                        {
                            Header = lEntry.TarHeader,
                            Content = FetchPlainContentFromEntry(lTarIn)
                        };
                        if (!string.IsNullOrEmpty(lEntry.Name))
                        {
                            // Only the copy used for metadata parsing gets platform separators and
                            // loses any root. Header.Name keeps its stored form for Write.
                            var lTarName = lEntry.Name.Replace('/', Path.DirectorySeparatorChar);
                            if (Path.IsPathRooted(lTarName))
                            {
                                lTarName = lTarName.Substring(Path.GetPathRoot(lTarName).Length);
                            }

                            if (lTarName.Contains(".log"))
                            {
                                var lLogMD = LogMessageFilenameHelper.ParseFileName(lTarName);
                                if (lLogMD != null)
                                {
                                    lNewTarFile.Metadata = lLogMD;
                                }
                            }
                        }

                        lResult.Add(lNewTarFile);
                    }
                }
                catch (TarException)
                {
                    // happens on wrong tar-files
                }

                lTarIn.Close();
            }

            return lResult;
        }

        // see: tarinputstream docu:
        // When a most tar elements are read, only the actual content is read.
        // If you need the element, you have to do a second reading by yourself.
        private static ByteList.ByteList FetchPlainContentFromEntry(TarInputStream pTarIn)
        {
            if (pTarIn == null)
            {
                return null;
            }

            var lData = new MemoryStream();
            pTarIn.CopyEntryContents(lData);
            return new ByteList.ByteList(lData.ToArray());
        }

        private static void OnStatus(
            object pSender, InterpretingStatusEventArgs pArgs)
        {
            if (Status != null)
            {
                Status(pSender, pArgs);
            }
        }
    }
}
