/*
 * Business cases of the current cash-statement taxonomy, numbered 0 to 25 by position; adding a
 * member anywhere but the end shifts every later value.
 */
namespace Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.BusinessCase
{
    public enum BCTypeEnum
    {
        /// <summary>
        /// Anfangsbestand is 0, so it is also the value of any unset field of this type.
        /// </summary>
        Anfangsbestand,
        Umsatz,
        Pfand,
        PfandRueckzahlung,
        MehrzweckgutscheinKauf,
        MehrzweckgutscheinEinloesung,
        EinzweckgutscheinKauf,
        EinzweckgutscheinEinloesung,
        Forderungsentstehung,
        Forderungsaufloesung,
        Anzahlungseinstellung,
        Anzahlungsaufloesung,
        Privateinlage,
        Privatentnahme,
        WechselgeldEinlage,
        Geldtransit,
        DifferenzSollIst,
        TrinkgeldAG,
        TrinkgeldAN,
        Auszahlung,
        Einzahlung,
        Rabatt,
        Aufschlag,
        Lohnzahlung,
        ZuschussEcht,
        ZuschussUnecht,
    }
}
