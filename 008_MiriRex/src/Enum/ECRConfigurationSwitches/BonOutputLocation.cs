/*
 * Where a bon is printed: the bon itself or one of two kitchen printers.
 */
namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    public enum BonOutputLocation
    {
        Bon,
        KitchenPrinter1,
        KitchenPrinter2
    }
}
}
