/*
 * Same members in the same order as the current LineType, so each member has the same numeric
 * value in both; reordering either enum breaks that match.
 */
namespace Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Transaction.TransactionData.Line
{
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
