/*
 * Guesses which tax rate an amount triple belongs to (19, 7 or zero percent) by measuring the tax
 * amount as a share of the gross amount and taking the nearest rate.
 */
using Common_Journal.General.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Common_Journal.Helper
{
    public static class PresumeTaxrateHelper
    {

        private static decimal PresumeValueToPossibleTaxrate(decimal pTemp)
        {
            List<decimal> possibleTaxrates = new List<decimal>() { 19, 7 };

            List<decimal> deltaValues = new List<decimal>();
            foreach (decimal possTaxrate in possibleTaxrates)
            {
                decimal temp = possTaxrate - pTemp;
                // Get absolute distance to taxrate..
                if (temp < 0) { temp *= -1; }
                deltaValues.Add(temp);
            }

            // Takes the smallest distance. On a tie IndexOf finds the first candidate, so 19 wins;
            // a share of exactly 13 gives 19.
            decimal matchingNumber = deltaValues.OrderBy(p => p).ToList()[0];

            int index = deltaValues.IndexOf(matchingNumber);

            return possibleTaxrates[index];
        }

        public static decimal Presume(decimal pGrossAmount, decimal pNetAmount, decimal pTaxAmount)
        {
            decimal ret = 0;

            // A zero gross amount returns 0 without looking at the other values.
            if (pGrossAmount != 0)
            {
                // If the NetAmount is the same as GrossAmount - Tax must be 0
                if (pGrossAmount == pNetAmount)
                    return 0;

                if (pTaxAmount == 0 && pNetAmount == 0) { return 0; }
                if (pTaxAmount == 0)
                {
                    throw new Exception("Values to low to presume taxrate");
                }

                // Item struct like: GROSSAMOUNT	NETAMOUNT	TAXAMOUNT
                decimal temp = pTaxAmount / pGrossAmount * 100;

                ret = PresumeValueToPossibleTaxrate(temp);
            }

            return ret;
        }
    }
}
