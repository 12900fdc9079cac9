/*
 * Wraps one file on the TSE volume together with its role and the last bytes meant for it.
 * ReadFromFile pulls bytes from the start of the file, and WriteToFile replaces the file's whole
 * content with PlainContent.
 */
using System.Linq;
using System.IO;
using CytaNex.Helper;
using CytaNex.Helper.ByteList;

namespace BribeLix.Files
{
    public class SBFile
    {
        public FileInfo AsFileInfo { get; set; }
        public ByteList PlainContent { get; set; }

        public SBFileType FileType { get; set; }


        public SBFile(FileInfo pInfo, SBFileType pType)
        {
            FileType = pType;
            AsFileInfo = pInfo;
        }

        public SBFile(string pName, SBFileType pType) : this(new FileInfo(pName), pType)
        {
        }


        public ByteList ReadFromFile(int pBytesToRead = 0)
        {
            ByteList ret = new ByteList();
            if (this.AsFileInfo == null)
            {
                return ret;
            }
            // Zero means the whole file: the current Length, cast to int, becomes the count, and
            // reads always start at offset 0.
            if (pBytesToRead == 0)
            {
                pBytesToRead = (int) this.AsFileInfo.Length;
            }

            ret = FileHelper.ReadFileUnbuffered(AsFileInfo, 0, pBytesToRead);
            return ret;
        }

        public void WriteToFile()
        {
            if (this.AsFileInfo == null)
            {
                return;
            }
            if (this.PlainContent == null)
            {
                return;
            }
            // WriteAllBytes creates the file or overwrites it completely, so each write replaces
            // any previous command or response.
            File.WriteAllBytes(this.AsFileInfo.FullName, this.PlainContent.ToArray());
        }

        public void WriteToFile(ByteList pCommand)
        {
            // PlainContent is kept after writing so that a later read can be compared with what
            // was sent.
            PlainContent = pCommand;
            WriteToFile();
        }

        public override string ToString()
        {
            var ret = "";
            if (AsFileInfo != null)
            {
                ret += FileType.ToString() + ": " + AsFileInfo.Name;

            }
            return ret;
        }
    }


}
