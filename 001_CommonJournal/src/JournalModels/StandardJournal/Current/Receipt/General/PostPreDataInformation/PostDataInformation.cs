/*
 * Text lines and logo for after the receipt data.
 */
namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General.PostPreDataInformation
{
    public class PostDataInformation : APostPreDataInformation
    {
    }
}
