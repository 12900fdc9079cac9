/*
 * Parses a manufacturer name into the Manufacturer enum by exact, case-sensitive member name. Null
 * or empty input throws ArgumentNullException, and an unknown name lets Enum.Parse throw.
 */
using Common_Journal.General.Enumerals;
using System;

namespace Common_Journal.Helper.Converter
{
    public static class ManufacturerString2ManufacturerEnum
    {
        public static Manufacturer Convert(string pAsString)
        {
            if (string.IsNullOrEmpty(pAsString))
                throw new ArgumentNullException(nameof(pAsString));

            return (Manufacturer)Enum.Parse(typeof(Manufacturer), pAsString);
        }
    }

}
