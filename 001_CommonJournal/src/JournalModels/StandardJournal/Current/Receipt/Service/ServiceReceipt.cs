using System.Collections.Generic;
using Common_Journal.JournalModels.General.ReceiptTypeEnum;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Service
{
    public class ServiceReceipt : AReceipt
    {
        /// <summary>
        /// Fixes the main type for every service receipt, including derived kinds, so the
        /// constructor of the subclass need not set it.
        /// </summary>
        public ServiceReceipt()
        {
            ReceiptMainType = ReceiptMainType.Service;
        }

        public List<string> Texts { get; set; }

        /// <summary>
        /// Texts is not initialized here; when it is unassigned only the base part is returned.
        /// Each line ends with CRLF, while the base part uses LF.
        /// </summary>
        public override string ToString()
        {
            string retVal = base.ToString();
            foreach (var text in Texts ?? new List<string>())
            {
                retVal += text + "\r\n";
            }
            return retVal;
        }
    }
}
