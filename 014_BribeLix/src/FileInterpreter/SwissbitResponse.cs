using System;
using CytaNex.Helper.ByteList;
using BribeLix.FileInterpreter.WormInfo.Data;

namespace BribeLix.FileInterpreter
{
    /// <summary>
    /// The common response format. This is part of the TSE communication file.
    /// </summary>
    public class SwissbitResponse : ByteList
    {
        /// <summary>
        /// The write index bytes 0-3
        /// </summary>
        private long WriteIndex { get; set; }
        /// <summary>
        /// The result code byte 4
        /// </summary>
        private byte PlainResultCode { get; set; }
        /// <summary>
        /// The result code bytes 4
        /// </summary>
        public ResultCodeEnum ResultCode
        {
            // Maps the raw byte: 0xFF completed, 0xFE pending, 0xFD ready to fetch, anything else
            // unknown.
            get
            {
                if (this.PlainResultCode == 0xFF)
                {
                    return ResultCodeEnum.Completed;
                }
                else if (this.PlainResultCode == 0xFE)
                {
                    return ResultCodeEnum.CommandPending;
                }
                else if (PlainResultCode == 0xFD)
                {
                    return ResultCodeEnum.ResponseReadyToFetch;
                }

                return ResultCodeEnum.Unknown;
            }
        }
        /// <summary>
        /// The length of the response bytes 5 and 6
        /// </summary>
        public long ResponseLength { get; set; }

        /// <summary>
        /// The payload byte 7-X
        /// </summary>
        public ByteList Payload { get; set; }

        /// <summary>
        /// The resulting logicalStatusWord from the last 2 bytes of payload
        /// </summary>
        public StatusWordEnum StatusWord
        {
            // Falls back to NotSet on any parsing error, so this getter never throws.
            get
            {
                try
                {
                    var status = GetPlainStatusWord();
                    if (status == null || status.Count < 2 || Payload == null || Payload.Count < 2)
                    {
                        return StatusWordEnum.NotSet;
                    }
                    byte a = status.GetByte(0);
                    byte b = status.GetByte(1);
                    return StatusWordResolver.Resolve(a, b);
                }
                catch (Exception)
                {

                    return StatusWordEnum.NotSet;
                }
            }
        }

        /// <summary>
        /// creates an unparsed response from given bytes
        /// </summary>
        public SwissbitResponse(ByteList pList)
        {
            // A null list leaves all fields at their defaults, which reads as result code Unknown
            // (0).
            if (pList != null)
            {
                foreach (var val in pList)
                {
                    Add(val);
                }
            }
            else
            {
                return;
            }
            
            // Read without a length check, so a response shorter than 4 bytes depends on how
            // GetRangeAsInt32 handles that.
            WriteIndex = GetRangeAsInt32(0);

            if (Count > 4)
            {
                PlainResultCode = GetByte(4);
            }
            if(Count > 5)
            {
                // Reads two bytes starting at index 5; needs at least 7 bytes.
                ResponseLength = GetRangeAsInt16(5);
                // Payload stays null if the file is shorter than the declared length, e.g. length
                // 10 needs at least 17 bytes.
                if (Count >= (7 + ResponseLength))
                {
                    Payload = GetRangeAsPlainBytes(7, (int)ResponseLength);
                }
            }
        }

        /// <summary>
        /// Always returns two bytes; missing or too-short payload yields 0x00 0x00, for which
        /// StatusWord reports NotSet.
        /// </summary>
        public ByteList GetPlainStatusWord()
        {
            ByteList ret = new ByteList();
            if(Payload != null)
            {
                if(Payload.Count >= 2)
                {
                    // The status word is the last two payload bytes, first byte high.
                    byte a = Payload.GetLast(2);
                    byte b = Payload.GetLast(1);
                    ret.Add(a);
                    ret.Add(b);
                }
                else
                {
                    ret.Add(0);
                    ret.Add(0);
                }
            }
            else
            {
                ret.Add(0);
                ret.Add(0);
            }
            return ret;
        }


        public override string ToString()
        {
            string ret = "";
            ret += $"wi: {WriteIndex.ToString()} statusWord: {StatusWord.ToString()}\n";
            ret += $"response len: {ResponseLength.ToString()}\n";
            ret += $"resultCode: {ResultCode.ToString()}\n";
            if (Payload != null)
            {
                ret += $"Payload: {Payload}";
            }
            ret += $"\nPlain: {base.ToString()}";
            return ret;
        }
    }
}
