/*
 * Two data model exception kinds: MissingRowDataOrigin is 0 and NoReceiptRelation is 1.
 */
using System;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Exceptions
{
    public enum DataModelExceptionTypes
    {
        MissingRowDataOrigin,

        NoReceiptRelation
    }
}
