/*
 * Nests TaxRate, whose members take implicit values from TaxFree 0 to Tax4 4.
 */
namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    public enum TaxRate
    {
        TaxFree,
        
        Tax1,
        
        Tax2,
        
        Tax3,
        
        Tax4

    }
}
}
