/*
 * Plain data holders for slave devices and their list. No property has a default, so software and
 * the strings stay null until set.
 */
using System.Collections.Generic;

namespace Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Head.Slaves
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
