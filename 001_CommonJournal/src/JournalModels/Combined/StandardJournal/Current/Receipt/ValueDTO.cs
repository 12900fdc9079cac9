/*
 * Wraps a single decimal Price. The copy constructor takes the price from another ValueDTO, which
 * must not be null.
 */
using System;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt
{
	[Serializable]
	public class ValueDTO
	{
	    public ValueDTO(ValueDTO pValueDTO)
	    {
	        this.Price = pValueDTO.Price;
	    }
		public ValueDTO()
		{
		}
		public ValueDTO( decimal pPriceDTO )
		{
			this.Price = pPriceDTO;
		}
		public decimal Price { get; set; } //in decimal

	}
}
