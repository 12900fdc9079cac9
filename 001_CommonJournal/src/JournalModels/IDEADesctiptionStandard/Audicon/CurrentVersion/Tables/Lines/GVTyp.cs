/*
 * GVTyp members are listed in alphabetical order and numbered 0 to 25 explicitly. A new name
 * inserted at its alphabetical place needs a number of its own. Renumbering the later members
 * would change the integer that any stored or cast value maps to.
 */
namespace Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.Lines
{
    public enum GVTyp
    {
        Anfangsbestand = 0,
        Anzahlungsaufloesung = 1,
        Anzahlungseinstellung = 2,
        Aufschlag = 3,
        Auszahlung = 4,
        DifferenzSollIst = 5,
        Einzahlung = 6,
        EinzweckgutscheinEinloesung = 7,
        EinzweckgutscheinKauf = 8,
        Forderungsaufloesung = 9,
        Forderungsentstehung = 10,
        Geldtransit = 11,
        Lohnzahlung = 12,
        MehrzweckgutscheinEinloesung = 13,
        MehrzweckgutscheinKauf = 14,
        Pfand = 15,
        PfandRueckzahlung = 16,
        Privateinlage = 17,
        Privatentnahme = 18,
        Rabatt = 19,
        TrinkgeldAG = 20,
        TrinkgeldAN = 21,
        Umsatz = 22,
        WechselgeldEinlage = 23,
        ZuschussEcht = 24,
        ZuschussUnecht = 25
    }
}
