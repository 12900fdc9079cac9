/*
 * Business-case types for Audicon line rows, with the same names in the same order as the DSFinVK
 * BonPosTable GVTyp.
 */
namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Lines.Rows
{
    public enum GVTyp
    {
        /// <summary>
        /// Values follow declaration order, from Anfangsbestand at 0 to ZuschussUnecht at 25, so an
        /// inserted member shifts every later value.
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
