using System;
using System.Text;
using CytaNex.Helper.ByteList;

namespace BribeLix.FileInterpreter
{
    /// <summary>
    /// One command for the TSE communication file. After FinalizeCommand the list holds one
    /// 512-byte sector: bytes 0-3 write index, byte 4 command code, byte 5 sub code, bytes 6-7
    /// data length, then the data, zero padded. All integers are big-endian.
    /// </summary>
    public class SwissbitCommand : ByteList
    {
        public const int SectorSize = 512;
        private const int HeaderSize = 8;
        private static int sWriteIndex;

        private readonly ByteList mData = new ByteList();

        public byte Code { get; }
        public byte SubCode { get; }
        public string Name { get; }

        public SwissbitCommand(byte pCode, byte pSubCode, string pName)
        {
            Code = pCode;
            SubCode = pSubCode;
            Name = pName;
        }

        /// <summary>
        /// pLengthBytes > 0 puts the data length in front of the data, in that many bytes.
        /// </summary>
        public void AddCommandData(ByteList pData, int pLengthBytes = 0)
        {
            var data = pData ?? new ByteList();
            if (pLengthBytes > 0)
            {
                mData.AddRange(ToBigEndian(data.Count, pLengthBytes));
            }
            mData.AddRange(data);
        }

        public void AddCommandData(string pData, int pLengthBytes = 0)
        {
            AddCommandData(new ByteList(Encoding.ASCII.GetBytes(pData ?? "")), pLengthBytes);
        }

        public void AddCommandData(byte pData, int pLengthBytes = 0)
        {
            AddCommandData(new ByteList { pData }, pLengthBytes);
        }

        public void AddCommandData(int pData, int pLengthBytes = 0)
        {
            AddCommandData(new ByteList(ToBigEndian(pData, 4)), pLengthBytes);
        }

        public void AddCommandData(long pData, int pLengthBytes = 0)
        {
            AddCommandData(new ByteList(ToBigEndian(pData, 8)), pLengthBytes);
        }

        /// <summary>
        /// Builds the sector from header and data; each call takes the next write index.
        /// </summary>
        public void FinalizeCommand()
        {
            if (HeaderSize + mData.Count > SectorSize)
            {
                throw new ArgumentException("command data too long: " + mData.Count);
            }
            Clear();
            AddRange(ToBigEndian(++sWriteIndex, 4));
            Add(Code);
            Add(SubCode);
            AddRange(ToBigEndian(mData.Count, 2));
            AddRange(mData);
            FillWithZeroBytes(SectorSize);
        }

        private static byte[] ToBigEndian(long pValue, int pBytes)
        {
            var result = new byte[pBytes];
            for (var i = pBytes - 1; i >= 0; i--)
            {
                result[i] = (byte)pValue;
                pValue >>= 8;
            }
            return result;
        }
    }
}
