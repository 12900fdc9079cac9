/*
 * Holds the ordered records of one journal and answers queries on them by classification, position
 * and content fields. Most queries skip null records and records without a classification, and the
 * lists they return share this list's Owner. The grouping methods split the flat sequence into
 * header-led groups, and the date bounds, sorting and latest info receipt are built on
 * GroupByHeader. Backward searches move one step at a time through GetRecordBefore. Payment and
 * tax totals read content fields at positions chosen by GetQueryMode, which depends on the type of
 * Owner.
 */
namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using CytaNex.Helper.ByteList;
	using CytaNex.IF.LogMessageLink;
	using Common_Journal.Helper.Converter;
	using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK;
	using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Helper;
	using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
	using Common_Journal.General.Enumerals;
	using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
	using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record.P1P2Resolver;
	using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record.Payment;

	public class P1P2BasedRecordList : List<P1P2BasedRecord>
	{
		/// <summary>
		/// Owner is passed to every list this class creates, so GetQueryMode gives derived lists
		/// the same answer as the source list.
		/// </summary>
		public P1P2BasedModel Owner { get; set; }

		public P1P2BasedRecordList(P1P2BasedModel pOwner)
		{
			this.Owner = pOwner;
		}

		/// <summary>
		/// Returns the body records, without the header itself, of the last group whose header is a
		/// CashregisterInfo receipt, or null when there is none.
		/// </summary>
		public P1P2BasedRecordList GetLatestECRInfoReceipt()
		{
			Dictionary<P1P2BasedRecord, P1P2BasedRecordList> lscObj = this.GroupByHeader();
			if (lscObj == null)
				return null;

			// Reverse walks the groups from last to first, so the latest matching header wins.
			foreach (var kvp in lscObj.Reverse())
			{
				if (kvp.Key == null)
					continue;

				if (!kvp.Key.IsReceiptType(P1ContentType.CashregisterInfo))
					continue;

				return kvp.Value;
			}

			return null;
		}

		private QueryMode GetQueryMode()
		{
			// Only an IXNOVIK owner selects IXNOVIK field positions; any other owner, including
			// null, falls back to EjAll.
			if (this.Owner is global::Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.IXNOVIK)
				return QueryMode.IXNOVIK;

			return QueryMode.EjAll;
		}

		/// <summary>
		/// Each Header record starts a new group keyed by that header, and the records up to the
		/// next header form its value. Records before the first header go into a list that is never
		/// stored, so they are dropped. Example: [X, H1, a, b, H2, c] gives {H1:[a,b], H2:[c]}.
		/// Adding the same header key twice makes Dictionary.Add throw.
		/// </summary>
		public Dictionary<P1P2BasedRecord, P1P2BasedRecordList> GroupByHeader()
		{
			Dictionary<P1P2BasedRecord, P1P2BasedRecordList> lscObj = new Dictionary<P1P2BasedRecord, P1P2BasedRecordList>();

			P1P2BasedRecordList lsrcObj = new P1P2BasedRecordList(this.Owner);
			foreach (P1P2BasedRecord nrdObj in this)
			{
				if (nrdObj == null)
					continue;

				if (nrdObj.Classification == null)
					continue;

				if (nrdObj.Classification.ContentType == P2ContentType.Header)
				{
					// A new list for each header keeps every earlier group limited to its own
					// records.
					lsrcObj = new P1P2BasedRecordList(this.Owner);
					lscObj.Add(nrdObj, lsrcObj);
				}
				else
					lsrcObj.Add(nrdObj);
			}

			return lscObj;
		}

		/// <summary>
		/// Pairs up header groups. Each group whose header has pRecordType becomes a key list, with
		/// the header first and then its body. Its value holds every other-typed group, header plus
		/// body, seen since the previous match. Example with headers A, B*, C, D*, E, where * marks
		/// a match: {[B..]:[A..], [D..]:[C..]}; the groups after the last match (E) are dropped.
		/// Keys are new list instances, so they never collide.
		/// </summary>
		public Dictionary<P1P2BasedRecordList, P1P2BasedRecordList> GroupByContentType(P1ContentType pRecordType)
		{
			Dictionary<P1P2BasedRecordList, P1P2BasedRecordList> lscObj = new Dictionary<P1P2BasedRecordList, P1P2BasedRecordList>();

			Dictionary<P1P2BasedRecord, P1P2BasedRecordList> ldicGroupByHeader = this.GroupByHeader();

			P1P2BasedRecordList lsrcObj = new P1P2BasedRecordList(this.Owner);
			if (ldicGroupByHeader != null)
			{
				foreach (KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> kvpGroupByHeader in ldicGroupByHeader)
				{
					P1P2BasedRecord nrdKey = kvpGroupByHeader.Key;

					P1P2BasedRecordList lsrcValue = kvpGroupByHeader.Value;

					if (nrdKey == null)
						continue;

					if (nrdKey.Classification == null)
						continue;

					if (nrdKey.Classification.RecordType == pRecordType)
					{
						P1P2BasedRecordList llsrcValue = new P1P2BasedRecordList(this.Owner);
						llsrcValue.Add(nrdKey);
						llsrcValue.AddRange(lsrcValue);
						lscObj.Add(llsrcValue, lsrcObj);
						// The new accumulator means the next match receives only the groups
						// between the two matches.
						lsrcObj = new P1P2BasedRecordList(this.Owner);
					}
					else
					{
						lsrcObj.Add(nrdKey);
						lsrcObj.AddRange(lsrcValue);
					}
				}
			}

			return lscObj;
		}

		/// <summary>
		/// Counts records whose RecordType and ContentType both equal the arguments.
		/// </summary>
		public long CountByClassification(P1ContentType pFinancialZ1Report, P2ContentType pHeader)
		{
			long llngRetValue = 0;

			foreach (P1P2BasedRecord nrdObj in this)
			{
				if (nrdObj == null)
					continue;

				if (nrdObj.Classification == null)
					continue;

				if (nrdObj.Classification.RecordType != pFinancialZ1Report)
					continue;

				if (nrdObj.Classification.ContentType != pHeader)
					continue;

				llngRetValue++;
			}

			return llngRetValue;
		}

		/// <summary>
		/// Splits the list like GroupByHeader, except that a Checksum content record also opens a
		/// group and becomes a key of its own.
		/// </summary>
		public Dictionary<P1P2BasedRecord, P1P2BasedRecordList> GroupByHeaderOrCheckSum()
		{
			Dictionary<P1P2BasedRecord, P1P2BasedRecordList> lscObj = new Dictionary<P1P2BasedRecord, P1P2BasedRecordList>();

			P1P2BasedRecordList lsrcObj = new P1P2BasedRecordList(this.Owner);
			foreach (P1P2BasedRecord nrdObj in this)
			{
				if (nrdObj == null)
					continue;

				if (nrdObj.Classification == null)
					continue;

				if (((nrdObj.Classification.ContentType == P2ContentType.Header) ||
					 (nrdObj.Classification.ContentType == P2ContentType.Checksum)))
				{
					lsrcObj = new P1P2BasedRecordList(this.Owner);
					lscObj.Add(nrdObj, lsrcObj);
				}
				else
					lsrcObj.Add(nrdObj);
			}

			return lscObj;
		}

		/// <summary>
		/// Unlike the header groupings, a record with RecordType CheckSum closes a group and
		/// becomes the key for the records gathered since the previous checksum. Records after the
		/// last checksum are dropped. Example: [a, b, C1, c, C2, d] gives {C1:[a,b], C2:[c]}.
		/// </summary>
		public Dictionary<P1P2BasedRecord, List<P1P2BasedRecord>> GroupByChecksum()
		{
			Dictionary<P1P2BasedRecord, List<P1P2BasedRecord>> lscObj = new Dictionary<P1P2BasedRecord, List<P1P2BasedRecord>>();

			List<P1P2BasedRecord> lsrcObj = new List<P1P2BasedRecord>();
			foreach (P1P2BasedRecord nrdObj in this)
			{
				if (nrdObj == null)
					continue;

				if (nrdObj.Classification == null)
					continue;

				if (nrdObj.Classification.RecordType == P1ContentType.CheckSum)
				{
					lscObj.Add(nrdObj, lsrcObj);
					lsrcObj = new List<P1P2BasedRecord>();
				}
				else
					lsrcObj.Add(nrdObj);
			}

			return lscObj;
		}

		/// <summary>
		/// Flattens the content fields of every record into one list in record order; records
		/// without content add nothing.
		/// </summary>
		public List<string> GetAllAsStringList()
		{
			List<string> lsdObj = new List<string>();

			foreach (P1P2BasedRecord nrdObj in this)
			{
				if (nrdObj == null)
					continue;

				if (nrdObj.Content != null)
				{
					RecordContent nrcObj = nrdObj.Content;
					lsdObj.AddRange(nrcObj);
				}
			}

			return lsdObj;
		}

		/// <summary>
		/// Returns null for an index past the last record.
		/// </summary>
		public P1P2BasedRecord GetRecordByIndex(int pRecordID)
		{
			if ((this.Count - 1) >= pRecordID)
				return this[pRecordID];

			return null;
		}

		public bool ContainsReceiptType(P1ContentType pType)
		{
			foreach (P1P2BasedRecord nrdRecord in this)
			{
				if (nrdRecord == null)
					continue;

				if (nrdRecord.Classification == null)
					continue;

				if (nrdRecord.Classification.RecordType == pType)
					return true;
			}

			return false;
		}

		public bool ContainsContentType(P2ContentType pType)
		{
			foreach (P1P2BasedRecord nrdRecord in this)
			{
				if (nrdRecord == null)
					continue;

				if (nrdRecord.Classification == null)
					continue;

				if (nrdRecord.Classification.ContentType == pType)
					return true;
			}

			return false;
		}

		public P1P2BasedRecordList GetRecordsByContentType(P2ContentType pContentType)
		{
			P1P2BasedRecordList lsrcObj = new P1P2BasedRecordList(this.Owner);

			foreach (P1P2BasedRecord nrdRecord in this)
			{
				if (nrdRecord == null)
					continue;

				if (nrdRecord.Classification == null)
					continue;

				if (nrdRecord.Classification.ContentType == pContentType)
					lsrcObj.Add(nrdRecord);
			}

			return lsrcObj;
		}

		public P1P2BasedRecord GetRecordByContentType(P2ContentType pContentType)
		{
			foreach (P1P2BasedRecord nrdRecord in this)
			{
				if (nrdRecord == null)
					continue;

				if (nrdRecord.Classification == null)
					continue;

				if (nrdRecord.Classification.ContentType == pContentType)
					return nrdRecord;
			}

			return null;
		}

		/// <summary>
		/// Searches backward from the record just before pRecord and returns the nearest record for
		/// which IsHeader is true. Returns null when pRecord is first or when no header comes
		/// before it.
		/// </summary>
		public P1P2BasedRecord GetHeaderBefore(P1P2BasedRecord pRecord)
		{
			int liIndex = this.IndexOf(pRecord);
			if (liIndex == 0)
				return null;

			liIndex -= 1;
			for (int i = liIndex; i >= 0; i--)
			{
				P1P2BasedRecord nrdRecord = this[i];
				if (nrdRecord == null)
					continue;

				if (nrdRecord.IsHeader())
					return nrdRecord;
			}

			return null;
		}

		/// <summary>
		/// Returns the immediate predecessor, or null when pRecord is at position 0.
		/// </summary>
		public P1P2BasedRecord GetRecordBefore(P1P2BasedRecord pRecord)
		{
			int liIndex = this.IndexOf(pRecord);
			if (liIndex == 0)
				return null;

			liIndex -= 1;
			return this[liIndex];
		}


		/// <summary>
		/// Returns null when pRecord is the last record.
		/// </summary>
		public P1P2BasedRecord GetNextRecord(P1P2BasedRecord pRecord)
		{
			int liIndex = this.IndexOf(pRecord);
			if (liIndex >= this.Count - 1)
				return null;

			liIndex += 1;
			return this[liIndex];
		}

		/// <summary>
		/// Walks backward at most 10 records, collecting consecutive payment or change-money
		/// records, and stops at the first other record. The result is nearest first, the reverse
		/// of list order.
		/// </summary>
		public P1P2BasedRecordList GetPaymentRecordsBefore(P1P2BasedRecord pRecord)
		{
			P1P2BasedRecordList lsrcObj = new P1P2BasedRecordList(this.Owner);

			P1P2BasedRecord prdCurrentRecord = pRecord;
			for (int i = 0; i < 10; i++)
			{
				P1P2BasedRecord prdObj = this.GetRecordBefore(prdCurrentRecord);
				if (prdObj == null)
					continue;

				if (!prdObj.IsAnyPayment() && !prdObj.IsChangeMoney())
					break;

				lsrcObj.Add(prdObj);
				prdCurrentRecord = prdObj;
			}
			return lsrcObj;
		}

		/// <summary>
		/// Records with no classification are left out too, along with those of the given content
		/// type.
		/// </summary>
		public P1P2BasedRecordList GetRecordsExcludingContentType(P2ContentType pCash)
		{
			P1P2BasedRecordList lsrcObj = new P1P2BasedRecordList(this.Owner);

			foreach (P1P2BasedRecord nrdRecord in this)
			{
				if (nrdRecord == null)
					continue;

				if (nrdRecord.Classification == null)
					continue;

				if (nrdRecord.Classification.ContentType != pCash)
					lsrcObj.Add(nrdRecord);
			}

			return lsrcObj;
		}

		/// <summary>
		/// Walks backward up to pSearchBeforeCount records. Non-tax records are passed over until
		/// the first tax record is found. After that, the first non-tax record ends the search, so
		/// one contiguous block is returned, nearest first. Example: list [T1, T2, X, Y, R] with
		/// pRecord R and the default 5: Y and X are skipped, then T2 and T1 are added, giving [T2,
		/// T1].
		/// </summary>
		public P1P2BasedRecordList GetTaxRecordsBeforeRecord(P1P2BasedRecord pRecord, int pSearchBeforeCount = 5)
		{
			P1P2BasedRecordList lsrcObj = new P1P2BasedRecordList(this.Owner);

			P1P2BasedRecord prdCurrentRecord = pRecord;
			bool lbolRecordFound = false;
			for (int i = 0; i < pSearchBeforeCount; i++)
			{
				P1P2BasedRecord prdObj = this.GetRecordBefore(prdCurrentRecord);
				if (prdObj == null)
					continue;

				if (prdObj.IsReceiptTaxRecord())
				{
					lsrcObj.Add(prdObj);
					lbolRecordFound = true;
				}
				else
				{
					if (lbolRecordFound)
						break;
				}

				prdCurrentRecord = prdObj;
			}
			return lsrcObj;
		}


		/// <summary>
		/// Indexes Count - 1 directly, so the list must hold at least one record.
		/// </summary>
		public P1P2BasedRecord GetLastRecord()
		{
			return this[((this.Count - 1))];
		}


		/// <summary>
		/// Only header dates are compared, and with no headers the result stays DateTime.MaxValue.
		/// </summary>
		public DateTime GetLowestDate()
		{
			DateTime ldtMin = DateTime.MaxValue;
			Dictionary<P1P2BasedRecord, P1P2BasedRecordList> ldicObj = this.GroupByHeader();

			if (ldicObj != null)
			{
				foreach (var kvp in ldicObj)
				{
					P1P2BasedRecord nrdKey = kvp.Key;
					if (nrdKey == null)
						continue;

					DateTime ldt = nrdKey.GetDate();
					if (ldt < ldtMin)
						ldtMin = ldt;
				}
			}

			return ldtMin;
		}

		/// <summary>
		/// Like GetLowestDate, compares header dates only, and returns DateTime.MinValue when there
		/// are no headers.
		/// </summary>
		public DateTime GetHighestDate()
		{
			DateTime ldtMax = DateTime.MinValue;
			Dictionary<P1P2BasedRecord, P1P2BasedRecordList> ldicObj = this.GroupByHeader();

			if (ldicObj != null)
			{
				foreach (var kvp in ldicObj)
				{
					P1P2BasedRecord nrdKey = kvp.Key;
					if (nrdKey == null)
						continue;

					DateTime ldt = nrdKey.GetDate();
					if (ldt > ldtMax)
						ldtMax = ldt;
				}
			}

			return ldtMax;
		}


		/// <summary>
		/// Each LogMessageLink record gives one link. Field 0 is a hex string converted to bytes,
		/// and field 1 is a position that reads as 0 when missing or not numeric.
		/// </summary>
		public LogMessageLinkList GetLogMessageLinks()
		{
			LogMessageLinkList llmlRetValue = new LogMessageLinkList();

			P1P2BasedRecordList lLinkRecords = this.GetRecordsByContentType(P2ContentType.LogMessageLink);

			if (lLinkRecords != null)
			{
				foreach (P1P2BasedRecord nrdObj in lLinkRecords)
				{
					if (nrdObj == null)
						continue;

					if (nrdObj.Content == null)
						continue;

					ByteList lbldObj = CytaNex.Helper.ConvertHelper.HexStringToByteList(nrdObj.Content.GetContentAsString(0));
					long llngPosition = nrdObj.Content.GetContentAsLong(1);
					LogMessageLink llmlObj = new LogMessageLink(lbldObj, llngPosition);

					llmlRetValue.Add(llmlObj);
				}
			}

			return llmlRetValue;
		}


		/// <summary>
		/// Walks back up to pCheckRecordsBefore records and returns the first receipt cancel record
		/// it meets, or null.
		/// </summary>
		public object GetReceiptCancelRecordsBeforeRecord(P1P2BasedRecord pRecord, int pCheckRecordsBefore)
		{
			P1P2BasedRecord prdCurrentRecord = pRecord;
			for (int i = 0; i < pCheckRecordsBefore; i++)
			{
				P1P2BasedRecord prd = this.GetRecordBefore(prdCurrentRecord);
				if (prd == null)
					continue;

				if (prd.IsReceiptCancelRecord())
					return prd;

				prdCurrentRecord = prd;
			}

			return null;
		}

		/// <summary>
		/// Field layout depends on the owner. For EjAll the currency is "Bar" when field 0 is
		/// "322", otherwise "Unbar", and the amount is field 2. For IXNOVIK a foreign currency
		/// payment becomes "Bar:&lt;field 0&gt;" with the amount in field 4; other payments take
		/// the currency from field 2 and the amount from field 1. Change money is always "Bar" and
		/// reads field 1 in both modes.
		/// </summary>
		public Dictionary<string, decimal> GetPaymentSumAggregatedByPaymentType()
		{
			Dictionary<string, decimal> ldicRetValue = new Dictionary<string, decimal>();

			P1P2BasedRecordList lsrcPayment = this.GetPaymentRecords();
			QueryMode lenmQueryMode = GetQueryMode();

			if (lsrcPayment != null)
			{
				foreach (P1P2BasedRecord nrdRecord in lsrcPayment)
				{
					if (nrdRecord == null)
						continue;

					if (nrdRecord.Content == null)
						continue;

					// These are default field positions; the branches below override them by
					// record kind and mode.
					int liCurrency = (lenmQueryMode == QueryMode.EjAll) ? 1 : 2;
					int liBar = (lenmQueryMode == QueryMode.EjAll) ? 2 : 1;

					string lstrCurrency = "";

					decimal ldeValue;

					if (nrdRecord.IsChangeMoney())
					{
						lstrCurrency = "Bar";
						if (lenmQueryMode == QueryMode.EjAll)
							liBar = 1;
					}
					else
					{

						if (lenmQueryMode == QueryMode.IXNOVIK)
						{
							if (nrdRecord.IsForeignCurrencyPayment())
							{
								lstrCurrency = "Bar";

								string lstrCurr = nrdRecord.Content.GetContentAsString(0);
								lstrCurrency = lstrCurrency + ":" + lstrCurr;
								liBar = 4;
							}
							else
							{
								lstrCurrency = nrdRecord.Content.GetContentAsString(liCurrency);
								liBar = 1;
							}
						}

						if (lenmQueryMode == QueryMode.EjAll)
							lstrCurrency = (nrdRecord.Content.GetContentAsString(0) == "322") ? "Bar" : "Unbar";
					}

					// A payment with no currency text is still summed, under the key "unknown".
					if (string.IsNullOrEmpty(lstrCurrency))
						lstrCurrency = "unknown";

					ldeValue = nrdRecord.Content.GetContentAsDecimal(liBar);

					// Amounts with the same key add up. Under EjAll, two payments of 10 and 5.50
					// whose field 0 is "322" give one "Bar" entry of 15.50.
					if (ldicRetValue.ContainsKey(lstrCurrency))
						ldicRetValue[lstrCurrency] += ldeValue;
					else
						ldicRetValue.Add(lstrCurrency, ldeValue);
				}
			}

			return ldicRetValue;
		}

		private P1P2BasedRecordList GetChangeMoneyRecords()
		{
			return this.GetRecordsByContentType(P2ContentType.ChangeMoney);
		}

		/// <summary>
		/// Collects, in list order, the records for which IsAnyPayment is true.
		/// </summary>
		public P1P2BasedRecordList GetPaymentRecords()
		{
			P1P2BasedRecordList lsrcObj = new P1P2BasedRecordList(this.Owner);

			foreach (P1P2BasedRecord nrdRecord in this)
			{
				if (nrdRecord.IsAnyPayment())
					lsrcObj.Add(nrdRecord);
			}

			return lsrcObj;
		}

		/// <summary>
		/// Returns the last record with the given content type, or null when there is none.
		/// </summary>
		public P1P2BasedRecord GetRecordByContentType_Last(P2ContentType pType)
		{
			P1P2BasedRecordList lsrcObj = this.GetRecordsByContentType(pType);
			if ((lsrcObj == null) || (lsrcObj.Count == 0))
				return null;

			return lsrcObj.Last();
		}



		public P1P2BasedRecordList GetRecordsByRecordType(P1ContentType pType)
		{
			P1P2BasedRecordList lsrcObj = new P1P2BasedRecordList(this.Owner);

			foreach (P1P2BasedRecord nrdRecord in this)
			{
				if (nrdRecord == null)
					continue;

				if (nrdRecord.Classification == null)
					continue;

				if (nrdRecord.Classification.RecordType == pType)
					lsrcObj.Add(nrdRecord);
			}

			return lsrcObj;
		}

		/// <summary>
		/// Sums tax amounts per tax set name over the receipt tax records in this list.
		/// </summary>
		public Dictionary<string, decimal> GetTaxesAggregatedByType()
		{
			Dictionary<string, decimal> ldicRetValue = new Dictionary<string, decimal>();

			foreach (P1P2BasedRecord nrdRecord in this)
			{
				if (nrdRecord == null)
					continue;

				if (nrdRecord.Content == null)
					continue;

				if (!nrdRecord.IsReceiptTaxRecord())
					continue;

				if (nrdRecord.Content == null)
					continue;

				// Tax set name is field 5 in both modes; the amount is field 3 for EjAll and field
				// 4 for IXNOVIK. Records with an empty tax set are left out of the totals.
				QueryMode lenmQueryMode = GetQueryMode();

				int liTaxRate = (lenmQueryMode == QueryMode.EjAll) ? 5 : 5;
				int liTax = (lenmQueryMode == QueryMode.EjAll) ? 3 : 4;

				string lstrTaxSet = nrdRecord.Content.GetContentAsString(liTaxRate);
				if (!string.IsNullOrEmpty(lstrTaxSet))
				{
					decimal ldeValue = nrdRecord.Content.GetContentAsDecimal(liTax);

					if (ldicRetValue.ContainsKey(lstrTaxSet))
						ldicRetValue[lstrTaxSet] += ldeValue;
					else
						ldicRetValue.Add(lstrTaxSet, ldeValue);
				}
			}

			return ldicRetValue;
		}

		/// <summary>
		/// P1P2BasedModelQueryHelper.IsAccountablePosition decides which records are included.
		/// </summary>
		public P1P2BasedRecordList GetAccountablePositions()
		{
			P1P2BasedRecordList lsrcObj = new P1P2BasedRecordList(this.Owner);

			foreach (P1P2BasedRecord nrdRecord in this)
			{
				if (P1P2BasedModelQueryHelper.IsAccountablePosition(nrdRecord))
					lsrcObj.Add(nrdRecord);
			}

			return lsrcObj;
		}


		/// <summary>
		/// Returns null on an empty list.
		/// </summary>
		public P1P2BasedRecord GetFirstRecord()
		{
			if (this.Count < 1)
				return null;

			return this[((0))];
		}


		/// <summary>
		/// Null records are ignored, but a record without a classification makes the result false;
		/// an empty list gives true.
		/// </summary>
		public bool AllRecordAreFromType(P1ContentType pRecordTypeHeader)
		{
			foreach (P1P2BasedRecord nrdRecord in this)
			{
				if (nrdRecord == null)
					continue;

				if (nrdRecord.Classification == null)
					return false;

				if (nrdRecord.Classification.RecordType != pRecordTypeHeader)
					return false;
			}

			return true;
		}



		/// <summary>
		/// pOriginIndexReference is a position in this list; an index past the end adds no note.
		/// </summary>
		public void AddNoteToRecord(int pOriginIndexReference, string pMessage, NoteSender pSender)
		{
			P1P2BasedRecord nrdRecord = this.GetRecordByIndex(pOriginIndexReference);
			if (nrdRecord != null)
				nrdRecord.AddNote(pSender, pMessage);
		}

		/// <summary>
		/// Matches Plu records whose field 0 equals pID and whose field 1 equals pName.
		/// </summary>
		public P1P2BasedRecordList GetPluRecordsByIDAndName(long pID, string pName, int pMaxResults = 3)
		{
			P1P2BasedRecordList lsrcObj = new P1P2BasedRecordList(this.Owner);

			foreach (P1P2BasedRecord nrdRecord in this)
			{
				if (nrdRecord == null)
					continue;

				if (nrdRecord.Classification == null)
					continue;

				// The limit is checked before each record is examined, so the result never holds
				// more than pMaxResults records.
				if (lsrcObj.Count >= pMaxResults)
					return lsrcObj;

				if (nrdRecord.Classification.ContentType == P2ContentType.Plu)
				{
					if (nrdRecord.Content == null)
						continue;

					string lstrItemName = nrdRecord.Content.GetContentAsString(1);
					long llngPluID = nrdRecord.Content.GetContentAsLong(0);

					if (((lstrItemName == pName) && (llngPluID == pID)))
						lsrcObj.Add(nrdRecord);
				}
			}

			return lsrcObj;
		}

		/// <summary>
		/// Rebuilds the list as header groups ordered by header date, then by receipt number, with
		/// each header followed by its body. Records ahead of the first header and records without
		/// a classification are not carried over.
		/// </summary>
		public void SortRecords()
		{
			P1P2BasedRecordList lsrcObj = new P1P2BasedRecordList(this.Owner);
			Dictionary<P1P2BasedRecord, P1P2BasedRecordList> ldicObj = this.GroupByHeader();

			if (ldicObj != null)
			{
				foreach (KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> kvp in ldicObj.OrderBy(p => p.Key.GetDate()).ThenBy(p => p.Key.GetReceiptNumber()))
				{
					lsrcObj.Add(kvp.Key);
					if (kvp.Value != null)
					{
						foreach (P1P2BasedRecord nrdObj in kvp.Value)
							lsrcObj.Add(nrdObj);
					}
				}
			}

			// Contents are replaced only when the rebuilt list is non-empty, so a list without
			// headers stays as it was.
			if (lsrcObj.Count > 0)
			{
				this.Clear();

				foreach (P1P2BasedRecord nrdObj in lsrcObj)
					this.Add(nrdObj);
			}
		}

		/// <summary>
		/// Adds each non-null record through Add; a null list is ignored.
		/// </summary>
		public void AddRange(List<P1P2BasedRecord> pRecordList)
		{
			if (pRecordList == null)
				return;

			foreach (P1P2BasedRecord mrdModel in pRecordList)
			{
				if (mrdModel == null)
					continue;

				this.Add(mrdModel);
			}
		}

		/// <summary>
		/// This hides List.Add, which is not virtual. Calls made through a
		/// List&lt;P1P2BasedRecord&gt; reference reach the base method and skip this null check.
		/// </summary>
		public void Add(P1P2BasedRecord pModel)
		{
			if (pModel == null)
				return;

			base.Add(pModel);
		}

		/// <summary>
		/// Overwrites RecordType on every classified record and leaves ContentType unchanged.
		/// </summary>
		public void SetReceiptTypeToAll(P1ContentType pType)
		{
			foreach (P1P2BasedRecord nrdRecord in this)
			{
				if (nrdRecord == null)
					continue;

				if (nrdRecord.Classification == null)
					continue;

				nrdRecord.Classification.RecordType = pType;
			}
		}
	}
}
