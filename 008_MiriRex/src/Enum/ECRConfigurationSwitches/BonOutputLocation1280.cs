/*
 * Output choices limited to the bon or the first kitchen printer.
 */
namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    public enum BonOutputLocation1280
    {
        Bon,
        KitchenPrinter1
    }
}
}
