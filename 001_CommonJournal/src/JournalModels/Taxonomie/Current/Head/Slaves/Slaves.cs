/*
 * A slave device with an id, hardware identifiers and software, plus a list type holding several
 * of them. No defaults are set.
 */
using System.Collections.Generic;

namespace Common_Journal.JournalModels.Taxonomie.Current.Head.Slaves
{
	public class Slave
    {
        public string slave_id { get; set; } 

        public string brand { get; set; } 

        public string model { get; set; } 

        public string serial_number { get; set; } 


        public Software software { get; set; } 
    }

	public class Slaves : List<Slave>
	{
	}
}
