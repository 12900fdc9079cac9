/*
 * Named list type for a cash register's purchaser agencies.
 */
using System.Collections.Generic;

namespace Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Head.Agency
{
    public class PurchaserAgencies : List<PurchaserAgency>
    {
    }
}
