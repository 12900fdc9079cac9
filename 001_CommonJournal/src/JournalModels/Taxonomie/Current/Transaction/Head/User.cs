/*
 * A user on a transaction head, with id and name both starting as "not set".
 */
using System.Xml.Serialization;
using Common_Journal.Model;

namespace Common_Journal.JournalModels.Taxonomie.Current.Transaction.Head
{
        public class User
        {
            public User()
            {
                this.id = "not set";
                this.name = "not set";
            }
    
            public string id { get; set; }
            public string name { get; set; }
        }
    
}
