/*
 * Cancel position type that declares no members and uses the inherited cancel and tax behavior.
 */
using System;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Cancel
{
    [Serializable]
    public class InstantCancelPosition : ACancelPosition
    {
        public InstantCancelPosition()
        {
        }
    }
}
