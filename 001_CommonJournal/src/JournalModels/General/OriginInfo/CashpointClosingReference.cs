/*
 * Points to a transaction inside a numbered cashpoint closing and prints both numbers, for example
 * "CashpointClosing: 3 Trans: 41".
 */
using System.Xml.Serialization;

namespace Common_Journal.JournalModels.General.OriginInfo
{
    public class CashpointClosingReference
    {
        public long CashpointClosingNumber { get; set; }
        public long TransactionNumber { get; set; }

        public override string ToString()
        {
            string str = "";
            str += "CashpointClosing: " + CashpointClosingNumber + " Trans: " + TransactionNumber;
            return str;
        }
    }
}
