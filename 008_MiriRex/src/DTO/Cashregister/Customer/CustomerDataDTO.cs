/*
 * Serializable customer record that holds a name, a nested location object and a tax identifier
 * string.
 */
namespace MiriRex.DTO.Cashregister.Customer
{
    [global::System.Serializable]
    public class CustomerDataDTO
    {
        public string Name { get; set; }

        public LocationDTO Location { get; set; }

        public string TaxID { get; set; }
    }
}
