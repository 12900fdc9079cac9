/*
 * PLU kinds, each pinned to an explicit value from 0 to 3.
 */
using System;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum
{
    public enum PluType
    {
        Normal = 0,
		Gutschein = 1,
		Pfand = 2,
		Agentur = 3
    }
}
