/*
 * Numbered from zero, Anfangsbestand 0 to ind_ 24; from value 2 on, numbers mean different cases
 * than in the Current BCTypeEnum.
 */
namespace Common_Journal.JournalModels.Taxonomie._0._BELREVAN.CashStatement.BusinessCase
{
    public enum BCTypeEnum
    {
        Anfangsbestand, Umsatz, UmsatzPfand, PfandRückzahlung, Mehrzweckgutschein, Einzweckgutschein, Kredit, Rechnung, Anzahlung, Versand, Privateinlage, Privatentnahme, WechselgeldEinlage, Geldtransit, Abschöpfung, DifferenzSollIst, TrinkgeldAG, TrinkgeldAN, TrinkgeldAGanAN, Auszahlung, Einzahlung, Rabatt, Aufschlag, Lohnzahlung, ind_
    }
}
