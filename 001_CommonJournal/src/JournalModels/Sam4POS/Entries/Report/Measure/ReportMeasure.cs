/*
 * A single report figure: its type, name, value and quantity, with a one-line text form.
 */
namespace Common_Journal.JournalModels.Sam4POS.Entries.Report.Measure
{
	public class ReportMeasure
	{
		public MeasureType Type { get; set; }

		public string MeasureName { get; set; }

		public decimal Value { get; set; }

        public decimal Quantity { get; set; }

        public override string ToString()
        {
            return Type + " " + MeasureName + " " + Value + " (quant. " + Quantity + ") ";
        }
    }
}
