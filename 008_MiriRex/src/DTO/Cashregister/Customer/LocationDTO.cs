/*
 * A serializable street address whose ToString spans two lines. For example, Main, 5, 12345 and
 * Town give "Main 5\n12345 Town".
 */
using System;

namespace MiriRex.DTO.Cashregister.Customer
{
    [Serializable]
    public class LocationDTO : ADTO
    {
        public string Street { get; set; }
        public int StreetNumber { get; set; }
        public string ZipCode { get; set; }
        public string City { get; set; }

        public override string ToString()
        {
            var result = Street + " " + StreetNumber.ToString() + "\n" + ZipCode + " " + City;
            return result;
        }
    }
}
