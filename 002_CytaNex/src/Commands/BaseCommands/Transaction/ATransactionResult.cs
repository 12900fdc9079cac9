/*
 * Common result of transaction start, update and finish: the log time, signature value and
 * counter, serial number and transaction number. The start, update and finish results add no data
 * and pass straight through to these constructors.
 */
using CytaNex.Commands.General.Result;
using CytaNex.Helper;
using CytaNex.Helper.ByteList;
using System;

namespace CytaNex.Commands.BaseCommands.Transaction
{
    public abstract class ATransactionResult : AResult
    {
        public DateTime LogTime
        {
            get;
            set;
        }

        public ByteList SignatureValue
        {
            get;
            set;
        }

        public long SignatureCounter
        {
            get;
            set;
        }

        public ByteList SerialNumber
        {
            get;
            set;
        }

        public long TransactionNumber
        {
            get;
            set;
        }

        /// <summary>
        /// The source must not be null. The two ByteList values are shared with the source, not
        /// duplicated.
        /// </summary>
        protected ATransactionResult(ATransactionResult pOther) : base(pOther)
        {
            LogTime = pOther.LogTime;
            SignatureCounter = pOther.SignatureCounter;
            SignatureValue = pOther.SignatureValue;
            SerialNumber = pOther.SerialNumber;
            TransactionNumber = pOther.TransactionNumber;
        }

        protected ATransactionResult() : base()
        {

        }

        /// <summary>
        /// Extends the base text with one line per value; null byte lists print as empty text.
        /// </summary>
        public override string ToString()
        {
            return base.ToString() + "TransactionNumber: " + TransactionNumber.ToString() + "\n" +
                  "LogTime: " + LogTime.ToString() + "\n" +
                  "SerialNumber: " + SerialTSE?.ToString() + "\n" +
                  "SignatureCounter: " + SignatureCounter.ToString() + "\n" +
                  "SignatureValue: " + SignatureValue?.ToString() + "\n";
        }
    }
}
