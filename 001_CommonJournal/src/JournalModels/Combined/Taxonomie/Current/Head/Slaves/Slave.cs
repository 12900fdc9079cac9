/*
 * Describes a secondary device by ID, brand, model, serial number and software, plus a list type
 * for several of them; both classes hold data only.
 */
using System.Collections.Generic;

namespace Common_Journal.JournalModels.Combined.Taxonomie.Current.Head.Slaves
{
    /// <summary>
    /// Beschreibt Slave - PC
    /// </summary>
    public class Slave
    {
        public string slave_id { get; set; }
        public string brand { get; set; }
        public string model { get; set; }
        public string serial_number { get; set; }
        public Software software { get; set; }
    }

    /// <summary>
    /// Liste von Slaves
    /// </summary>
    public class Slaves : List<Slave>
    {
        public Slaves()
        {
        }
    }
}
