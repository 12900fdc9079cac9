/*
 * Defines six concrete measures under a common ASpecialMeasure base. Each only passes its counter
 * and amount to AMeasureWithCounter and adds no state or behaviour, so they differ by type alone,
 * which is what XmlSerializer records for them.
 */
namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Special
{
    public abstract class ASpecialMeasure : AMeasureWithCounter
    {
        protected ASpecialMeasure(int pCounter, decimal pAmount) : base(pCounter, pAmount)
        {

        }
    }

    public class CommissionMeasure : ASpecialMeasure
    {
        /// <summary>
        /// The public parameterless constructor on each class lets XmlSerializer create it when
        /// reading.
        /// </summary>
        public CommissionMeasure() : base(0, 0)
        {

        }

        /// <summary>
        /// Unlike its siblings, this constructor has no default arguments, so both values must be
        /// passed.
        /// </summary>
        public CommissionMeasure(int pCounter, decimal pAmount) : base(pCounter, pAmount)
        {
        }
    }

    public class DeleteCounterMeasure : ASpecialMeasure
    {
        public DeleteCounterMeasure() : base(0, 0)
        {

        }

        /// <summary>
        /// Despite the defaulted parameters, new DeleteCounterMeasure() binds to the parameterless
        /// constructor above; both give a zero counter and a zero amount.
        /// </summary>
        public DeleteCounterMeasure(int pCounter = 0, decimal pAmount = 0) : base(pCounter, pAmount)
        {
        }
    }

    public class GuestCounterMeasure : ASpecialMeasure
    {
        public GuestCounterMeasure() : base(0, 0)
        {

        }

        public GuestCounterMeasure(int pCounter = 0, decimal pAmount = 0) : base(pCounter, pAmount)
        {
        }
    }

    public class NoSaleMeasure : ASpecialMeasure
    {
        public NoSaleMeasure() : base(0, 0)
        {

        }

        public NoSaleMeasure(int pCounter = 0, decimal pAmount = 0) : base(pCounter, pAmount)
        {
        }
    }

    public class PowerOnOffCounterMeasure : ASpecialMeasure
    {
        public PowerOnOffCounterMeasure() : base(0, 0)
        {

        }

        public PowerOnOffCounterMeasure(int pCounter = 0, decimal pAmount = 0) : base(pCounter, pAmount)
        {
        }
    }

    public class RoundingDifferenceMeasure : ASpecialMeasure
    {
        public RoundingDifferenceMeasure() : base(0, 0)
        {

        }

        public RoundingDifferenceMeasure(int pCounter = 0, decimal pAmount = 0) : base(pCounter, pAmount)
        {
        }
    }
}
