/*
 * Maps any header and record pair to a new, empty UnknownReceipt. Neither the header nor its
 * records are read, so none of their content reaches the result.
 */
using System.Collections.Generic;

using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Special;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Special;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Entry;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.Converter.StandardJournal.Unknown
{
	public static class UnknownReceiptConverter
	{
		public static UnknownReceipt Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContentPair)
		{
			return new UnknownReceipt();
		}
	}
}
