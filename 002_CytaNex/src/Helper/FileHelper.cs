using System.IO;
using CytaNex.Helper.ByteList;

namespace CytaNex.Helper
{
    /// <summary>
    ///     Helper for reading file-streams. Provides methods that are faster and/or different
    ///     to blindly wrap readers...
    /// </summary>
    public static class FileHelper
    {
        /// <summary>
        ///     Reads a given file from startindex to amount to read.
        ///     One inefficient to make this behave in a 'smarter' way (e.g. read in meaningfull blocksizes)...
        ///     If it's relevant, the <see cref="ReadFileBuffered" />-method can accelerate this.
        ///     And there's still PInvoke for implementing the FILE_FLAG_NO_BUFFERING-Stuff...
        /// </summary>
        /// <remarks>
        ///     See: <![CDATA[https://stackoverflow.com/questions/398378/why-is-my-filestream-.read-so-slow]]>
        /// </remarks>
        /// <param name="pFile"></param>
        /// <param name="pStartIndex"></param>
        /// <param name="pBytesToRead"></param>
        /// <returns></returns>
        public static ByteList.ByteList ReadFileUnbuffered(FileInfo pFile, int pStartIndex = 0, int pBytesToRead = 0)
        {
            // A null file gives an empty list, while a missing file gives null; callers must
            // handle both.
            var ret = new ByteList.ByteList();
            if (pFile == null)
            {
                return ret;
            }

            var info = pFile;


            if (!info.Exists)
            {
                return null;
            }

            // pBytesToRead is also used as the stream buffer size; FileStream needs a positive
            // size, so 1 is used when it is 0. FileShare.None makes opening fail while
            // another handle has the file open.
            using (var str = new FileStream(info.FullName, FileMode.Open, FileAccess.Read, FileShare.None,
                pBytesToRead > 0 ? pBytesToRead : 1, (FileOptions)0x20000000 | FileOptions.SequentialScan))
            {
                var buffer = new byte[pBytesToRead];

                // The stream is positioned at pStartIndex before reading. The return
                // value of Read is ignored, so a short read leaves trailing zeros.
                str.Seek(pStartIndex, SeekOrigin.Begin);
                str.Read(buffer, 0, pBytesToRead);

                return new ByteList.ByteList(buffer);
            }
        }

        /// <summary>
        ///     Reads a file-stream and returns it's contents as new byte-list.
        /// </summary>
        /// <param name="pFile">File to read</param>
        /// <param name="pStartIndex">Offseet in byted</param>
        /// <param name="pBytesToRead">Maximum no. of bytes to read</param>
        /// <param name="pStopWhenEmptyBlock">Stop reading when empty (64byte-)block was found</param>
        /// <returns>the read bytes or null if an error occured</returns>
        public static ByteList.ByteList ReadFileBuffered(FileInfo pFile, long pStartIndex = 0, long pBytesToRead = 0, bool pStopWhenEmptyBlock = false)
        {
            if (pFile == null)
            {
                return null;
            }

            var retVal = new ByteList.ByteList();
            using (var fs = File.Open(pFile.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                fs.Seek(pStartIndex, SeekOrigin.Begin);
                using (var bs = new BufferedStream(fs))
                {
                    using (var reader = new BinaryReader(bs))
                    {
                        // Reads whole blocks of 512 bytes, at least one, so up to 511 bytes more than
                        // asked; 1024 gives two blocks, 1024 bytes. Reading starts at pStartIndex.
                        var blockCount = (pBytesToRead - 1) / 512;
                        for (var blockIndex = 0; blockIndex <= blockCount; ++blockIndex)
                        {
                            var bytesOfBlock = new ByteList.ByteList(reader.ReadBytes(512));
                            // A short block at end of file is kept; past the end ReadBytes returns
                            // an empty block, which counts as all unset, so the stop flag also
                            // ends the loop there.
                            if (bytesOfBlock.AllBytesNotSet() && pStopWhenEmptyBlock)
                            {
                                return retVal;
                            }

                            retVal.AddRange(bytesOfBlock);
                        }
                    }
                }
            }

            return retVal;
        }
    }
}
