namespace Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.CashStatement.BusinessCase
{
    /// <summary>
    /// 0.BELREVAN business cases differ from the current BCTypeEnum (for example Kredit, Rechnung and
    /// ind_). Mapping between them cannot rely on equal numeric values.
    /// </summary>
    public enum BCTypeEnum
    {
        Anfangsbestand,
        Umsatz,
        UmsatzPfand,
        PfandRückzahlung,
        Mehrzweckgutschein,
        Einzweckgutschein,
        Kredit,
        Rechnung,
        Anzahlung,
        Versand,
        Privateinlage,
        Privatentnahme,
        WechselgeldEinlage,
        Geldtransit,
        Abschöpfung,
        DifferenzSollIst,
        TrinkgeldAG,
        TrinkgeldAN,
        TrinkgeldAGanAN,
        Auszahlung,
        Einzahlung,
        Rabatt,
        Aufschlag,
        Lohnzahlung,
        ind_,
    }
}
