namespace Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.TransactionData.Line
{
    /// <summary>
    /// Names mirror the current taxonomy's line types. They match the 0.BELREVAN LineType member for
    /// member, but the two are separate types and need explicit conversion.
    /// </summary>
    public enum LineType
    {
        GVUmsatz,
        GVUmsatzPfand,
        GVPfandRückzahlung,
        GVGutscheinWert,
        GVGutscheinWare,
        GVKredit,
        GVRechnung,
        GVVersand,
        GVPrivateinlage,
        GVPrivatentnahme,
        GVWechselgeldEinlage,
        GVGeldtransit,
        GVAbschöpfung,
        GVDifferenzSollIst,
        GVTrinkgeldAG,
        GVTrinkgeldAGanAN,
        GVAuszahlung,
        GVEinzahlung,
        GVInd,
    }
}
