/*
 * A purchaser agency has an id, a name, an address and tax identifiers, and the list type holds
 * several of them. No defaults are set, so the address is null until it is assigned.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Common_Journal.JournalModels.Taxonomie.Current.General.Adress;

namespace Common_Journal.JournalModels.Taxonomie.Current.Head.Agency
{
    public class PurchaserAgencies : List<PurchaserAgency>
    {

    }
    public class PurchaserAgency
    {
        public int id { get; set; }


        public string name { get; set; }


        public Adress address { get; set; }


        public string tax_number { get; set; }


        public string vat_id_number { get; set; }

    }
}
