/*
 * Serializable plain list of currencies with no added members.
 */
using System.Collections.Generic;
using System;

namespace Common_Journal.JournalModels.StandardJournal.Current.General.Currency.General
{
    [Serializable]
    public class CurrencyList : List<General.Currency>
    { }
}
