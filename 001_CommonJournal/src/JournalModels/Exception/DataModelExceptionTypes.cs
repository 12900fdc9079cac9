/*
 * Kinds of data model exception, fixed at values 0 and 1.
 */
namespace Common_Journal.JournalModels.Exception
{
    public enum DataModelExceptionTypes
    {
        MissingRowDataOrigin = 0,
        NoReceiptRelation = 1
    }
}
