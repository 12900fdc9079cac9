/*
 * Business cases numbered from zero: Anfangsbestand is 0 and the default, and ZuschussUnecht is
 * 25. Inserting a member before the end changes the number of every member after it.
 */
namespace Common_Journal.JournalModels.Taxonomie.Current.CashStatement.BusinessCase
{
    public enum BCTypeEnum
    {
        Anfangsbestand, Umsatz, Pfand, PfandRueckzahlung, MehrzweckgutscheinKauf, MehrzweckgutscheinEinloesung, EinzweckgutscheinKauf, EinzweckgutscheinEinloesung, Forderungsentstehung, Forderungsaufloesung, Anzahlungseinstellung, Anzahlungsaufloesung, Privateinlage, Privatentnahme, WechselgeldEinlage, Geldtransit, DifferenzSollIst, TrinkgeldAG, TrinkgeldAN, Auszahlung, Einzahlung, Rabatt, Aufschlag, Lohnzahlung, ZuschussEcht, ZuschussUnecht
    }
}
