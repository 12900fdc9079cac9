/*
 * Describes a byte position or an inclusive span of positions and formats it for display.
 */
using System;
using Common_Journal.JournalModels.General.Interpreter.Reader;

namespace Common_Journal.JournalModels.General.OriginInfo
{
    public class ByteRange
    {
        /// <summary>
        /// Takes a byte, so a position set this way lies between 0 and 255, and Start and End get
        /// the same value.
        /// </summary>
        public ByteRange(byte pSingleByte)
        {
            this.Start = pSingleByte;
            this.End = Start;
        }

        public ByteRange(long pStartByte, long pEndByte)
        {
            this.Start = pStartByte;
            this.End = pEndByte;
        }

        public ByteRange()
        {
        }

        public long Start { get; set; }
        public long End { get; set; }
        public override string ToString()
        {
            string str = "";
            // Equal Start and End print as "Byte: 12", and otherwise the range prints as "Bytes:
            // 12 - 20".
            if (End != Start)
            {
                str += "Bytes: " + Start + " - " + End;
            }
            else str += "Byte: " + Start;
            return str;
        }
    }
}
