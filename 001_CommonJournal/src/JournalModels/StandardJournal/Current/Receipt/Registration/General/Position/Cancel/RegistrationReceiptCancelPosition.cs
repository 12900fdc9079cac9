/*
 * Cancel position for a whole receipt; its text puts "ReceiptCancel" in front of the inherited
 * cancel text.
 */
using System;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Cancel
{
    [Serializable]
    public class RegistrationReceiptCancelPosition : ACancelPosition
    {
        public override string ToString()
        {
            var result = "ReceiptCancel";

            result += base.ToString();

            return result;
        }
    }
}
