/*
 * Holds a record's two raw code bytes, P1 and P2, together with their decoded meanings, RecordType
 * and ContentType. It offers a readable text form and a check for undecoded parts.
 */
namespace Common_Journal.JournalModels.P1P2BasedModel.Record
{
    using Common_Journal.JournalModels.P1P2BasedModel.Enum;

    public class RecordClassification
    {
        public RecordClassification()
        {
            this.RecordType = P1ContentType.Unknown;
            this.ContentType = P2ContentType.Unknown;
        }

        /// <summary>
        /// Only the raw bytes are set here. RecordType and ContentType stay at their enum zero
        /// value until a resolver fills them in.
        /// </summary>
        public RecordClassification(byte pP1, byte pP2)
        {
            this.P1 = pP1;
            this.P2 = pP2;
        }

        public byte P1
        {
            get;
            set;
        }

        public byte P2
        {
            get;
            set;
        }

        public P1ContentType RecordType
        {
            get;
            set;
        }

        public P2ContentType ContentType
        {
            get;
            set;
        }

        /// <summary>
        /// Each unknown part shows its raw byte in hex without padding instead of its enum name.
        /// For example, P1 = 5 with an unknown RecordType and a known ContentType X gives "Unknown:
        /// 0x5 -&gt; X".
        /// </summary>
        public override string ToString()
        {
            string asString = string.Empty;

            if (this.RecordType == P1ContentType.Unknown)
            {
                asString += "Unknown: 0x" + string.Format("{0:X}", this.P1) + " -> ";
            }
            else
            {
                asString += this.RecordType.ToString() + " -> ";
            }

            if (this.ContentType == P2ContentType.Unknown)
            {
                asString += "Unknown: 0x" + string.Format("{0:X}", this.P2);
            }
            else
            {
                asString += this.ContentType.ToString();
            }

            return asString;
        }

        /// <summary>
        /// Returns true if either the record type or the content type is still Unknown.
        /// </summary>
        public bool AnythingUnknown()
        {
            return this.RecordType == P1ContentType.Unknown || this.ContentType == P2ContentType.Unknown;
        }
    }
}
