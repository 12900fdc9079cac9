/*
 * A taxable take-out position whose parameterless constructor presets PositionText to a fixed
 * label, which callers or deserialized data can overwrite.
 */
using System;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.TakeOut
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
