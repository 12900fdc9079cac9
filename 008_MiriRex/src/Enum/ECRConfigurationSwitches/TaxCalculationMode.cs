/*
 * Three tax modes with None as 0; the alias names below fold several driver terms onto AddOnTax
 * (1) or VATCalculation (2).
 */
using System;

namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    public enum TaxCalculationMode
    {
        None,
        AddOnTax,
        VATCalculation,

        // The names the drivers use.
        Standard = VATCalculation, NationalTaxCalculation = VATCalculation, BeforeDiscount = VATCalculation,
        Added = AddOnTax, InternationalTaxCalculation = AddOnTax
    }
}
}
