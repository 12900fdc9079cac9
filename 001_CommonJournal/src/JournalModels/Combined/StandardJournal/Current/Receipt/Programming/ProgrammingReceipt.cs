/*
 * Models a programming receipt whose constructor sets its main type to Programming. ToString
 * writes the base receipt text and then each Content line.
 */
using System.Collections.Generic;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.General;

using ReceiptTypeEnum = Common_Journal.JournalModels.General.ReceiptTypeEnum;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Programming
{
	public class ProgrammingReceipt : AReceipt
	{
        public ProgrammingReceipt()
        {
            this.ReceiptMainType = ReceiptTypeEnum.ReceiptMainType.Programming;
        }
        public List<string> Content { get; set; }

        public override string ToString()
        {
            string returnString = base.ToString();
            foreach (var lLine in Content)
            {
                // Each line gets its own \r\n ending, so the last line is terminated too.
                returnString += lLine + "\r\n";
            }
            return returnString;
        }
	}
}
