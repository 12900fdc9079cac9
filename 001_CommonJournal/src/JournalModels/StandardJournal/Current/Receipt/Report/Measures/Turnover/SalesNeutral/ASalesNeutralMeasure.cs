namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Turnover.SalesNeutral
{
    /// <summary>
    /// Basis der Tabelle 3 meistens sind die Werte da im Standard Journal Null. Die sales neutral
    /// Messdaten haben einen CounterPositionLevel und einen CounterReceiptLevel, es ist aber nicht wie ich zunächst anstrebte
    /// Amount und Count zusätzlich im Basisobjekt abzubilden. Deshalb ist die Basis hier der Measure with Counter und
    /// im SalsNeutral Folder kommen dann die Subklassen die jeweils nur die Amounts bei den Text bzw PLU ID hinzufügen.
    /// </summary>
    public abstract class ASalesNeutralMeasure : AMeasureWithCounter
    {
        /// <summary>
        /// Subclasses add only amounts for their text or PLU ID; the counters come from the base.
        /// </summary>
        protected ASalesNeutralMeasure(int pCounter, decimal pAmount) : base(pCounter, pAmount)
        {
        }
    }
}
