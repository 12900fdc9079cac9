using System;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.ChargeDiscount;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.List;
namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report
{
	/// <summary>
	/// Base class for reports whose figures are held as a MeasureList.
	/// </summary>
	[Serializable]
	//right a receipt that has a report part (or in terms of the core receiptservice: a receipt that has no menu item
	public abstract class AReportWithMeasures : AReport
	{

		public MeasureList Measures { get; set; }



		/// <summary>
		/// True only when the list exists and holds at least one measure.
		/// </summary>
		protected bool MeasuresExists()
		{
			return (Measures != null && Measures.Count > 0);
		}

        /// <summary>
        /// A null Measures list adds no measure lines.
        /// </summary>
        public override string ToString()
        {
            var returnString = base.ToString();
            if (Measures != null)
            {
                foreach (var lMeasure in Measures)
                {
                    returnString += lMeasure + "\r\n"; 
                }
            }

            return returnString;
        }

        /// <summary>
        /// If the measures of a report contains a measure of the given type the value of this measure is returned.
        /// </summary>
        /// <param name="pType">Type of the measure</param>
        /// <returns>The value of the found measure. 0 otherwise</returns>
        public decimal GetMeasureValueByType(Type pType)
        {
            if (Measures != null)
                return Measures.GetMeasureValueByType(pType);
            return decimal.Zero;
                }

        /// <summary>
        /// Sums the measures of the given type and its subtypes. A null list or no matches gives 0.
        /// </summary>
        public decimal GetValueSumByAbstractType(Type pType)
    {
            decimal returnValue=0;
            if (Measures == null)
            {
                return returnValue;
            }
        var lMeasures=Measures.GetMeasuresByType(pType);
            if (lMeasures != null)
            {
                foreach (var lMeasure in lMeasures)
                {
                    if (lMeasure != null)
                    {
                        returnValue += lMeasure.Value;
                    }
                }
            }
            return returnValue;
    }
    }
}
