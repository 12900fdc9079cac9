/*
 * PLU report subclass that adds nothing and inherits all of PluReport's members and behaviour.
 */
namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.PluReport
{
    public class ZonePluReport : PluReport
    {
    }
}
