/*
 * Business-case types for DSFinVK BonPos rows; the Audicon Lines GVTyp repeats these names, in
 * this order, as a separate type.
 */
namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonPosTable.Rows
{
    public enum GVTyp
    {
        /// <summary>
        /// Values follow declaration order, from Anfangsbestand at 0 to ZuschussUnecht at 25, so
        /// moving a member changes the number of each member after it.
        /// </summary>
        Anfangsbestand,
        Anzahlungsaufloesung,
        Anzahlungseinstellung,
        Aufschlag,
        Auszahlung,
        DifferenzSollIst,
        Einzahlung,
        EinzweckgutscheinEinloesung,
        EinzweckgutscheinKauf,
        Forderungsaufloesung,
        Forderungsentstehung,
        Geldtransit,
        Lohnzahlung,
        MehrzweckgutscheinEinloesung,
        MehrzweckgutscheinKauf,
        Pfand,
        PfandRueckzahlung,
        Privateinlage,
        Privatentnahme,
        Rabatt,
        TrinkgeldAG,
        TrinkgeldAN,
        Umsatz,
        WechselgeldEinlage,
        ZuschussEcht,
        ZuschussUnecht
    }
}
