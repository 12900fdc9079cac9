/*
 * Wraps a list of bytes taken from memory or a file and offers the views the journal code needs:
 * hex and Base64 text, ASCII text, sums, comparisons, sub-ranges and splitting on a delimiter.
 * Every constructor funnels through Init, which appends bytes one at a time and ignores a null
 * source. The file constructors read the whole file into memory before slicing it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Common_Journal.Helper.Converter;

namespace Common_Journal.JournalModels.General.OriginInfo
{
    public class ByteList : List<byte>
    {
        public ByteList(IEnumerable<byte> pBytesArray)
        {
            Init(pBytesArray);
        }

        private void Init(IEnumerable<byte> pBytesArray)
        {
            if(pBytesArray != null)
                foreach (byte b in pBytesArray)
                {
                    this.Add(b);
                }
        }

        public ByteList()
        {
        }

        public ByteList(FileInfo pFile)
        {
            // Reads the whole file, and a null pFile throws here, unlike in the ranged
            // constructor.
            byte[] bytes = File.ReadAllBytes(pFile.FullName);
            Init(bytes);
        }

        public ByteList(FileSystemInfo pFileInfo, long pStartIndex, long pEndIndex)
        {
            if (pFileInfo == null) return;
            byte[] array;
            // An end index of 0 means read from pStartIndex to the end of the file.
            if (pEndIndex == 0)
            {
                array = File.ReadAllBytes(pFileInfo.FullName)
                    .Skip((int)pStartIndex)
                    .ToArray();
            }
            else
            {
                // The end index is inclusive: start 4 and end 7 give a length of 7 + 1 - 4 = 4,
                // covering bytes 4 through 7. Skip and Take stop at the end of the file, so a
                // range past it returns fewer bytes.
                long length = pEndIndex +1 - pStartIndex;
                array = File.ReadAllBytes(pFileInfo.FullName)
                    .Skip((int)pStartIndex)
                    .Take((int)length)
                    .ToArray();
                
            }
            Init(array);
        }

        public override string ToString()
        {
            string retStr = "";
            // Lists longer than 256 bytes print only their count, for example "300 bytes".
            if(Count > 256)
            {
                retStr += Count + " bytes";
            }
            else
            {
                int i = 1;
                foreach (byte b in this)
                {
                    string hex = b.ToString("X");
                    // Pads single-digit hex so each byte prints as two characters, so 10 becomes
                    // "A" and then "0A". A newline follows every eighth byte.
                    if (hex.Length % 2 != 0) hex = "0" + hex;
                    retStr += hex + " ";
                    if (i % 8 == 0) retStr += "\n";
                    i++;
                }
            }
            return retStr;
        }

        public int BuildSum()
        {
            // Adds the unsigned byte values into an int without wrapping at 255, so {0x01, 0xFF}
            // sums to 256.
            int sum = 0;
            foreach (var b in this)
            {
                sum += b;
            }

            return sum;
        }

        /// <summary>
        /// Decodes one byte with ASCIIEncoding, which turns bytes above 127 into '?'.
        /// </summary>
        protected string ByteToAsciiChar(byte pByte)
        {
            var encoding = new ASCIIEncoding();
            var array = new byte[1];
            array[0] = pByte;
            return encoding.GetString(array);
        }

        /// <summary>
        /// Reads at most pBytesToRead bytes from pIndex, fewer at the end of the list.
        /// </summary>
        public string ReadAsString(int pIndex, int pBytesToRead)
        {
            string str = "";
            int i = 0;
            for (int j = pIndex; j < this.Count; j++)
            {
                var b = this[j];
                str += ByteToAsciiChar(b);
                i++;
                if (i >= pBytesToRead)
                    break;
            }

            return str;
        }

        /// <summary>
        /// Decodes every byte the same way, giving one character per byte.
        /// </summary>
        public string ReadAsString()
        {
            string str = "";
            for (int j = 0; j < this.Count; j++)
            {
                var b = this[j];
                str += ByteToAsciiChar(b);
            }
            return str;
        }

        public string ToHexadecimalString()
        {
            return ConvertHelper.BytesToHexadecimal(this);
        }

        public string ToBase64String()
        {
            return Convert.ToBase64String(ToArray());
        }

        /// <summary>
        /// Compares the lengths first, then each position. This is an overload taking ByteList, not
        /// an override of object.Equals, so it runs only when the argument's static type is
        /// ByteList.
        /// </summary>
        public bool Equals(ByteList pOther)
        {
            if (pOther == null) return false;
            if (Count != pOther.Count)
                return false;
            for (int i = 0; i < Count; i++)
            {
                var a = this[i];
                var b = pOther[i];
                if (a != b) return false;
            }
            return true;
        }

        /// <summary>
        /// Returns 0 for an empty list, which a caller cannot tell apart from a real trailing zero
        /// byte.
        /// </summary>
        public byte GetLastByte()
        {
            if (Count > 0)
                return this[Count - 1];
            return 0;
        }

        /// <summary>
        /// An empty list passes this check, and AllBytesMinValue as well, because no byte fails it.
        /// </summary>
        public bool AllBytesMaxValue()
        {
            foreach (byte b in this)
            {
                if (b != byte.MaxValue)
                    return false;
            }
            return true;
        }

        public bool AllBytesMinValue()
        {
            foreach (byte b in this)
            {
                if (b != byte.MinValue)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Appends the bytes of pOther in order, and a null pOther adds nothing. Inside the loop
        /// the byte argument binds to List&lt;byte&gt;.Add, not to this overload.
        /// </summary>
        public void Add(ByteList pOther)
        {
            if (pOther != null)
            {
                foreach (var otherByte in pOther)
                {
                    this.Add(otherByte);
                }
            }
        }

        /// <summary>
        /// Copies exactly pBytesToRead bytes from pStartIndex. Unlike ReadAsString it does not stop
        /// at the end, so a range past Count throws from the list indexer.
        /// </summary>
        public ByteList SubList(int pStartIndex, int pBytesToRead)
        {
            ByteList sub = new ByteList();
            for (int i = 0; i < pBytesToRead; i++)
            {
                sub.Add(this[pStartIndex + i]);
            }

            return sub;
        }

        /// <summary>
        /// Copies from pStartIndex to the end, and a start at or past Count gives an empty list.
        /// </summary>
        public ByteList SubList(int pStartIndex)
        {
            ByteList sub = new ByteList();
            for (int i = 0; i < Count - pStartIndex; i++)
            {
                sub.Add(this[pStartIndex + i]);
            }
            return sub;
        }

        /// <summary>
        /// Keeps each delimiter at the end of its chunk and returns any trailing bytes as a final
        /// chunk. For example, {1,0,2,0,3} split on 0 gives {1,0}, {2,0} and {3}. An empty list
        /// returns no chunks.
        /// </summary>
        public List<ByteList> Split(byte pSplitter)
        {
            List<ByteList> returnList = new List<ByteList>();
            ByteList temp = new ByteList();
            foreach (var b in this)
            {
                temp.Add(b);
                if (b == pSplitter)
                {
                    returnList.Add(temp);
                    temp = new ByteList();
                }                
            }

            if (temp.Count > 0)
                returnList.Add(temp);

            return returnList;
        }
    }
}
