/*
 * Device makers; Unknown is value 0 and therefore the default.
 */
namespace Common_Journal.General.Enumerals
{
    public enum Manufacturer
    {
        Unknown,
        Sam4s,
        Sampos,
        Syvevel,
        Swissbit,
        FinancialAuthorities,
        DFKA,
        Audicon
    }
}
