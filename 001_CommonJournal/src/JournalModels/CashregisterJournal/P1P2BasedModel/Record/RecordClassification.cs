/*
 * Pairs the raw P1 and P2 bytes of a record with their decoded enum values and renders them for
 * display. For either side whose enum is Unknown, ToString falls back to the raw byte in hex
 * without padding. For example, a P1 of 0x1F with an Unknown record type and ContentType Cash
 * gives "Unknown: 0x1F -> Cash", and a byte of 5 prints as "0x5".
 */
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record
{
    /// <summary>
    /// This class holds important information about what the current record holds as data
    /// </summary>
    public class RecordClassification
    {
        public RecordClassification()
        {
            // Both enums start as Unknown while the raw bytes stay 0.
            RecordType = P1ContentType.Unknown;

            ContentType = P2ContentType.Unknown;
        }

        public RecordClassification(byte pP1, byte pP2)
        {
            // Stores only the raw bytes. The enum values are not derived from them here and keep
            // their default until set.
            P1 = pP1;

            P2 = pP2;
        }

        #region INDIVIDUAL FIELDS

        public byte P1 { get; set; }

        public byte P2 { get; set; }

        public P1ContentType RecordType { get; set; }

        public P2ContentType ContentType { get; set; }

        public override string ToString()
        {
            string returnValue = "";

            if (RecordType == P1ContentType.Unknown)
            {
                returnValue += "Unknown: 0x" + string.Format("{0:X}", P1) + " -> ";
            }
            else
            {
                returnValue += RecordType.ToString() + " -> ";
            }

            if (ContentType == P2ContentType.Unknown)
            {
                returnValue += "Unknown: 0x" + string.Format("{0:X}", P2);
            }
            else
            {
                returnValue += ContentType.ToString();
            }

            return returnValue;
        }

        /// <summary>
        ///   Determines if record types or content types are unknown
        /// </summary>
        /// <returns></returns>
        public bool AnythingUnknown()
        {
            // True when either side is Unknown, even if the other side is known.
            return RecordType == P1ContentType.Unknown || ContentType == P2ContentType.Unknown;
        }

        #endregion

    }
}
