/*
 * Pairs a numeric factor with a unit of measure, printable as one string.
 */
using System;

namespace Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Transaction.TransactionData
{
    [Serializable]
    public class QuantityMeasure
    {
        public decimal Factor { get; set; }
        public string Measure { get; set; }

        public override string ToString()
        {
            // With Factor 2 and Measure kg this gives '2 kg'.
            return Factor + " " + Measure;
        }
    }
}
