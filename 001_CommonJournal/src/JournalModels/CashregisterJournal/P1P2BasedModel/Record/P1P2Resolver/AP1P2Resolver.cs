/*
 * Declares the two Resolve overloads a resolver provides. One takes an existing
 * RecordClassification and the other takes raw P1 and P2 bytes; both also take an ECRModel and
 * return a RecordClassification.
 */
namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record.P1P2Resolver
{
	using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
	using Common_Journal.General.Enumerals;

	public abstract class AP1P2Resolver
	{

		public abstract RecordClassification Resolve(RecordClassification pCode,
			ECRModel pModel);

		public abstract RecordClassification Resolve(byte pP1, byte pP2,
			ECRModel pModel);
	}
}
