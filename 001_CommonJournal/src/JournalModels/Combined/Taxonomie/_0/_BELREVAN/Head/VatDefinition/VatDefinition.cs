/*
 * One VAT entry of id, percentage and description. ToString gives two lines: id 1, 19 and
 * "Regelsteuersatz" yield "ID 1 19% " then "Regelsteuersatz".
 */
using System;
using Common_Journal.SimpleSerializer.Attributes;

namespace Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Head.VatDefinition
{
    [Serializable]
    public class VatDefinition
    {
        public int id { get; set; }

        public decimal percentage { get; set; }

        public string description { get; set; }

        public override string ToString()
        {
            return $"ID {id} {percentage}% \n{description}";
        }
    }
}
