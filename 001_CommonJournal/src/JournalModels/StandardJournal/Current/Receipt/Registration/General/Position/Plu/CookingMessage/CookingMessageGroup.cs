/*
 * A named, numbered group holding a plain List of CookingMessage rather than a CookingMessageList,
 * so the ID-based list comparison does not apply to it.
 */
using System.Collections.Generic;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Plu.CookingMessage
{
    public class CookingMessageGroup
    {
        public long ID { get; set; }

        public string Name { get; set; }

        public List<CookingMessage> CookingMessages { get; set; }
    }
}
