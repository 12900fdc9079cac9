/*
 * A taxable takeout line that presets a fixed PositionText in its constructor and adds nothing
 * else.
 */
using System;
using Common_Journal.JournalModels.StandardJournal.Current.General;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.TakeOut
{
    [Serializable]
    public class TakeOutPosition : ATaxablePosition
    {
        public TakeOutPosition()
        {
            PositionText = "*Außer Haus";
        }
    }
}
