/*
 * Describes a TLV tag by its code byte, a text description and the data type used to turn its
 * value into a string.
 */
using System;

using CytaNex.Commands;
using CytaNex.Commands.BaseCommands.Transaction;
using CytaNex.Helper;
using CytaNex.Helper.ByteList;
using CytaNex.LogMessages.Helper;


namespace CytaNex.LogMessages.TLV.Rich
{
    #region TLVTag

    public class TLVTag
    {
        #region Properties

        public byte Code { get; set; }
        public string Description { get; set; }
        public TLVDataType DataType { get; set; }

        #endregion

        #region Constructor

        public TLVTag(byte pTag, string pDescription, TLVDataType pDataType)
        {
            Code = pTag;
            Description = pDescription;
            DataType = pDataType;
        }
        /// <summary>
        /// Copies the three fields into a new instance, so later changes to one tag don't reach the
        /// other. A null argument throws NullReferenceException.
        /// </summary>
        public TLVTag(TLVTag pTag)
        {
            Code = pTag.Code;
            Description = pTag.Description;
            DataType = pTag.DataType;
        }

        #endregion

        public override string ToString()
        {
            // The code is printed in hexadecimal through ConvertHelper.
            string lTagCode = ConvertHelper.ByteToHexadecimal(Code);
            return "Tag: " + lTagCode + " -> " + Description + " (Type: " + DataType + ")";
        }
    }

    #endregion
}
