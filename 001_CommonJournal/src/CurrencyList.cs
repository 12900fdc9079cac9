/*
 * Serializable list of Currency objects with no added behavior.
 */
using System . Collections . Generic;

namespace Common_Journal . JournalModels . Combined . StandardJournal . Current . General . Currency . General
{
    [System.Serializable]
    public class CurrencyList : List
        <Currency>
    { }
}
