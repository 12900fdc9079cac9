/*
 * A taxable position for tips whose text ends with "TIP Amount: " and the Amount, placed after the
 * tax list.
 */
using System.Xml.Serialization;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Tip
{
    public class TipPosition : ATaxablePosition
    {
        #region Life Cycle

        public override string ToString()
        {
            return base.ToString() + "TIP Amount: " + Amount;
        }

        #endregion
    }
}
