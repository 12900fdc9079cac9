/*
 * Receipt of main type Programming whose ToString appends each line of Content, ending in CRLF,
 * after the base receipt text; Content must be set before ToString, because a null list makes the
 * loop throw.
 */
using System.Collections.Generic;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.General;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Programming
{
    public class ProgrammingReceipt : AReceipt
    {

        public ProgrammingReceipt()
        {
            ReceiptMainType = ReceiptTypeEnum.ReceiptMainType.Programming;
        }
        public List<string> Content { get; set; }


        public override string ToString()
        {
            var result = base.ToString();

            foreach (var s in Content)
            {
                result += s + "\r\n";
            }

            return result;
        }
    }
}
