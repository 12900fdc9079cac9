/*
 * Named list type for the slaves of a cash register.
 */
using System.Collections.Generic;

namespace Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Head.Slaves
{
    public class Slaves : List<Slave>
    {
    }
}
