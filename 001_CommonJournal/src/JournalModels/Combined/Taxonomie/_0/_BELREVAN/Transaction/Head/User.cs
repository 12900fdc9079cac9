/*
 * Identifies the user of a transaction by id and name, both "not set" until assigned.
 */
using Common_Journal.SimpleSerializer.Attributes;
using Newtonsoft.Json;

namespace Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Transaction.Head
{
    public class User
    {
        public User()
        {
            id = "not set";
            name = "not set";
        }

        public string id { get; set; }
        public string name { get; set; }
    }
}
