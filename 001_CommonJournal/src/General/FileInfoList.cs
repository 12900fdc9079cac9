/*
 * A list of FileInfo entries with helpers that act on the whole set: look up, deduplicate by full
 * path, sum sizes and byte checksums, find the latest access time, check existence, and rename or
 * move the files on disk. The checksum path runs from the public instance method through a
 * per-file and a per-path overload down to a stream reader. Renaming and moving change the file
 * system, not only the list.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Common_Journal.General
{
    public class FileInfoList : List<FileInfo>
    {
        public FileInfoList()
        {
        }

        /// <summary>
        /// A null collection yields an empty list instead of an exception.
        /// </summary>
        public FileInfoList(IReadOnlyCollection<FileInfo> pFiles)
        {
            if (pFiles != null)
            {
                AddRange(pFiles);
            }
        }

        /// <summary>
        /// Each path becomes a FileInfo without checking that the file exists, and a null array
        /// gives an empty list.
        /// </summary>
        public FileInfoList(string[] pFiles)
        {
            if (pFiles != null)
                foreach (string file in pFiles)
                    Add(new FileInfo(file));
        }

        public FileInfo GetFileByName(string pFileName)
        {
            foreach (FileInfo fileInfo in this)
            {
                // The file's name is lowercased before comparing, but pFileName is compared as
                // given, so it must be passed in lower case to match; null entries are skipped and
                // the first match wins.
                if (fileInfo != null && fileInfo.Name.ToLower() == pFileName)
                {
                    return fileInfo;
                }
            }

            return null;
        }

        public FileInfo GetFirstFile()
        {
            if (Count > 0)
            {
                return this[0];
            }

            return null;
        }

        /// <summary>
        /// Two entries count as equal when their FullName strings match exactly, including case;
        /// null entries in the list are skipped.
        /// </summary>
        public bool Contains(FileInfo pOther)
        {
            foreach (FileInfo fileInfo in this)
            {
                if (fileInfo != null)
                {
                    if (fileInfo.FullName == pOther.FullName)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// The result is the sum of every byte value of every file, so it ignores byte order and
        /// file order; a null entry throws ArgumentNullException.
        /// </summary>
        public long GetSimpleChecksum()
        {
            long checksum = 0;
            foreach (FileInfo fileInfo in this)
            {
                checksum += GetSimpleChecksum(fileInfo);
            }
            return checksum;
        }

        static long GetSimpleChecksum(FileInfo pFileInfo)
        {
            if (pFileInfo == null)
            {
                throw new ArgumentNullException();
            }

            return GetSimpleChecksum(pFileInfo.FullName);
        }

        /// <summary>
        /// Gets the simple checksum.
        /// </summary>
        /// <param name="pFileName">Name of the file.</param>
        /// <returns></returns>
        static long GetSimpleChecksum(string pFileName)
        {
            if (string.IsNullOrEmpty(pFileName))
            {
                throw new ArgumentNullException();
            }

            // FileShare.ReadWrite lets the file be read while another process has it open for
            // writing.
            using (Stream stream = File.Open(pFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                return GetSimpleChecksum(stream);
            }
        }

        static long GetSimpleChecksum(Stream pStream)
        {
            if (pStream == null)
            {
                throw new ArgumentNullException();
            }

            long checksum = 0;
            // Reads in 32 KB blocks until Read returns 0; for a file holding the bytes 1, 2 and 3
            // the checksum is 6.
            byte[] data = new byte[32768];
            while (true)
            {
                int r = pStream.Read(data, 0, data.Length);
                if (r <= 0) break;
                for (int i = 0; i < r; i++)
                    checksum += data[i];
            }

            return checksum;
        }

        /// <summary>
        /// Gets the last access date.
        /// </summary>
        /// <returns></returns>
        public DateTime GetLastAccessDate()
        {
            // Stays DateTime.MinValue when the list is empty or holds only nulls.
            var latestDate = DateTime.MinValue;
            foreach (FileInfo file in this)
            {
                if (file == null)
                {
                    continue;
                }

                if (file.LastAccessTime > latestDate)
                {
                    latestDate = file.LastAccessTime;
                }
            }

            return latestDate;
        }

        public long GetTotalFilesize()
        {
            long sizeSum = 0;
            foreach (var file in this)
            {
                sizeSum += file.Length;
            }

            return sizeSum;
        }

        public string GetTotalFileSizeAsString()
        {
            return Common_Journal.Helper.Converter.ConvertHelper.FileSizeToString(GetTotalFilesize());
        }

        /// <summary>
        /// Checks the if files exist.
        /// </summary>
        /// <returns></returns>
        public bool CheckFilesExist()
        {
            // Returns true for an empty list and stops at the first missing file.
            foreach (FileInfo file in this)
                if (!File.Exists(file.FullName)) return false;

            return true;
        }


        /// <summary>
        /// Adds the suffix to each filename.
        /// </summary>
        /// <param name="pSuffix">The p suffix.</param>
        public void AddSuffixToEachFilename(string pSuffix)
        {
            // The list is rebuilt from this collection after the loop.
            FileInfoList newFiles = new FileInfoList();
            foreach (FileInfo file in this)
            {
                try
                {
                    string path = file.Directory.FullName;
                    string name = file.Name;
                    if (name.Contains(pSuffix))
                    {
                        continue;
                    }
                    string suffix = file.Extension;

                    // Every occurrence of the extension text is removed before the suffix is
                    // appended, so "report.pdf" with suffix "v2" becomes "report_v2.pdf".
                    name = name.Replace(suffix, "");
                    name += "_" + pSuffix + suffix;
                    // FileInfo.MoveTo renames the file on disk and updates this same instance to
                    // the new path.
                    file.MoveTo(path + "\\" + name);
                    newFiles.Add(file);
                }
                catch (Exception ex)
                {
                    // When the rename fails, the file stays in the list under its old path.
                    newFiles.Add(file);
                }
            }

            Clear();
            foreach (FileInfo file in newFiles)
            {
                Add(file);
            }
        }

        public override string ToString()
        {
            string reporting = "";
            if (Count == 0)
            {
                return "no files";
            }

            var sum = GetTotalFileSizeAsString();

            reporting += sum + " in " + Count + " file(s)";
            return reporting;
        }

        public void MoveFilesTo(string pTargetPath)
        {
            foreach (var fi in this)
            {
                // File.Move leaves the FileInfo entries pointing at their old paths, and the
                // target path is joined with a backslash.
                File.Move(fi.FullName, pTargetPath + "\\" + fi.Name);
            }
        }

        /// <summary>
        /// Skips files whose full path already appears, using Contains above; a null list does
        /// nothing.
        /// </summary>
        public void AddIfNotExists(FileInfoList pList)
        {
            if (pList == null)
            {
                return;
            }

            foreach (var fi in pList)
            {
                if (!Contains(fi))
                {
                    Add(fi);
                }
            }
        }
    }
}
