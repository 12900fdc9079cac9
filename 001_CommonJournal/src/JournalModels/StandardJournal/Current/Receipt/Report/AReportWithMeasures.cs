/*
 * Base for reports whose figures are kept in a MeasureList. It prints the base report followed by
 * one line per measure. It reads values out of the list by measure type and treats a missing list
 * as zero.
 */
using System;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.ChargeDiscount;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.List;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Turnover.Positive;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report
{
    [Serializable]
    public abstract class AReportWithMeasures : AReport
    {
        public MeasureList Measures { get; set; }
        /// <summary>
        /// True only for a list that is neither null nor empty. SingleClerkReport uses it as its
        /// SalesDataExists check.
        /// </summary>
        protected bool MeasuresExists()
        {
            return Measures != null && Measures.Count > 0;
        }

        /// <summary>
        /// A null Measures list adds no measure lines.
        /// </summary>
        public override string ToString()
        {
            var ret = base.ToString();
            if (Measures != null)
            {
                foreach (var measure in Measures)
                {
                    ret += measure + "\r\n";

                }
            }
            return ret;
        }

        /// <summary>
        /// Hands the type lookup to MeasureList.GetMeasureValueByType, and a null list yields 0.
        /// </summary>
        public decimal GetMeasureValueByType(Type pType)
        {
            if (Measures != null)
            {
                return Measures.GetMeasureValueByType(pType);
            }
            return 0M;
        }

        /// <summary>
        /// Sums Value over all measures the list returns for the type, which may be an abstract
        /// base type covering several measure classes. A null list, a null result or null entries
        /// add nothing.
        /// </summary>
        public decimal GetValueSumByAbstractType(Type pType)
        {
            var sum = 0M;
            if (Measures == null)
            {
                return sum;
            }
            var measuresByType = Measures.GetMeasuresByType(pType);
            if (measuresByType != null)
            {
                foreach (var measure in measuresByType)
                {
                    if (measure != null)
                    {
                        sum += measure.Value;
                    }
                }
            }
            return sum;
        }
    }
}
