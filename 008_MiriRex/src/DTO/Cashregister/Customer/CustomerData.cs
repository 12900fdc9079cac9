/*
 * A serializable customer record whose ToString joins the name, the address and the tax ID,
 * separated by commas and ending in a newline. The start and end date fields do not appear in that
 * text. If the name, the tax ID and the location are all empty, ToString returns a fixed
 * placeholder text instead.
 */
using System;

namespace MiriRex.DTO.Cashregister.Customer
{
    [Serializable]
    public class CustomerData
    {
        public string Name { get; set; }
        public LocationDTO Location { get; set; }
        public string TaxID { get; set; }
        public DateTime StartDate { get; set; }
        public bool EndDateActive { get; set; }
        public DateTime EndDate { get; set; }

        public override string ToString()
        {
            string result = "";

            if (string.IsNullOrEmpty(Name)&& Location == null && string.IsNullOrEmpty(TaxID))
            {
                return "Kundendaten unbekannt";
            }
            result = result + Name + ", ";
            result = result + Location?.ToString() + ", ";
            result = result + TaxID + "\n";

            return result;
        }
    }
}
