/*
 * A list of journal files with lookups by checksum or file name, and a total size over every entry
 * that has a FileInfo.
 */
using System.Collections.Generic;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Element
{
    public class P1P2BasedFileList : List<P1P2BasedFile>
    {
        public P1P2BasedFile GetElementByChecksum(string pCheckSum)
        {
            foreach (var file in this)
            {
                // Entries with a null or empty checksum never match, so a search for an empty
                // string returns null; the first match wins.
                if (file != null && !string.IsNullOrEmpty(file.CheckSum))
                {
                    if (file.CheckSum == pCheckSum)
                    {
                        return file;
                    }
                }
            }
            return null;
        }

        public bool ElementByCheckSumExists(string pCheckSum)
        {
            return GetElementByChecksum(pCheckSum) != null;
        }

        public P1P2BasedFile GetFileByName(string pFileName)
        {
            foreach (var file in this)
            {
                // Compares FileInfo.Name, which has no directory part, case-sensitively; the first
                // match wins.
                if (file != null && file.FileInfo != null && file.FileInfo.Name == pFileName)
                {
                    return file;
                }
            }
            return null;
        }

        public long GetTotalFileSize()
        {
            long result = 0;

            foreach (var f in this)
            {
                // Null entries and entries without FileInfo add nothing to the sum.
                if (f != null && f.FileInfo != null)
                {
                    result += f.FileInfo.Length;
                }
            }

            return result;
        }
    }
}
