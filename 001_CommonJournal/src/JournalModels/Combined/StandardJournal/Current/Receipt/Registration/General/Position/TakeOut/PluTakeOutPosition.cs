/*
 * A take-out Plu position that appends " PluTakeoutPosition" to the Plu text. As a PluPosition it
 * feeds the department totals like any other sale.
 */
using System.Xml.Serialization;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Plu;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.TakeOut
{
    public class PluTakeOutPosition : PluPosition
    {
        #region Life Cycle

        public override string ToString()
        {
            return base.ToString() + " PluTakeoutPosition";
        }

        #endregion
    }
}
