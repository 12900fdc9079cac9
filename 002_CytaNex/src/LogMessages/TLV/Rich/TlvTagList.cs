/*
 * Builds and serializes TLV structures. A TlvData element holds one of three things: raw bytes
 * with an offset and length, a plain value turned into bytes on demand, or a list of child
 * elements. TlvDataList collects elements and offers typed Add overloads that pick the tag's data
 * type; ToPlainBytes concatenates the encodings. Each element encodes as one tag byte, a length in
 * short or long form, then its value, and children are encoded recursively. TlvTagList finds tag
 * definitions by description.
 */
using System;
using System.Collections.Generic;
using System.Text;

using CytaNex.Commands;
using CytaNex.Commands.BaseCommands.Transaction;
using CytaNex.Helper;
using CytaNex.Helper.ByteList;
using CytaNex.LogMessages.Helper;


namespace CytaNex.LogMessages.TLV.Rich
{
    public class TlvTagList : List<TLVTag>
    {
        /// <summary>
        /// Linear search comparing each tag's Description with the enum member's name. It returns
        /// the first match, or null when none matches.
        /// </summary>
        public TLVTag GetByDescription(LogMessageTLVTagConverter.FieldDescription pDescription)
        {
            foreach (TLVTag lTag in this)
            {
                if (lTag.Description == pDescription.ToString())
                {
                    return lTag;
                }
            }
            
            return null;
        }
    }
    public class TlvData
    {
        #region Properties
        /// <summary>
        /// Holds the bytes given to a constructor, or the last bytes the RawData getter computed
        /// from PlainValue.
        /// </summary>
        private ByteList mRawData { get; set; }
        
        public TLVTag TLVTag { get; set; }
        public List<TlvData> SubTlv { get; set; }
        /// <summary>
        /// When PlainValue is set, each read recomputes the bytes from its runtime type and stores
        /// them in mRawData; otherwise the stored bytes are returned. A PlainValue of another type,
        /// such as a DateTime, leaves the stored bytes as they were.
        /// </summary>
        public ByteList RawData
        {
            get
            {
                if(PlainValue != null)
                {
                    if(PlainValue is Int64)
                    {
                        // Int64 becomes minimal big-endian bytes. For 300, GetBytes gives 2C 01 00
                        // …, trimming gives 2C 01, and reversing gives 01 2C.
                        Int64 lValue = Int64.Parse(PlainValue.ToString());
                        mRawData = new ByteList(BitConverter.GetBytes(lValue));
                        mRawData = mRawData.TrimZeroBytesEnd();
                        mRawData.Reverse();
                    }else if (PlainValue is Int32)
                    {
                        // Int32, unlike Int64, is written as unsigned BCD.
                        mRawData = ConvertHelper.IntToUnsigendBCD((int)PlainValue);
                    }else if(PlainValue is Decimal)
                    {
                        // Decimal is written in hundredths, as RawDataToString reads it back:
                        // 12.34 gives 1234. A value outside the Int32 range after that throws.
                        Int32 lValue = (Int32)((Decimal)PlainValue * 100);
                        mRawData = ConvertHelper.IntToSignedBCD(lValue, false);
                    }else if (PlainValue is String)
                    {
                        mRawData = ConvertHelper.StringToByteArrayNative((string)PlainValue);
                    }else if (PlainValue is ByteList)
                    {
                        // The same ByteList instance is returned, so later changes to it show in
                        // the encoding.
                        mRawData = PlainValue as ByteList;
                    }
                }

                return mRawData;
            }
        }

        /// <summary>
        /// Copies Length bytes from the stored bytes, starting at ValueOffset. It reads mRawData
        /// directly, not the RawData getter. It throws if no bytes are stored or if the range runs
        /// past their end.
        /// </summary>
        public ByteList Value
        {
            get
            {
                byte[] lValueData = new byte[Length];

                Array.Copy(mRawData.ToArray(), ValueOffset, lValueData, 0, Length);
                return new ByteList(lValueData);
            }
        }
        #endregion
        
        /// <summary>
        /// Length and ValueOffset are set only by the first two constructors and stay 0 otherwise.
        /// </summary>
        public readonly int Length;
        /// <summary>
        /// Selects the long length form in ToPlainBytes.
        /// </summary>
        public bool LengthByteLengthSpecificationNeeded { get; set; }
        public readonly int ValueOffset;
        public object PlainValue { get; set; }
        /// <summary>
        /// When set, ToPlainBytes puts 0x00 before a value whose first byte has its top bit set.
        /// </summary>
        public bool AddPositiveIntegerByte { get; set; }
        public String ValueAsString
        {
            get { 
                // The same RawData bytes are read through ConvertHelper according to the tag's
                // DataType, so the tag type decides how the value prints.
                return ConvertHelper.RawDataToString(RawData, TLVTag.DataType);
            }
        }

        public TlvData(byte pTag, string pDescription, TLVDataType pType, int pLength, int pValueOffset, ByteList pRawData)
        {
            TLVTag = new TLVTag(pTag, pDescription, pType);
            Length = pLength;
            ValueOffset = pValueOffset;
            mRawData = pRawData;
        }
        public TlvData(TLVTag pTag, Int32 pLength, Int32 pValueOffset, ByteList pRawData)
        {
            TLVTag = new TLVTag(pTag);
            Length = pLength;
            ValueOffset = pValueOffset;
            mRawData = pRawData;
        }
        /// <summary>
        /// Builds a container. In ToPlainBytes its value is the concatenated encoding of pSubTLV,
        /// which is kept as the same list.
        /// </summary>
        public TlvData(TLVTag pTag, List<TlvData> pSubTLV)
        {
            TLVTag = new TLVTag(pTag);
            SubTlv = pSubTLV;
        }
        /// <summary>
        /// Unlike the constructors above, this one keeps the given tag instance itself rather than
        /// a copy. Which of these two overloads runs is chosen at compile time from the argument's
        /// static type.
        /// </summary>
        public TlvData(TLVTag pTag, ByteList pPlainValue)
        {
            TLVTag = pTag;
            PlainValue = pPlainValue;
        }
        public TlvData(TLVTag pTag, object pPlainValue)
        {
            TLVTag = pTag;
            PlainValue = pPlainValue;
        }
        public override string ToString()
        {
            string lResult = "";
            lResult += TLVTag.ToString();
            if (RawData != null)
            {
                lResult += " Len: " + RawData.Count;
            }
            
            lResult += " ValStr: "+ ValueAsString;
            return lResult;
        }
        /// <summary>
        /// Returns null when there is no tag; this method's own child loop and
        /// TlvDataList.ToPlainBytes both skip such elements.
        /// </summary>
        public IEnumerable<byte> ToPlainBytes()
        {
            if(TLVTag == null)
            {
                return null;
            }

            ByteList lBytes = new ByteList { TLVTag.Code };
            int lLen = 0;
            ByteList lValue = RawData;
            // Children, when present, replace RawData as the value, each encoded by this same
            // method.
            if (SubTlv != null)
            {
                ByteList lTempRawData = new ByteList();
                foreach (var lSubData in SubTlv)
                {
                    var lData = lSubData.ToPlainBytes();
                    if(lData != null)
                    {
                        lTempRawData.AddRange(lData);
                    }                    
                }
                lValue = lTempRawData;
            }

            // ASN.1 octect integer should be positive
            if (AddPositiveIntegerByte && lValue != null && lValue.Count > 0)
            {
                var lBitval = new System.Collections.BitArray(lValue.ToArray());
                // BitArray numbers the bits of byte 0 from the least significant, so index 7 is
                // the top bit of the first byte. C8 becomes 00 C8 with length 2, while 01 2C stays
                // as it is.
                if (lBitval[7])
                {
                    ByteList tempList = new ByteList { 0x0 };
                    tempList.AddRange(lValue);
                    lValue = tempList;
                }
            }

            if (lValue != null)
            {
                lLen = lValue.Count;
            }
            // The long form writes a byte of 0x80 plus the count of length bytes, then the length
            // as minimal big-endian bytes, so 300 is written 82 01 2C.
            if (LengthByteLengthSpecificationNeeded)
            {
                ByteList lLenBytes = new ByteList(BitConverter.GetBytes(lLen));
                lLenBytes = lLenBytes.TrimZeroBytesEnd();
                lLenBytes.Reverse();
                var len = lLenBytes.Count;
                byte lLenByte = (byte)(128 + len);
                lBytes.Add(lLenByte);
                lBytes.AddRange(lLenBytes);
            }
            else
            {
                // The cast keeps only the low eight bits, so a length of 300 would be written as
                // 2C.
                lBytes.Add((byte)lLen);
            }
            if (lValue != null)
            {
                lBytes.AddRange(lValue);
            }
            return lBytes;
        }

    }
    public class TlvDataList : List<TlvData>
    {        
        /// <summary>
        /// Copies each element through the four-argument constructor, which fixes its current
        /// RawData as bytes under a copied tag. Plain values, children and the encoding flags are
        /// not carried over. For container-type elements, one level of children is rebuilt by
        /// parsing RawData as one-byte tags and one-byte lengths; each child gets an empty
        /// description, type None and offset 0.
        /// </summary>
        public TlvDataList(IEnumerable<TlvData> pTLV)
        {
            if (pTLV != null)
            {
                foreach (TlvData lData in pTLV)
                {
                    TlvData lTempData = new TlvData(lData.TLVTag,lData.Length,lData.ValueOffset,lData.RawData);
                    if (lTempData.TLVTag.DataType == TLVDataType.TLVContainer)
                    {
                        lTempData.SubTlv = new TlvDataList();

                        if (lTempData.RawData != null)
                        {
                            // j advances only inside the loop body: past the tag, then the length,
                            // then lLen value bytes.
                            for (int j = 0; j < lTempData.RawData.Count;)
                            {
                                int lTag = Convert.ToInt32(lTempData.RawData[j]);
                                j++;
                                int lLen = Convert.ToInt32(lTempData.RawData[j]);
                                j++;
                                ByteList lData1 = new ByteList();
                                for (int x = 0; x < lLen; x++)
                                {
                                    if (lTempData.RawData != null)
                                    {
                                        lData1.Add(lTempData.RawData[j]);
                                    }
                                    j++;
                                }
                                TLVTag lTagTemp = new TLVTag((byte) lTag,"",TLVDataType.None);
                                lTempData.SubTlv.Add(new TlvData(lTagTemp, lLen, 0, lData1));
                            }
                        }
                    }
                    
                    Add(lTempData);
                }
            }
        }
        public TlvDataList()
        {
            
        }

        /// <summary>
        /// Appends the same element instances, not copies, and ignores a null list. This overload
        /// is what lets a TlvDataList appear as one entry in a collection initializer, as in
        /// ProtocolData.ToTLV.
        /// </summary>
        public void Add(TlvDataList pOtherList)
        {
            if (pOtherList != null)
            {
                foreach (TlvData lTlvData in pOtherList)
                {
                    Add(lTlvData);
                }
            }
        }

        public void Add(byte pTag, string pDescription, ByteList pDataAsBytes, bool pLengthByteLengthSpecification = false, bool pAddPositiveByte = false)
        {
            // Byte data is always tagged ObjectIdentifier, whatever it holds. The list becomes
            // PlainValue, so RawData returns that same list.
            var lData = new TlvData(new TLVTag(pTag, pDescription, TLVDataType.ObjectIdentifier),pDataAsBytes) { LengthByteLengthSpecificationNeeded = pLengthByteLengthSpecification,AddPositiveIntegerByte = pAddPositiveByte};
            Add(lData);
        }

        public void Add(byte pTag, String pDescription, Int64 pNumericData)
        {
            // Tagged UnsignedBcd, yet RawData encodes the boxed Int64 as minimal big-endian bytes,
            // not BCD.
            TlvData lData = new TlvData(new TLVTag(pTag, pDescription, TLVDataType.UnsignedBcd), pNumericData);
            Add(lData);
        }

        public void Add(byte pTag, String pDescription, Decimal pNumericData)
        {
            // Tagged SignedBcd; RawData encodes the value in hundredths as signed BCD.
            TlvData lData = new TlvData(new TLVTag(pTag, pDescription, TLVDataType.SignedBcd), pNumericData);
            Add(lData);
        }

        public void Add(byte pTag, String pDescription, DateTime pDateTime)
        {
            var lTag = new TLVTag(pTag, pDescription, TLVDataType.Ascii);
            // The element stores the computed ASN.1 date string.
            var lDateString = ConvertHelper.DateTime2UTCAsn1(pDateTime);
            TlvData lData = new TlvData(lTag, lDateString);
            Add(lData);
        }

        public void Add(byte pTag, String pDescription, String pString)
        {
            // Tagged Ascii; RawData turns the string into bytes through
            // ConvertHelper.StringToByteArrayNative.
            TlvData lData = new TlvData(new TLVTag(pTag, pDescription, TLVDataType.Ascii), pString);
            Add(lData);
        }

        public void Add(byte pTag,String pDescription,TlvDataList pSubTlv,bool pLengthByteLength = false,bool pAddPositiveByte = false)
        {
            // The sub-list becomes the children, so the encoded value is their concatenated bytes;
            // pLengthByteLength picks the long length form.
            TlvData lTlvStruct = new TlvData(new TLVTag(pTag,pDescription,TLVDataType.TLVContainer),pSubTlv) {LengthByteLengthSpecificationNeeded = pLengthByteLength};
            lTlvStruct.AddPositiveIntegerByte = pAddPositiveByte;
            Add(lTlvStruct);
        }
        /// <summary>
        /// Numbers each element and its children by path, such as 1.2 for the second child of the
        /// first element, down to six levels. Deeper children are not printed.
        /// </summary>
        public override string ToString()
        {
            int j = 1;
            string lResult = "";
            foreach (TlvData lData in this)
            {
                if (lData != null)
                {
                    lResult += "\n" + j + ": " + lData;
                    if (lData.SubTlv != null)
                    {
                        int k = 1;
                        foreach (TlvData lSubData in lData.SubTlv)
                        {
                            lResult += "\n" + j + "." + k + ": " + lSubData;
                            int l = 1;
                            if (lSubData.SubTlv != null)
                            {
                                foreach (TlvData lSubData2 in lSubData.SubTlv)
                                {
                                    lResult += "\n" + j + "." + k + "." + l + ": " + lSubData2;
                                    l++;
                                    if (lSubData2.SubTlv != null)
                                    {
                                        int n = 1;
                                        foreach (TlvData lSubData3 in lSubData2.SubTlv)
                                        {
                                            lResult += "\n" + j + "." + k + "." + l + "." + n + ": " + lSubData3;
                                            n++;

                                            if (lSubData3.SubTlv != null)
                                            {
                                                int e = 1;
                                                foreach (TlvData lSubData4 in lSubData3.SubTlv)
                                                {
                                                    lResult += "\n" + j + "." + k + "." + l + "." + n + "." + e + "." + lSubData4;
                                                    e++;
                                                    if (lSubData4.SubTlv != null)
                                                    {
                                                        int d = 1;
                                                        foreach (TlvData lSubData5 in lSubData4.SubTlv)
                                                        {
                                                            lResult += "\n" + j + "." + k + "." + l + "." + n + "." + e + "." + d + ": " + lSubData5;
                                                            d++;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            k++;
                        }
                    }
                    j++;
                }
            }

            return lResult;
        }
        /// <summary>
        /// Concatenates each element's encoding in list order; elements without a tag add nothing.
        /// </summary>
        public ByteList ToPlainBytes()
        {
            ByteList lResult = new ByteList();
            foreach (TlvData lTlv in this)
            {
                IEnumerable<byte> lRawData = lTlv.ToPlainBytes();
                if (lRawData != null)
                {
                    lResult.AddRange(lRawData);
                }

            }
            return lResult;
        }

    }
}
