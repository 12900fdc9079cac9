/*
 * Cancel position that records the number of the canceled row and puts "Row cancel" in front of
 * its text.
 */
using System;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Cancel
{
    [Serializable]
    public class RowCancelPosition : ACancelPosition
    {
        public int CanceledPositionNumber { get; set; }

        public override string ToString()
        {
            return "Row cancel" + base.ToString();
        }
    }
}
