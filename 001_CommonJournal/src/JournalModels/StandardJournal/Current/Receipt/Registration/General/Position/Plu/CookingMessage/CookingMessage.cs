/*
 * One cooking message, made of a numeric ID and its text; list comparisons use only the ID.
 */
using System;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Plu.CookingMessage
{
    [Serializable]
    public class CookingMessage
    {
        public long ID { get; set; }
        public string Message { get; set; }
    }
}
