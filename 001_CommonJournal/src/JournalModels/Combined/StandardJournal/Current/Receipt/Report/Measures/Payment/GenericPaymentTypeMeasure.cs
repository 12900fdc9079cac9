/*
 * Payment measure whose name and cash flow type come from the caller; the parameterless form uses
 * an empty name and CashFlowType.Unknown.
 */
namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Payment
{
	public class GenericPaymentTypeMeasure : APaymentTypeMeasure
	{
		public GenericPaymentTypeMeasure() : this("",Combined.IDEADescriptionStandard.Tables.Cashflow.CashFlowType.Unknown)
		{}

		public GenericPaymentTypeMeasure(string pName, Combined.IDEADescriptionStandard.Tables.Cashflow.CashFlowType pType, int pCount = 0, decimal pAmount = 0) : base(pCount, pAmount, pName, pType)
		{}
	}
}
