using System;

namespace MiriRex.Enum.ECRConfigurationSwitches
{
    /// <summary>
    /// None is 0, so a default-initialized field applies no tax calculation.
    /// </summary>
    public enum TaxCalculationMode
    {
        None,
        AddOnTax,
        VATCalculation
    }
}
