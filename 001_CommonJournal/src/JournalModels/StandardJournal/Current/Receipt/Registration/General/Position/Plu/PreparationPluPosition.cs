/*
 * A preparation note tied to a PLU number; it carries its own text and number rather than deriving
 * from PluPosition.
 */
namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Plu
{
    public class PreparationPluPosition : ARegistrationReceiptPosition
    {
        public long PluNumber { get; set; }

        public string PositionText { get; set; }

        /// <summary>
        /// Example: text "Fries" and number 12 append "Preparation:  Fries (12)", with two spaces
        /// after the colon.
        /// </summary>
        public override string ToString()
        {
            string basemessage = base.ToString();
            basemessage += "Preparation: ";
            basemessage += " " + PositionText + " (" + PluNumber + ")";
            return basemessage;
        }
    }
}
