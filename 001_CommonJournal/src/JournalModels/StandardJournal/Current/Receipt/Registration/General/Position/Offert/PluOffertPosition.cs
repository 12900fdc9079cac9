/*
 * Marks a PLU position as an offer line: it behaves like PluPosition and only adds a second
 * ToString line that reads "Offert".
 */
using System;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Plu;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Offert
{
    [Serializable]
    public class PluOffertPosition : PluPosition
    {
        public override string ToString()
        {
            string message = base.ToString() + "\n\r";
            message += "     Offert";
            return message;
        }
    }
}
