/*
 * Turns a JSON array of report measures into a list. Each element supplies its amount, description
 * and quantity, and a measure type is derived from the description text. A null array gives an
 * empty list.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Common_Journal.JournalModels.Sam4POS.Entries.Report.Measure
{
    public class ReportMeasures : List<ReportMeasure>
    {
        public ReportMeasures(JArray value)
        {
            if (value != null)
            {
                foreach (JToken o in value)
                {
                    decimal amount = o.Value<decimal>("amount");
                    string name = o.Value<string>("description");
                    decimal quantity = o.Value<decimal>("quantity");

                    var measure = new ReportMeasure()
                        {
                            MeasureName = name,
                            Value = amount,
                            Quantity = quantity,
                            Type = Name2Type(name)
                        };
                    Add(measure);
                }
            }
        }
        /// <summary>
        /// Matches the description exactly, case included. Any other text, such as "(+) plu total"
        /// in lowercase, yields MeasureType.Unknown.
        /// </summary>
        private static MeasureType Name2Type(string name)
        {
            if (name == "(+) PLU TOTAL")
                return MeasureType.PositivePluTotal;
            if (name == "TAX SALES TOTAL")
                return MeasureType.TaxSalesTotal;
            return MeasureType.Unknown;
        }

        /// <summary>
        /// Writes each measure followed by a newline; an empty list gives an empty string.
        /// </summary>
        public override string ToString()
        {
            var res = "";
            foreach (var reportMeasure in this)
                res += reportMeasure + "\n";
            return res;
        }
    }
}
