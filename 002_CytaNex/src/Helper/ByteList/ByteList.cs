/*
 * Wraps a growable byte list with readers for integers, timestamps, text and bits at given
 * offsets, writers that pad with zeros, and hex, Base64 and dump formatters. The multi-byte
 * integer and timestamp readers all copy a slice through GetBytesByOffset, reverse it in place and
 * hand it to BitConverter, so the fields are read as big-endian on a little-endian machine.
 * Content can come from a byte sequence, a hex string, a whole file or a file slice. Several
 * edits, such as Replace, Remove and front padding, build a new list and then refill this one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using CytaNex.Helper.ByteList.ByteDif;

namespace CytaNex.Helper.ByteList
{
    public class ByteList : List<byte>
    {
        public ByteList(IEnumerable<byte> pBytesArray)
        {
            Init(pBytesArray: pBytesArray);
        }

        /// <summary>
        /// A null sequence leaves the list empty instead of throwing.
        /// </summary>
        private void Init(IEnumerable<byte> pBytesArray)
        {
            if (pBytesArray != null)
            {
                foreach (var lByte in pBytesArray)
                {
                    Add(lByte);
                }
            }
        }

        public ByteList()
        {
        }

        public byte GetByte(int pOffset)
        {
            return this[pOffset];
        }

        /// <summary>
        /// p counts back from the end: p = 1 gives the last byte and p = 2 the one before it. A p
        /// larger than Count throws ArgumentOutOfRangeException.
        /// </summary>
        public byte GetLast(int p = 1)
        {
            return this[index: Count - p];
        }

        /// <summary>
        /// Copies up to pBytesToRead bytes starting at pOffset, and a count of 0 or below means
        /// read to the end. A negative offset, or one at or past Count, gives an empty list. A
        /// short tail returns fewer bytes than asked: Count 10, offset 8 and count 4 give 2 bytes.
        /// </summary>
        public ByteList GetBytesByOffset(int pOffset, long pBytesToRead = 0)
        {
            var lResult = new ByteList();
            if (pOffset < 0)
            {
                return lResult;
            }

            var lCounter = 0;
            for (var i = pOffset; i < Count; i++)
            {
                var lNewByte = this[i];
                lResult.Add(lNewByte);
                lCounter += 1;
                if (pBytesToRead > 0 && lCounter >= pBytesToRead)
                {
                    break;
                }
            }

            return lResult;
        }

        // init all bytes
        public ByteList(FileInfo pFile)
        {
            if (pFile == null)
            {
                return;
            }

            var lBytes = File.ReadAllBytes(path: pFile.FullName);
            Init(pBytesArray: lBytes);
        }

        /// <summary>
        /// pEndIndex is exclusive and 0 means read to the end of the file, so start 10 and end 20
        /// keep file bytes 10 to 19. The whole file is read into memory before slicing, and both
        /// indices are cast to int.
        /// </summary>
        public ByteList(FileSystemInfo pFileInfo, long pStartIndex, long pEndIndex)
        {
            if (pFileInfo == null)
            {
                return;
            }

            byte[] lBytes;
            if (pEndIndex == 0)
            {
                lBytes = File.ReadAllBytes(path: pFileInfo.FullName).Skip(count: (int)pStartIndex).ToArray();
            }
            else
            {
                var lLength = pEndIndex - pStartIndex;
                lBytes = File.ReadAllBytes(path: pFileInfo.FullName).Skip(count: (int)pStartIndex).Take(count: (int)lLength).ToArray();
            }

            Init(pBytesArray: lBytes);
        }

        /// <summary>
        /// Parsing is left to ConvertHelper.HexStringToByteList, and a null result leaves the list
        /// empty.
        /// </summary>
        public ByteList(string pAsString)
        {
            var lByteArray = ConvertHelper.HexStringToByteList(pAsString);
            if (lByteArray != null)
            {
                foreach (var byteValue in lByteArray)
                {
                    Add(item: byteValue);
                }
            }
        }

        /// <summary>
        /// The slice is reversed in place, because List.Reverse takes precedence over the LINQ
        /// extension. That puts the big-endian bytes in the order BitConverter.ToUInt32 expects,
        /// and it reads the first four reversed bytes. Fewer than four bytes make it throw. The
        /// unsigned value then goes to ConvertHelper.UnixTimestampToDateTime.
        /// </summary>
        public DateTime GetRangeAsDateTime(
            int pOffset, int pBytesToRead)
        {
            var lDateTime = GetRangeAsPlainBytes(pOffset: pOffset, pBytesToRead: pBytesToRead);
            lDateTime.Reverse();
            return ConvertHelper.UnixTimestampToDateTime(BitConverter.ToUInt32(
                lDateTime.ToArray(), 0));
        }

        /// <summary>
        /// Zero bytes are dropped here, unlike ReadAsString, which shows them as spaces.
        /// </summary>
        public string GetRangeAsAscii(
            int pOffset, int pBytesToRead)
        {
            return GetBytesByOffset(pOffset: pOffset, pBytesToRead: pBytesToRead).GetAllAsString();
        }

        /// <summary>
        /// Reads four bytes through GetRangeAsInt32.
        /// </summary>
        public int GetRangeAsInt4(int pOffset)
        {
            return GetRangeAsInt32(pOffset);
        }

        /// <summary>
        /// Returns the single byte at i as an unsigned value from 0 to 255, with no sign extension.
        /// </summary>
        public int GetRangeAsInt8(int i)
        {
            return this[i];
        }

        /// <summary>
        /// Big-endian read of eight bytes; if fewer than eight are available, BitConverter throws.
        /// </summary>
        public long GetRangeAsInt64(int pOffset)
        {
            var lTmp = GetBytesByOffset(pOffset: pOffset, pBytesToRead: 8);
            lTmp.Reverse();
            return BitConverter.ToInt64(value: lTmp.ToArray(), startIndex: 0);
        }

        /// <summary>
        /// Example: bytes 00 00 01 02 at pOffset are reversed to 02 01 00 00 and read as 258. A
        /// slice shorter than four bytes makes BitConverter throw.
        /// </summary>
        public int GetRangeAsInt32(int pOffset)
        {
            var lTmp = GetBytesByOffset(pOffset: pOffset, pBytesToRead: 4);
            lTmp.Reverse();
            return BitConverter.ToInt32(value: lTmp.ToArray(), startIndex: 0);
        }

        /// <summary>
        /// The result is signed, so bytes FF FE reverse to FE FF and read as -2.
        /// </summary>
        public short GetRangeAsInt16(int pOffset)
        {
            var lTmp = GetBytesByOffset(pOffset, pBytesToRead: 2);
            lTmp.Reverse();
            return BitConverter.ToInt16(lTmp.ToArray(), 0);
        }

        public ByteList GetRangeAsPlainBytes(int pOffset, int pBytesToRead = 1)
        {
            return GetBytesByOffset(pOffset: pOffset, pBytesToRead: pBytesToRead);
        }

        /// <summary>
        /// Builds the text one byte at a time with ASCIIEncoding, so bytes above 0x7F come out as
        /// '?'. Zero bytes are skipped.
        /// </summary>
        private string GetAllAsString()
        {
            var lResult = "";
            for (var lLength = 0; lLength < Count; lLength++)
            {
                var lByte = this[lLength];
                if (lByte != 0x0)
                {
                    lResult = lResult + this.ByteToAsciiChar(lByte);
                }
            }

            return lResult;
        }

        private int GetAllAsInteger()
        {
            var lResult = 0;
            foreach (var lByte in this)
            {
                lResult = lResult + lByte;
            }

            return lResult;
        }

        /// <summary>
        /// Dumps two-digit uppercase hex separated by spaces, with a line break after every eighth
        /// byte. {0:X} gives a single digit for values below 0x10, so 0x0A is padded from A to 0A.
        /// </summary>
        public override string ToString()
        {
            var lResult = "";
            var lC = 1;
            foreach (var lByte in this)
            {
                var lTmp = string.Format("{0:X}", lByte);
                if (lTmp.Length % 2 != 0)
                {
                    lTmp = "0" + lTmp;
                }

                lResult = lResult + lTmp + " ";
                if (lC%8 == 0)
                {
                    lResult = lResult + "\n";
                }

                lC++;
            }

            return lResult;
        }

        /// <summary>
        /// Uses the same layout as ToString(). The position counter is checked after each byte, and
        /// once it reaches pMaxBytesToShow the dump ends with a line holding Count minus
        /// pMaxBytesToShow.
        /// </summary>
        public string ToString(int pMaxBytesToShow)
        {
            var lResult = "";
            var lP = 1;
            foreach (var lByte in this)
            {
                var lTmp = string.Format("{0:X}", lByte);
                if (lTmp.Length % 2 != 0)
                {
                    lTmp = "0" + lTmp;
                }
                lResult = lResult + lTmp + " ";
                if (lP % 8 == 0)
                {
                    lResult = lResult + "\n";
                }

                lP++;

                if (lP >= pMaxBytesToShow)
                {
                    lResult = lResult + "\n" + (Count - pMaxBytesToShow) + " more bytes...";
                    break;
                }
            }

            return lResult;
        }

        /// <summary>
        /// Plain int sum of the unsigned byte values with no modulo, so FF 01 gives 256.
        /// </summary>
        public int BuildSum()
        {
            var lSum = 0;
            foreach (var lByte in this)
            {
                lSum += lByte;
            }

            return lSum;
        }

        /// <summary>
        /// Writes pByte at pOffset and grows the list with zeros as needed. One zero is appended
        /// first on every call. When pOffset is at or past the end, the list then ends exactly at
        /// pOffset + 1: Count 3 and offset 5 give six bytes, with zeros at 3 and 4 and pByte last.
        /// </summary>
        public void Add(byte pByte, int pOffset)
        {
            Add(item: 0x00);
            if (Count <= pOffset)
            {
                var lRange = pOffset - Count;
                for (var lI = 0; lI <= lRange; lI++)
                {
                    Add(item: 0x00);
                }
            }

            this[index: pOffset] = pByte;
        }

        public void Add(IEnumerable<byte> pBytesArray)
        {
            if (pBytesArray != null)
            {
                foreach (var lByte in pBytesArray)
                {
                    Add(item: lByte);
                }
            }
        }

        /// <summary>
        /// Writes the array one byte after another from pOffset, with one Add(byte, int) call per
        /// byte. Appending at Count therefore extends the list by exactly the array length.
        /// </summary>
        public void Add(byte[] pBytesArray, int pOffset)
        {
            if (pBytesArray != null)
            {
                foreach (var lNewByte in pBytesArray)
                {
                    Add(pByte: lNewByte, pOffset: pOffset++);
                }
            }
        }

        protected string ByteToAsciiChar(byte pByte)
        {
            var lAscii = new ASCIIEncoding();
            byte[] lByteArr = {pByte};
            lByteArr[0] = pByte;
            return lAscii.GetString(bytes: lByteArr);
        }

        /// <summary>
        /// The count check runs after a byte is added, so a pBytesToRead of 0 or less still returns
        /// one character when pOffset is inside the list.
        /// </summary>
        public string ReadAsString(int pOffset, int pBytesToRead)
        {
            var lResult = "";
            var lC = 0;
            for (var i = pOffset; i < Count; i++)
            {
                var lByte = this[i];
                if (lByte == 0x00)
                {
                    lResult = lResult + " ";
                }
                else
                {
                    lResult = lResult + ByteToAsciiChar(pByte: lByte);
                }

                lC++;
                // Reads up to pBytesToRead bytes. NUL is shown as a space.
                if (lC >= pBytesToRead)
                {
                    break;
                }
            }

            return lResult;
        }

        /// <summary>
        /// Reads from pOffset to the end with no limit. NULs become spaces, so the text has one
        /// character per byte.
        /// </summary>
        public string ReadAsString(int pOffset)
        {
            var lResult = "";
            var lC = 0;
            for (var i = pOffset; i < Count; i++)
            {
                var lByte = this[i];
                if (lByte == 0x00)
                {
                    lResult = lResult + " ";
                }
                else
                {
                    lResult = lResult + ByteToAsciiChar(pByte: lByte);
                }

                lC++;
            }

            return lResult;
        }

        public string ToHexadecimalString()
        {
            return ConvertHelper.BytesToHexadecimal(this);
        }

        public string ToBase64String()
        {
            return Convert.ToBase64String(inArray: ToArray());
        }

        /// <summary>
        /// This is an overload, not an override of object.Equals, so List.Contains and == still
        /// compare references. It checks the lengths first, then each byte.
        /// </summary>
        public bool Equals(ByteList pOther)
        {
            if (pOther == null)
            {
                return false;
            }

            if (Count != pOther.Count)
            {
                return false;
            }

            for (var lIndicator = 0; lIndicator < Count; lIndicator++)
            {
                var lByte = this[lIndicator];
                var lOtherByte = pOther[index: lIndicator];
                if (lByte != lOtherByte)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Also returns true for an empty list.
        /// </summary>
        public bool AllBytesNotSet()
        {
            foreach (var lByte in this)
            {
                if (lByte != 0x00)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Appends zeros until Count reaches pTargetSize. The loop runs pTargetSize - Count times,
        /// so Count 2 and target 4 add two zeros; a list already that long is left alone.
        /// </summary>
        public void FillWithZeroBytes(int pTargetSize)
        {
            for (var lI = (Count-1); lI < (pTargetSize-1); lI++)
            {
                Add(item: 0x00);
            }
        }

        /// <summary>
        /// With pFillBefore the zeros go in front instead, so 01 02 padded to 4 becomes 00 00 01
        /// 02. The inclusive loop bound pTotalCount - Count - 1 adds exactly pTotalCount - Count
        /// zeros, and none when the list is already long enough.
        /// </summary>
        public void FillWithZeroBytes(int pTotalCount, bool pFillBefore)
        {
            if (pFillBefore)
            {
                var lCountAppend = pTotalCount - Count - 1;
                var lNewByteList = new ByteList();
                for (var lI = 0; lI <= lCountAppend; lI++)
                {
                    lNewByteList.Add(0x00);
                }

                foreach (var lByte in this)
                {
                    lNewByteList.Add(lByte);
                }

                Clear();
                foreach (var lByte in lNewByteList)
                {
                    Add(item: lByte);
                }
            }
            else
            {
                FillWithZeroBytes(pTargetSize: pTotalCount);
            }
        }

        /// <summary>
        /// The bits come from ConvertHelper.ByteToBitArray for each byte in turn, so the bit order
        /// within a byte is whatever that helper gives.
        /// </summary>
        public BitArray GetBitList(int pOffset, int pBytesToRead)
        {
            var lByteList =  GetBytesByOffset(pOffset: pOffset, pBytesToRead: pBytesToRead);
            return lByteList.ToBitArray();
        }

        private BitArray ToBitArray()
        {
            var lBitsList = new List<bool>();
            foreach (var lByte in this)
            {
                var lTmpList = ConvertHelper.ByteToBitArray(lByte).ToList();
                lBitsList.AddRange(collection: lTmpList);
            }

            return new BitArray(values: lBitsList.ToArray());
        }

        /// <summary>
        /// Only full chunks are returned: 10 bytes split by 4 give two lists of four, and the last
        /// two bytes are not in the result. A pByteCount of 0 throws DivideByZeroException on the
        /// first byte.
        /// </summary>
        public List<ByteList> SplitByByteCount(
            int pByteCount)
        {
            var lResult = new List<ByteList>();
            var lByteList = new ByteList();
            var lPosition = 1;
            foreach (var lByte in this)
            {
                lByteList.Add(item: lByte);
                if (lPosition%pByteCount == 0)
                {
                    lResult.Add(item: lByteList);
                    lByteList = new ByteList();
                }
                lPosition++;
            }

            return lResult;
        }

        public byte GetByteByOffset(int i)
        {
            return this[i];
        }

        /// <summary>
        /// Finds the last non-zero byte by scanning a reversed copy. 01 02 00 00 reverses to 00 00
        /// 02 01, the first non-zero byte is at index 2, so the first 4 - 2 = 2 bytes are kept. An
        /// all-zero list leaves lPosition at 0, which GetBytesByOffset reads as "to the end", so
        /// that list comes back whole.
        /// </summary>
        public ByteList TrimZeroBytesEnd()
        {
            var lBytes = new ByteList(pBytesArray: this);
            lBytes.Reverse();
            var lPosition = 0;
            for (var lI = 0; lI < lBytes.Count; lI++)
            {
                if (lBytes[lI] != 0x00)
                {
                    lPosition = lBytes.Count - lI;
                    break;
                }
            }

            return GetBytesByOffset(pOffset: 0, pBytesToRead: lPosition);
        }

        /// <summary>
        /// Picks the reader by width: 1 is unsigned, 2 is a signed short widened to int, 4 is a
        /// signed int, and 8 is cast down to int, keeping only the low 32 bits. Any other width
        /// goes through the zero-padding path.
        /// </summary>
        public int GetRangeAsInt(int pOffset, int pBytesToRead)
        {
            if (pBytesToRead == 1)
            {
                return GetRangeAsInt8(i: pOffset);
            }

            if (pBytesToRead == 2)
            {
                return GetRangeAsInt16(pOffset: pOffset);
            }

            if (pBytesToRead == 4)
            {
                return GetRangeAsInt32(pOffset: pOffset);
            }

            if (pBytesToRead == 8)
            {
                return (int) GetRangeAsInt64(pOffset: pOffset);
            }

            //
            // Handle special cases - just use custom length.
            //
            return (int) GetRangeAsIntCustomLength(
                pOffset: pOffset, pBytesToRead: pBytesToRead);
        }

        /// <summary>
        /// Reverses the slice to little-endian order, then pads zeros at the end as high bytes.
        /// Example: 01 02 03 becomes 03 02 01 00 and reads as 0x010203 = 66051. With more than four
        /// bytes, only the last four of the slice count.
        /// </summary>
        private long GetRangeAsIntCustomLength(
            int pOffset, int pBytesToRead)
        {
            var lTmp = GetBytesByOffset(pOffset: pOffset, pBytesToRead: pBytesToRead);
            if (lTmp == null)
            {
                return 0;
            }

            lTmp.Reverse();
            lTmp.FillWithZeroBytes(pTargetSize: 4);
            //
            // Default handling: use int32
            //
            // Above bytes stored in Big-Endian: A MSB B A LSB -> I want to get int: A*2^0 + B*2^8, so read as LE
            return BitConverter.ToInt32(value: lTmp.ToArray(), startIndex: 0);
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException on an empty list.
        /// </summary>
        public bool GetAsBoolean()
        {
            return this[0] != 0x00;
        }

        /// <summary>
        /// Unlike GetAllAsString, zero bytes are kept as NUL characters.
        /// </summary>
        public string ToAsciiString()
        {
            var lEncoding = new ASCIIEncoding();
            return lEncoding.GetString(bytes: this.ToArray());
        }

        /// <summary>
        /// Joins the decimal byte values with no separator, so 01 0A gives 110.
        /// </summary>
        public string ToNumericString()
        {
            var lResult = "";
            foreach (var lByte in this)
            {
                lResult = lResult + lByte;
            }
            return lResult;
        }

        /// <summary>
        /// Truncates or zero-extends to exactly pHeaderSize bytes. If the list is shorter,
        /// zeros are appended.
        /// </summary>
        public void TrimToSize(long pHeaderSize)
        {
            // Truncation keeps the leading bytes, so 01 02 03 trimmed to 2 gives 01 02.
            var lByteArray = ToArray();
            var lByteArrayNew = new byte[pHeaderSize];
            Array.Copy(sourceArray: lByteArray, destinationArray: lByteArrayNew, length: Math.Min(lByteArray.Length, lByteArrayNew.Length));
            Clear();
            AddRange(collection: lByteArrayNew);
        }

        /// <summary>
        /// Every occurrence of the byte is swapped for the whole replacement sequence. Replacing 7E
        /// with 7D 5E turns 01 7E 02 into 01 7D 5E 02, and a null replacement just deletes the
        /// byte.
        /// </summary>
        public void Replace(byte pByteToReplace, List<byte> pReplacement)
        {
            var lTmp = new ByteList();
            foreach (var lByte in this)
            {
                if (lByte == pByteToReplace)
                {
                    if (pReplacement != null)
                    {
                        lTmp.AddRange(collection: pReplacement);
                    }
                    continue;
                }

                lTmp.Add(item: lByte);
            }
            Clear();
            foreach (var lByte in lTmp)
            {
                Add(item: lByte);
            }
        }

        /// <summary>
        /// Encodes the UTF-8 bytes of the hex text, not the raw bytes. A null or empty hex text
        /// gives null through Base64Encode.
        /// </summary>
        public string ToHexBase64String()
        {
            return Base64Encode(pString: ToHexadecimalString());
        }

        public static string Base64Encode(string pString)
        {
            if (string.IsNullOrEmpty(value: pString))
            {
                return null;
            }

            return Convert.ToBase64String(inArray: Encoding.UTF8.GetBytes(s: pString));
        }

        /// <summary>
        /// The window holds the last pSearch.Count bytes seen and is compared after each byte. An
        /// empty pSearch matches once this list has one byte, because the window shrinks back to
        /// zero length. An empty list never matches.
        /// </summary>
        public bool Contains(ByteList pSearch)
        {
            if (pSearch == null)
            {
                throw new ArgumentNullException();
            }

            var lT = new ByteList();
            for (var lI = 0; lI < Count; lI++)
            {
                var lB = this[lI];
                // Sliding window over every offset.
                lT.Add(item: lB);
                if (lT.Count > pSearch.Count)
                {
                    lT.RemoveAt(0);
                }
                if (lT.Count == pSearch.Count && lT.Equals(pOther: pSearch))
                {
                    return true;
                }
            }

            return false;
        }

        public bool AllBytesMaxValue()
        {
            foreach (var lByte in this)
            {
                if (lByte != Byte.MaxValue)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Cuts the list into consecutive chunks of pData.Count bytes from the start and drops the
        /// chunks equal to pData, so a match that straddles a chunk boundary stays. Leftover bytes
        /// shorter than a chunk are appended unchanged. With pData 0A 0B, the list 0A 0B 01 0A 0B
        /// becomes 01 0A 0B.
        /// </summary>
        public void Remove(ByteList pData)
        {
            if (pData == null || pData.Count < 1)
            {
                return;
            }

            var lTrimmedBuffer = new ByteList();
            var lTmp = new ByteList();
            for (var lI = 0; lI < Count; lI++)
            {
                var lCurrByte = this[lI];
                lTmp.Add(item: lCurrByte);

                if (lTmp.Count == pData.Count)
                {
                    if (!lTmp.Equals(pOther: pData))
                    {
                        lTrimmedBuffer.AddRange(lTmp);
                    }
                    lTmp.Clear();
                }
            }

            lTrimmedBuffer.AddRange(lTmp);
            Clear();
            AddRange(lTrimmedBuffer);
        }
    }
}
