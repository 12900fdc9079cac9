/*
 * Holds a factor and a measure name; ToString joins them with a space, so 0.5 and "kg" give "0.5
 * kg".
 */
using System;
using Newtonsoft.Json;

namespace Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Transaction.TransactionData
{
    [Serializable]
    public class QuantityMeasure
    {
        public decimal Factor { get; set; }

        public string Measure { get; set; }

        public override string ToString()
        {
            return $"{Factor} {Measure}";
        }
    }
}
