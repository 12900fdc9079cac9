/*
 * Holds a price. The copy constructor reads the argument without a null check, so it expects a
 * non-null instance.
 */
using System;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt
{
    [Serializable]
    public class ValueDTO
    {
        public ValueDTO(ValueDTO pValueDTO)
        {
            this.Price = pValueDTO.Price;
        }

        public ValueDTO() { }

        public ValueDTO(decimal pPriceDTO)
        {
            this.Price = pPriceDTO;
        }

        public decimal Price { get; set; }
    }
}
