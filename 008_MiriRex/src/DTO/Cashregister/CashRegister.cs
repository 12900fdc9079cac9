/*
 * Bundles the data held about one cash register: its base information, its model, its customer
 * data and its DALNETECMetadata. Each part is a separate settable reference, and any of them may
 * be null.
 */
using Common_Journal.General.Enumerals;
using MiriRex.DTO.Cashregister.BaseData;
using MiriRex.DTO.Cashregister.Customer;
using MiriRex.DTO.Cashregister.DALNETECMetadata;

namespace MiriRex.DTO.Cashregister
{
    public class CashRegister
    {
        public CashregisterBaseInformation CashregisterBaseInformation { get; set; }
        
        public ECRModel.CashregisterModel             CashregisterModel             { get; set; }
        public CustomerDataList         CustomerData       { get; set; }
        public DALNETECMetadata.DALNETECMetadata          DALNETECMetadata          { get; set; }

        public override string ToString()
        {
            // Without a model there is nothing descriptive to show, so the text falls back to a
            // fixed "???".
            if (CashregisterModel != null)
            {
                return CashregisterModel.ToString();
            }
            return "???";
        }
    }
}
