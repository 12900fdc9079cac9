/*
 * Plain data holders for purchaser agencies and their list, with no defaults: address and every
 * text field stay null until set.
 */
using System.Collections.Generic;

namespace Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Head.Agency
{
    public class PurchaserAgencies : List<PurchaserAgency>
    {

    }

    public class PurchaserAgency
    {
        public int id { get; set;  }
        public string name { get; set;  }
        public General.Adress.Adress address { get; set; }
        public string tax_number { get; set; }
        public string vat_id_number { get; set;  }
    }



}
