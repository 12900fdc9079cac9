/*
 * Plain data row with register id, closing number Z_NR, sequence number and ABRECHNUNGSKREIS, all
 * freely settable with no checks.
 */
using Common_Journal.JournalModels.IDEADesctiptionStandard.General;

namespace Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.AllocationGroups
{
    public class AllocationGroupRow:AIDEADescriptionRow
    {
        public string Z_KASSE_ID  {get; set;}///*N*/
        public int Z_NR  { get; set; }//INT/*N*/
        public int SEQNUMMER  { get; set; }//INT/*N*/
        public string ABRECHNUNGSKREIS  { get; set; }

    }
}
