/*
 * Same members in the same order as the Current LineType, so GVUmsatz is 0 and GVInd 18 in both.
 */
namespace Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Transaction.TransactionData.Line
{
    public enum LineType
    {
        GVUmsatz, GVUmsatzPfand, GVPfandRückzahlung, GVGutscheinWert, GVGutscheinWare, GVKredit, GVRechnung, GVVersand, GVPrivateinlage, GVPrivatentnahme, GVWechselgeldEinlage, GVGeldtransit, GVAbschöpfung, GVDifferenzSollIst, GVTrinkgeldAG, GVTrinkgeldAGanAN, GVAuszahlung, GVEinzahlung, GVInd
    }
}
