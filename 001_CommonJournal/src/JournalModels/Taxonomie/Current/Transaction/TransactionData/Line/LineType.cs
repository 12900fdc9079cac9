/*
 * Line kinds numbered from zero, from GVUmsatz at 0 through GVInd at 18; the _BELREVAN LineType
 * has the same members in the same order.
 */
namespace Common_Journal.JournalModels.Taxonomie.Current.Transaction.TransactionData.Line
{
    public enum LineType
    {
        GVUmsatz, GVUmsatzPfand, GVPfandRückzahlung, GVGutscheinWert, GVGutscheinWare, GVKredit, GVRechnung, GVVersand, GVPrivateinlage, GVPrivatentnahme, GVWechselgeldEinlage, GVGeldtransit, GVAbschöpfung, GVDifferenzSollIst, GVTrinkgeldAG, GVTrinkgeldAGanAN, GVAuszahlung, GVEinzahlung, GVInd
    }
}
