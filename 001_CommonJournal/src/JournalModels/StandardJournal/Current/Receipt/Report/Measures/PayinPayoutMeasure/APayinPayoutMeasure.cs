/*
 * Declares counted money movement measures that each carry a currency next to the counter and
 * amount kept by AMeasureWithCounter. The five concrete types add no members and differ only by
 * runtime type; their parameterless constructors leave Currency null and counter and amount at
 * zero.
 */
using Common_Journal.JournalModels.StandardJournal.Current.General.Currency.General;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.PayinPayoutMeasure
{
    public abstract class APayinPayoutMeasure : AMeasureWithCounter
    {
        public Currency.General.Currency Currency { get; set; }

        /// <summary>
        /// Currency is stored as given, null included, so readers must handle a missing currency.
        /// </summary>
        protected APayinPayoutMeasure(int pCounter, decimal pAmount, Currency.General.Currency pCurrency) : base(pCounter, pAmount)
        {
            Currency = pCurrency;
        }
    }

    public class ChangeInMeasure : APayinPayoutMeasure
    {
        public ChangeInMeasure() : base(0, 0.0m, null)
        {
        }

        /// <summary>
        /// A call with no arguments binds to the parameterless constructor above, since it needs no
        /// defaults filled in.
        /// </summary>
        public ChangeInMeasure(Currency.General.Currency pCurrency, int pCounter = 0, decimal pAmount = 0) : base(pCounter, pAmount, pCurrency)
        {
        }
    }

    public class ChangeOutMeasure : APayinPayoutMeasure
    {
        public ChangeOutMeasure() : base(0, 0.0m, null)
        {
        }

        public ChangeOutMeasure(Currency.General.Currency pCurrency, int pCounter = 0, decimal pAmount = 0) : base(pCounter, pAmount, pCurrency)
        {
        }
    }

    public class DrawbackMeasure : APayinPayoutMeasure
    {
        public DrawbackMeasure(Currency.General.Currency pCurrency, int pCounter = 0, decimal pAmount = 0) : base(pCounter, pAmount, pCurrency)
        {
        }

        /// <summary>
        /// Chains to the currency constructor with null, reaching the same zero state the other
        /// types get from base(0, 0.0m, null).
        /// </summary>
        public DrawbackMeasure() : this(null,0, 0.0m)
        {
        }
    }

    public class PayinMeasure : APayinPayoutMeasure
    {
        public PayinMeasure() : base(0, 0.0m, null)
        {
        }

        public PayinMeasure(Currency.General.Currency pCurrency, int pCounter = 0, decimal pAmount = 0) : base(pCounter, pAmount, pCurrency)
        {
        }
    }

    public class PayoutMeasure : APayinPayoutMeasure
    {
        public PayoutMeasure() : base(0, 0.0m, null)
        {
        }

        public PayoutMeasure(Currency.General.Currency pCurrency, int pCounter = 0, decimal pAmount = 0) : base(pCounter, pAmount, pCurrency)
        {
        }
    }
}
