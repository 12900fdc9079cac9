/*
 * Identifies a receipt by its date and number and offers checks for which of those parts were
 * filled in.
 */
using System;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Helper;
using Common_Journal.JournalModels.General.Interpreter.JournalMetadata.Producer;

namespace Common_Journal.JournalModels.General.OriginInfo
{
    public class ReceiptReference
    {
        public DateTime ReceiptDate { get; set; }
        public long ReceiptNumber { get; set; }

        public ReceiptReference(DateTime pDateTime, long pReceiptNumber)
        {
            ReceiptDate = pDateTime;
            ReceiptNumber = pReceiptNumber;
        }

        /// <summary>
        /// The parameterless form starts at DateTime.MinValue and number 0, and ReceiptNumberSet
        /// reports that number as unset.
        /// </summary>
        public ReceiptReference() : this(DateTime.MinValue,0)
        {
            
        }

        public override string ToString()
        {
            // The DateTime is formatted with the current culture, so the text varies between
            // machines.
            return ReceiptDate + " #" + ReceiptNumber;
        }

        public bool AnyInformationSet()
        {
            return ReceiptNumberSet() || DateIsSet();
        }

        public bool DateIsSet()
        {
            if (ReceiptDate.Year > 0)
                if(ReceiptDate.Month > 0)
                    if (ReceiptDate.Day > 0)
                        return true;
            return false;
        }

        /// <summary>
        /// Only positive numbers count as set, and 0 or negatives do not.
        /// </summary>
        public bool ReceiptNumberSet()
        {
            return ReceiptNumber > 0;
        }

        /// <summary>
        /// Compares year, month and day only, so 10:00 and 23:59 on the same day match.
        /// DateTimeKind is not considered.
        /// </summary>
        public bool DateWithoutTimeIsEqual(DateTime pDate)
        {
            if (ReceiptDate.Year == pDate.Year)
                if(ReceiptDate.Month == pDate.Month)
                    if (ReceiptDate.Day == pDate.Day)
                        return true;
            return false;
        }
    }
}
