/*
 * Empty base type that groups service receipts under the common receipt base.
 */
using MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.General;

namespace MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.Service
{
    public class AServiceReceiptVM : AReceiptVM
    {
    }
}
