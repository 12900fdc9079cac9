/*
 * Receipt line outside the taxable hierarchy that names a preparation by PLU number and its own
 * PositionText. ToString appends Preparation, the text and the number in brackets.
 */
namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Plu
{
	public class PreparationPluPosition : ARegistrationReceiptPosition
	{
		public long PluNumber
		{
			get; set;
		}

		public string PositionText
		{
			get; set;
		}

		public override string ToString()
		{
			var toString = base.ToString();

			toString += "Preparation: ";

			toString = toString + " " + PositionText + " (" + PluNumber.ToString() + ")";

			return toString;
		}
	}
}
