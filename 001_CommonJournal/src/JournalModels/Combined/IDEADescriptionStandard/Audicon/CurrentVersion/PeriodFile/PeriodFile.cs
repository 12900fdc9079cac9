/*
 * Declares an empty PeriodFile class with no members.
 */
namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.PeriodFile
{
    public class PeriodFile
    {
    }
}
