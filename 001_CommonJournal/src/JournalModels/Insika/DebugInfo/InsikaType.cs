/*
 * InsikaType separates Report, value 0, from Transaction, value 1.
 */
namespace Common_Journal.JournalModels.Insika.DebugInfo
{
    public enum InsikaType
    {
        Report = 0,
        Transaction = 1
    }
}
