/*
 * Abstract item position base that adds nothing to ATaxableItemPosition.
 */
using System;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Offert
{
    [Serializable]
    public abstract class AOffertPosition : ATaxableItemPosition
    {
        protected AOffertPosition() : base()
        {
        }
    }
}
