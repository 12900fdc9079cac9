/*
 * Holds a file's bytes in a list, loaded from disk on first use, and reads or writes typed values
 * at a cursor. The cursor is BytePointer plus BitPointer, a bit index inside the current byte. Add
 * overloads convert a value to bytes or bits, write it at the cursor, grow the list with zero
 * bytes when the write runs past its end, and advance the cursor. Read methods decode a range
 * starting at the cursor and move it forward. SetBytePointerPosition and the Forward, Clear and
 * Crop methods reposition or resize. WriteFile writes the whole list back to File, leaving the
 * cursor unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.IO;
using MiriRex.Enum;
using Common_Journal.Helper;
using Common_Journal.Helper.Converter;

namespace MiriRex.Helper {
    public class ECRBinaryFile {
        private FileInfo mFile;
        /// <summary>
        /// Null until first read through Content. Every write replaces or mutates this list.
        /// </summary>
        private List<byte> mContent;
        /// <summary>
        /// in bytes
        /// </summary>
        private int mBytePointer;


        public FileInfo File {
            get { return mFile; }
            // Clearing Content first makes the next Content access reload from the new file, not
            // keep bytes from the old one.
            set {
                Content = null;
                mFile = value;
            }
        }
        public List<byte> Content {
            get {
               // Loads lazily, so content set explicitly, or changed since loading, is never
               // reloaded while mContent is non-null.
               if (mContent == null && File != null)
                   mContent = FileHelper.ReadAsByteArray(File.FullName).ToList();
               return mContent;
            }
            set { mContent = value; }
        }
        public int BytePointer {
            get { return mBytePointer; }
            set { mBytePointer = value; }
        }

        /// <summary>
        /// Bit index 0 to 7 within the byte at BytePointer. Byte-level writes reset it to 0.
        /// </summary>
        private int BitPointer { get; set; }

        public ECRBinaryFile() {
        }

        /// <summary>
        /// An empty file is created on disk when it is missing or pOverwrite is true, so the read
        /// below always has a file to load. The cursor starts at 0.
        /// </summary>
        public ECRBinaryFile(string pFilename, bool pOverwrite = false) {
            File = new FileInfo(pFilename);
            if (!File.Exists || pOverwrite) {
                using (System.IO.File.Create(pFilename)) {}
            }
            Content = FileHelper.ReadAsByteArray(pFilename).ToList();
        }

        /// <summary>
        /// The position is stored as given and the content is not padded, unlike
        /// SetBytePointerPosition.
        /// </summary>
        public ECRBinaryFile(string pFilename, int pPointerPosition):this(pFilename) {
            BytePointer = pPointerPosition;
        }

        public ECRBinaryFile(FileInfo pFile)
            : this(pFile.FullName) {
            
        }

        /// <summary>
        /// Only Number2 and ReversedHexNumber are handled; the other three formats throw
        /// NotImplementedException.
        /// </summary>
        public void Add(string pValue, int pLengthPerElementInByte, DataFormat pFormat) {
            //convert value and transform it to byte and then add it to the file
            switch (pFormat) {
                case DataFormat.Plain:
                    throw new NotImplementedException(); 
                case DataFormat.Number:
                    throw new NotImplementedException();
                case DataFormat.HexNumber:
                    throw new NotImplementedException();
                case DataFormat.Number2:
                    // The pieces from SplitString are joined in reverse order, converted with
                    // StringToByteArrayNative, and written one byte at a time from the cursor.
                    string[] number2Value = StringHelper.SplitString(pValue, 2);
                    Array.Reverse(number2Value);
                    string number2ValueString = "";
                    foreach (string lValue in number2Value) {
                        number2ValueString += lValue;
                    }
                    byte[] bytenumber2Value = ConvertHelper.StringToByteArrayNative(number2ValueString);
                    foreach (byte b in bytenumber2Value) {
                        Add(b);
                    }
                    return;
                case DataFormat.ReversedHexNumber:
                    string[] value = StringHelper.SplitString(pValue, 2);
                    // The buffer has exactly pLengthPerElementInByte slots, and slots with no
                    // piece stay 0. Writing runs from the last slot down, so with length 3 and two
                    // pieces the zero slot is written first, then piece 1, then piece 0.
                    byte[] xbytes = new byte[pLengthPerElementInByte];
                    for (int i = 0; i < value.Length; i ++) {
                        string n = value[i];
                        xbytes[i] = (byte)ConvertHelper.HexadecimalToDecimal(n);
                    }
                    for (int i = xbytes.Length - 1; i > -1; i--) {
                        Add(xbytes[i]);
                    }
                    break;
                default:
                    throw new ArgumentOutOfRangeException("pFormat");
            }
        }

        public void Add(string pString, int pLengthInByte) {
            // The byte count of the converted string is fixed by pLengthInByte and passed to
            // StringToByteArray.
            byte[] bString = ConvertHelper.StringToByteArray(pString, pLengthInByte, ByteEncoding.Character);
            Add(bString);
        }

        public void Add(int pInteger, int pLengthInByte, DataFormat pNumberFormat = DataFormat.Number) {
            Add((long)pInteger, pLengthInByte, pNumberFormat);
        }

        /// <summary>
        /// The int overloads end here. ECRFormatConverter turns the decimal text into pLengthInByte
        /// bytes, which are written at the cursor.
        /// </summary>
        public void Add(long pInteger, int pLengthInByte, DataFormat pNumberFormat = DataFormat.Number) {
            byte[] value = ECRFormatConverter.ConvertValue(pInteger.ToString(), pNumberFormat, pLengthInByte);
            Add(value);
        }

        public void Add(int pNumber, int pLengthInBits, bool pAsBits) {
            // Without pAsBits the length argument is used as a byte count, not a bit count.
            if (pAsBits == false) {
                Add(pNumber, pLengthInBits, DataFormat.Number);
                return;
            }
            var bits = ConvertHelper.DecimalToBitArray(pNumber);
            // Pads with pLengthInBits - 1 false bits. The loop below stops once counter, the number
            // of bits written, reaches pLengthInBits, so exactly pLengthInBits bits are written.
            for (int i = 1; i < pLengthInBits; i++) {
                bits.Add(false);
            }

            int counter = 1;
            foreach (var m in bits) {
                Add(m);
                if (counter == pLengthInBits) return;
                counter++;
            }
        }

        public void Add(int pInteger, DataFormat pNumberFormat = DataFormat.Number) {
            if (pNumberFormat == DataFormat.HexNumber) {
                // The byte count is half the number of hex digits, rounded up. For example, 255 is
                // "FF", which gives 1 byte, and 65536 is "10000", which gives 3.
                int expectedLength = (int)Math.Ceiling(ConvertHelper.DecimalToHexadecimal(pInteger).Length / (double)2);
                Add(pInteger, expectedLength, pNumberFormat);
            }
            else {
                // For non-hex formats the byte count is the decimal digit count halved, rounding
                // down, when there is more than one digit. For example, 7 gives 1 byte, 42 gives
                // 1, and 12345 gives 2.
                int expectedLength = pInteger.ToString().Length;
                int lenghtInBytes = expectedLength;
                if (expectedLength > 1) lenghtInBytes = expectedLength / 2;
                Add(pInteger, lenghtInBytes, pNumberFormat);
            }
        }

        /// <summary>
        /// index of 0 = 1th pos
        /// </summary>
        /// <param name="pByte"></param>
        public void Add(byte pByte) {
            // The write lands at BytePointer. If some bits of that byte were set through
            // Add(bool), this byte replaces it, because BytePointer has not advanced yet.
            BytePointer = WriteToByteArray(BytePointer, pByte);
            BitPointer = 0;
        }

        /// <summary>
        /// index of 0 = 1th pos
        /// </summary>
        /// <param name="pBytes"></param>
        public void Add(byte[] pBytes) {
            BytePointer = WriteToByteArray(BytePointer, pBytes);
            BitPointer = 0;
        }

        public void AddEmptyByte(int pNumberOfBytes) {
            for (int i = 0; i < pNumberOfBytes; i++) {
                AddEmptyByte();
            }
        }

        public void AddEmptyByte() {
            Add((byte)0);
        }

        public void Add(bool pBit) {
            // Grows by one zero byte when the cursor sits at the end. Eight consecutive calls fill
            // one byte, then move the cursor to the next byte.
            if (Content.Count <= BytePointer) {
                AppendToByteArray();
            }
            Content[BytePointer] = BinaryHelper.SetBit(Content[BytePointer], BitPointer, pBit);
            BitPointer++;
            if (BitPointer > 7) {
                BytePointer++;
                BitPointer = 0;
            }
        }

        /// <summary>
        /// Writes a bit at an explicit position without moving the cursor. The content grows by at
        /// most one byte, so pByteIndex must be no more than Content.Count.
        /// </summary>
        public void Add(bool pValue, int pByteIndex, int pBitIndex) {
            if (Content.Count <= BytePointer) {
                AppendToByteArray();
            }
            if (Content.Count <= pByteIndex) {
                Content.Add(0);
            }
            Content[pByteIndex] = BinaryHelper.SetBit(Content[pByteIndex], pBitIndex, pValue);
        }

        private void OutputCurrentByte() {
            OutputByte(BytePointer);
        }

        /// <summary>
        /// Prints the byte as decimal, hex and a bit string to the console for inspection; Content
        /// is not changed.
        /// </summary>
        private void OutputByte(int pPosition) {
            int byteValue = Content[pPosition];
            string hexValue = ConvertHelper.DecimalToHexadecimal(Content[BytePointer]);
            var bitArray = ConvertHelper.DecimalToBitArray(byteValue);
            string bitValue = "";
            foreach (var tBitItem in bitArray) {
                bitValue += "" + (tBitItem ? "1" : "0");
            }
            bitValue = StringHelper.ReverseString(bitValue);
            Console.WriteLine(BytePointer + ": ByteValue: " + byteValue + "d / " + hexValue + "hex / " + bitValue + "bin");
        }

        public void AddEmptyBit() {
            Add(false);
        }

        /// <summary>
        /// writing the attached file
        /// </summary>
        public void WriteFile() {
            // Writes every byte of Content regardless of the cursor.
            if (File == null || File.Directory == null)
                throw new Exception("Directory not set");
            if (Content == null)
                throw new Exception("nothing to write");
            string filename = File.FullName;
            // The existing file is deleted first because FileInfo.OpenWrite does not truncate.
            // Without the delete, shorter content would leave trailing old bytes.
            PrepareOutputFileAndDirectory(File.Directory.FullName, filename);
            using (BinaryWriter writer = new BinaryWriter(File.OpenWrite())) {
                writer.Write(Content.ToArray());
                writer.Close();
                writer.Dispose();
            }
        }

        public string ReadBytesAsHexNumber(int pNumberOfBytes) { 
            // Reads the inclusive range of pNumberOfBytes bytes, splits the text into
            // two-character pieces and joins them last piece first, then advances the cursor by
            // the byte count.
            string bytesReadResult = BinaryHelper.GetByteRangeAsNumber3(Content.ToArray(), BytePointer, BytePointer + (pNumberOfBytes - 1));
            string[] splittedListOfbytesInString = StringHelper.SplitString(bytesReadResult, 2);
            bytesReadResult ="";
            for (int i = splittedListOfbytesInString.Length - 1; i > -1; i -- ) {
                bytesReadResult += splittedListOfbytesInString[i];
            }
            BytePointer += pNumberOfBytes;
            return bytesReadResult;
        }

        
        /// <summary>
        /// Read the next x bytes from the bvinary file and convert it to the coresponding number value
        /// 
        /// (REMARK: high byte first led to a high byte last
        /// </summary>
        /// <param name="pNumberBytes">Number of bytes to read</param>
        /// <param name="pFormat">Format of value</param>
        /// <returns>value in decimal</returns>
        public long ReadBytesAsNumber(int pNumberBytes, DataFormat pFormat = DataFormat.Plain, bool pExactLength = true) {
            // With pExactLength true the range is inclusive, covering exactly pNumberBytes bytes. With
            // false it also takes one extra byte, although the cursor still advances by only
            // pNumberBytes.
            int startOfBytes = BytePointer;            
            int endOfBytes ;
            if (pExactLength)
                endOfBytes = BytePointer + (pNumberBytes - 1);
            else
                endOfBytes = BytePointer + (pNumberBytes );
            // Any exception, including an unsupported format, yields 0. For Plain the cursor is
            // advanced before Int64.Parse, so a parse failure still moves it; for the other
            // formats a failure leaves it in place.
            try {
                if (pFormat == DataFormat.Plain) {
                    string bytesReadResult = BinaryHelper.GetByteRangeAsNumberPlain(Content.ToArray(), startOfBytes, endOfBytes);
                    BytePointer += pNumberBytes;
                    return Int64.Parse(bytesReadResult);
                }
                else if (pFormat == DataFormat.Number || pFormat == DataFormat.ReversedHexNumber) {
                    long returnValue = BinaryHelper.GetByteRangeAsNumberECRFormat(Content.ToArray(), startOfBytes, endOfBytes);
                    BytePointer += pNumberBytes;
                    return returnValue;
                }
                else if (pFormat == DataFormat.Number2) {
                    long returnValue = BinaryHelper.GetByteRangeAsNumberECRFormat2(Content.ToArray(), startOfBytes, endOfBytes);
                    BytePointer += pNumberBytes;
                    return returnValue;
                }
                else if (pFormat == DataFormat.HexNumber) {
                    int value = BinaryHelper.GetByteRangeAsNumberECRFormatFromHex(Content.ToArray(), startOfBytes, endOfBytes);
                    BytePointer += pNumberBytes;
                    return value;
                }
                throw new NotImplementedException();
            }
            catch (Exception) {
                return 0;
            }
        }

        /// <summary>
        /// Reads one byte in Number format and advances the cursor by one.
        /// </summary>
        public long ReadBytesAsNumber() {
            return ReadBytesAsNumber(1, DataFormat.Number, true);
        }
        
        public string ReadByteAsCharacter(int pNumberOfBytes, bool pExactLength = true, bool pStrip = true) {
            // Uses the same range rule as ReadBytesAsNumber: inclusive when pExactLength is true,
            // one extra byte otherwise. The cursor advances by pNumberOfBytes in both cases.
            string charValue = pExactLength ? BinaryHelper.GetByteRangeAsAscii(Content.ToArray(), BytePointer, BytePointer + (pNumberOfBytes - 1),pStrip) : BinaryHelper.GetByteRangeAsAscii(Content.ToArray(), BytePointer, BytePointer + (pNumberOfBytes),pStrip);
            BytePointer += pNumberOfBytes;
            return charValue;
        }

        public bool ReadBit(int pBitIndex) {
            // Peeks at a bit of the current byte; neither pointer moves.
            return BinaryHelper.GetBitOfByteArray(Content.ToArray(), BytePointer, pBitIndex);
        }

        public bool ReadBit() {
            // Reads at the bit cursor and advances it the same way Add(bool) does, so reads and
            // bit writes stay in step.
            bool value = BinaryHelper.GetBitOfByteArray(Content.ToArray(), BytePointer, BitPointer);
            BitPointer++;
            if (BitPointer > 7) {
                BitPointer = 0;
                BytePointer++;
            }
            return value;
        }

        public List<bool> ReadBits(int pNumberOfBits) {
            List<bool> bits = new List<bool>();
            for (int i = 0; i < pNumberOfBits; i++) {
                bits.Add(ReadBit());
            }
            return bits;
        }

        public int ReadBitsAsNumber(int pNumberOfBits) {
            List<bool> bits = ReadBits(pNumberOfBits);
            // Bits go into the BitArray in read order, the first bit read at index 0.
            return ConvertHelper.BitArrayToInteger(new BitArray(bits.ToArray()));
        }

        public bool NextByte() {
            // When the cursor is exactly at the end, a zero byte is appended first, so the cursor
            // ends at the new Content.Count. This method always returns true, so the counted
            // overload never stops early.
            if (BytePointer == Content.Count)
                AppendToByteArray(new byte[1]);
            BytePointer++;
            BitPointer = 0;
            return true;
        }

        public bool NextByte(int pNumberBytes) {
            for (int i = 0; i < pNumberBytes; i++) {
                if (NextByte() == false) return false;
            }
            return true;
        }

        private void AppendToByteArray() {
            AppendToByteArray(new byte[1]);
        }

        private void PrepareOutputFileAndDirectory(string pDir, string pFilename) {
            PrepareOutputDirectory(pDir);
            PrepareOutputFile(pFilename);
        }

        private void PrepareOutputDirectory(string pDir) {
            if (Directory.Exists(pDir) == false) Directory.CreateDirectory(pDir);
        }

        private void PrepareOutputFile(string pFilename) {
            // Delete failures are only printed. OpenWrite then writes over the existing file from
            // the start.
            if (System.IO.File.Exists(pFilename)) {
                try {
                    System.IO.File.Delete(pFilename);
                }
                catch (Exception exc) {
                    Console.WriteLine(exc.Message);
                }
            }
        }

        private int WriteToByteArray(int pFromByte, int pContentToWrite) {
            // Convert.ToByte throws OverflowException for values outside 0 to 255.
            byte lValue = Convert.ToByte(pContentToWrite);
            byte[] bContent = new byte[1];
            bContent[0] = lValue;
            return WriteToByteArray(pFromByte, bContent, false);
        }

        private int WriteToByteArray(int pFromByte, byte[] pContentToWrite, bool pSkipZeroBytes = false) {
            //check wether the array is to long or not
            //if it is to long: add additional bytes
            if (Content.Count < pFromByte + pContentToWrite.Length) {
                int writingLength = pContentToWrite.Length + pFromByte - Content.Count;
                AppendToByteArray(new byte[writingLength]);
            }

            foreach (byte b in pContentToWrite) {
                // Skipped zero bytes do not advance the position, so later bytes shift toward the
                // start. The return value is the index after the last byte written.
                if (pSkipZeroBytes && b == 0)
                    continue;
                Content[pFromByte] = b;
                pFromByte++;
            }

            return pFromByte;
        }

        private void AppendToByteArray(byte[] pDataToAppend) {
            // Replaces Content with a new list, so any reference to the old list no longer sees
            // later writes.
            Content = BinaryHelper.Append(Content.ToArray(), pDataToAppend).ToList();
        }

        public void SetBytePointerPosition(int pPointerPosition) {
            // Creates an empty list when Content is still null after the lazy load, for example
            // when File is unset.
            if (Content == null) {
                Content = new List<byte>();
            }
            //bytepointer position can only be set to a valid position of the array
            if (Content.Count < pPointerPosition) {
                // Pads so the cursor may equal Count, one past the last byte. For example, Count 3
                // and position 5 appends 2 zeros.
                AppendToByteArray(new byte[pPointerPosition - Content.Count]);
            }
            BytePointer = pPointerPosition;
            BitPointer = 0;
        }

        public void SetBytePointerToEnd() {
            // Places the cursor on the last existing byte rather than after it, so the next byte
            // Add overwrites that byte.
            SetBytePointerPosition(Content.Count - 1);
        }

        public void ForwardBytePointer(int pAmount = 1) {
            // Pads the content when moving past the end, unlike AddToBytePointer, which changes
            // only the number.
            SetBytePointerPosition(BytePointer + pAmount);
        }
        
        /// <summary>
        /// 0x4F0
        /// </summary>
        /// <param name="pPositionAsHexValue"></param>
        public void SetBytePointerPosition(string pPositionAsHexValue) {
            // The position comes from the hex text through HexadecimalToDecimal, then follows the
            // decimal overload.
            int decPosi = ConvertHelper.HexadecimalToDecimal(pPositionAsHexValue);
            SetBytePointerPosition(decPosi);
        }

        public void SetBitPointer(int pBitIndex) {
            // Not range-checked. Add(bool) and ReadBit move to the next byte only once the index
            // exceeds 7.
            BitPointer = pBitIndex;
        }

        /// <summary>
        /// copying the file to the defined directory
        /// </summary>
        /// <param name="pTargetDirectory"></param>
        public void CopyTo(string pTargetDirectory) {
            // Copies the file on disk, not Content, so unsaved in-memory changes are not in the
            // copy.
            if (string.IsNullOrEmpty(pTargetDirectory)) throw new ArgumentNullException("pTargetDirectory");

            if (Directory.Exists(pTargetDirectory) == false) Directory.CreateDirectory(pTargetDirectory);

            string targetFile = pTargetDirectory + "/" + File.Name;

            if (System.IO.File.Exists(targetFile)) System.IO.File.Delete(targetFile);
            System.IO.File.Copy(File.FullName, targetFile);

            // Switching File clears Content, so later reads load the copied file.
            File = new FileInfo(targetFile);
        }

        public void Add(long pDepartmentID, int pLengthInByte) {
            // The long is cast to int before conversion, so values outside the int range wrap.
            Add((int)pDepartmentID, pLengthInByte, DataFormat.Number);
        }

        public void Add(long pDepartmentID) {
            Add((int)pDepartmentID, DataFormat.Number);
        }

        /// <summary>
        /// Each id is written through Add(long, int, DataFormat), one after another from the
        /// cursor.
        /// </summary>
        public void Add(List<long> pPluIds, int pLengthPerElementInByte, DataFormat pFormat) {
            foreach (long id in pPluIds) {
                Add(id, pLengthPerElementInByte, pFormat);
            }
        }

        public void Add(List<int> pDepartmentID) {
            // Each id defaults to one byte.
            Add(pDepartmentID, 1);
        }

        public void Add(List<int> pDepartmentID, int pLengthPerElementInByte) {
            foreach (int id in pDepartmentID) {
                Add((long)id, pLengthPerElementInByte);
            }
        }

        /// <summary>
        /// The end index is exclusive: from 2 to 5 zeroes bytes 2, 3 and 4 and leaves the cursor at
        /// 5. The start is padded first if it lies beyond the content.
        /// </summary>
        public void ClearByteRange(int pRangeFromByte, int pRangeToByte) {
            SetBytePointerPosition(pRangeFromByte);
            int counter = pRangeToByte - pRangeFromByte;
            for (int i = 0; i < counter; i ++) Add((byte)0);
        }

        public void AddEmptyBit(int pNumberOfBits) {
            for (int i = 0; i < pNumberOfBits; i ++) {
                AddEmptyBit();
            }
        }

        /// <summary>
        /// adds value as a byte represenation of that number
        /// </summary>
        /// <param name="pValue"></param>
        public void Add(string pValue, bool pAsNumber) {
            Add(pValue, 1, pAsNumber);
        }

        public void Add(string pValue, int pLengthPerElementInByte, bool pAsNumber) {
            if (pAsNumber) {
                long valueAsNumber = ConvertHelper.StringToDecimal(pValue);
                Add(valueAsNumber, pLengthPerElementInByte);
                return;
            }
            throw new NotImplementedException();
        }

        public void CropToLength(int pTargetLength) {
            int currentLength = Content.Count;
            int targetLength = pTargetLength;
            if (currentLength > targetLength) {
                // The start index reduces to pTargetLength, and DeleteByteRange removes that index
                // through the end. For example, 10 bytes cropped to 6 keeps indices 0 to 5.
                DeleteByteRange((currentLength - (currentLength - targetLength)), currentLength);
            }
            else {
                // Shorter content is padded with zeros at the end while the cursor stays where it
                // was; afterwards the cursor is clamped to the new length.
                int counter = targetLength - currentLength;
                for (int i = 0; i < counter; i++ ) {
                    AddEmptyByteToEnd();
                }
            }
            if (BytePointer > pTargetLength) BytePointer = pTargetLength;
        }

        /// <summary>
        /// Adding byte at the end of the content - without forwarding the byte pointer
        /// </summary>
        private void AddEmptyByteToEnd() {
            int oldPointer = BytePointer;
            // Appends at the true end by writing one byte just past the last one. The cursor is
            // then restored.
            SetBytePointerPosition(Content.Count);
            AddEmptyByte();
            SetBytePointerPosition(oldPointer);
        }

        private void DeleteByteRange(int pFrom, int pTo) {
            // Both ends are inclusive. Indices past the end of Content are ignored.
            List<byte> lNewBytes = new List<byte>();
            int counter = 0;
            if (Content != null) {
                foreach (byte b in Content) {
                    if (counter < pFrom || counter > pTo) {
                        lNewBytes.Add(b);
                    }
                    counter++;
                }
            }
            Content = lNewBytes;
        }


        public void Overwrite(int pValue) {
            // Only the first byte of a one-byte Number conversion is written.
            byte[] convertedValue = ECRFormatConverter.ConvertValue(pValue.ToString(), DataFormat.Number, 1);
            Overwrite(convertedValue[0]);
        }

        public void Overwrite(byte pByte) {
            // No padding here, so BytePointer must be less than Content.Count. BitPointer is left
            // unchanged.
            Content[BytePointer] = pByte;
            BytePointer++;
        }

        public byte[] GetByteRange(int pStartByte, int pEndByte) {
            // Inclusive on both ends: 2 to 4 returns 3 bytes. The cursor does not move.
            byte[] lResultByteArray = new byte[pEndByte - pStartByte + 1];
            int lResultCounter = 0;
            for (int i = pStartByte; i <= pEndByte; i++) {
                lResultByteArray[lResultCounter++] = Content[i];
            }
            return lResultByteArray;
        }

        public void AddToBytePointer(int pAmount) {
            // Unlike ForwardBytePointer, the content is never padded, so a later read may fall
            // outside Content.
            BytePointer += pAmount;
        }
    }

}
