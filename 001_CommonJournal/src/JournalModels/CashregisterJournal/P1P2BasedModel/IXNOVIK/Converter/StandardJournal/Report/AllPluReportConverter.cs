/*
 * Builds a PluReport from the GenericReportMeasure records of one header. A record whose field 1
 * contains a letter is treated as PLU metadata and starts a new entry, with its count from field 2
 * and its amount from field 3. The 4-field records without letters that follow add their count and
 * amount to the current entry. Each entry is added to SinglePlus when the next metadata record
 * arrives or at the end. SetTotalSumsFromElements then sets the totals from the collected entries.
 */
using System;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using System.Collections.Generic;

using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.PluReport;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.AccountableItems.Plu;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Report.General;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.Converter.StandardJournal.Report
{
	public static class AllPluReportConverter
	{
		public static AReceipt Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContentPair, ReportMode pReportMode, int pI)
		{
			PluReport result = new PluReport()
			{
				ReportMode = pReportMode,
				ReportInterval = pI,
				SinglePlus = new PluReportSinglePluList()
			};
            
			PluReportSinglePlu plu = null;

			var content = pHeaderContentPair.Value;
			if(content != null)
			{
				
				foreach (var record in content)
				{
					if (record != null && record.Content != null)
					{
						var classification = record.Classification;
						if (classification != null)
						{
							if (classification.ContentType == Enum.P2ContentType.GenericReportMeasure)
							{
								if (IsPluMetadataRecord(record))
								{
									// The previous entry is saved before the new metadata record
									// replaces it. This keeps the loop to one open entry at a
									// time.
									if(plu != null)
									{
										result.SinglePlus.Add(plu);
									}
									
									var p = ReadPlu(record);
									if (p != null && !string.IsNullOrEmpty(p.Name) && p.ID != 0)
									{
										plu = new PluReportSinglePlu
										{
											PluName = p.Name,
											PluID = p.ID,
											Count = record.Content.GetContentAsDecimal(2),
											Amount = record.Content.GetContentAsDecimal(3)
										};

                                    }
									else
									{
										// Metadata with an empty name or a zero ID clears the
										// current entry. Measure records after it are then
										// discarded until a valid metadata record appears.
										plu = null;
									}
								}
								else if(Is1280Measure(record) && plu != null)
								{
									// Example: an entry with count 2 and amount 10, followed by a
									// record with count 1 and amount 5, ends with count 3 and
									// amount 15.
									decimal amount = record.Content.GetContentAsDecimal(3);
									decimal count = record.Content.GetContentAsDecimal(2);

									if(amount != decimal.Zero || count != decimal.Zero)
									{
										plu.Amount += amount;
										plu.Count += count;
									}
								}
							}
						}
					}
				}

				if(plu != null)
				{
					if (result.SinglePlus == null)
					{
						result.SinglePlus = new PluReportSinglePluList();
					}

					result.SinglePlus.Add(plu);
				}

			}

			result.SetTotalSumsFromElements();
			
			return result;
 		}

		/// <summary>
		/// Only checks for four content fields, so it is meaningful only because it runs after
		/// IsPluMetadataRecord. A 4-field record with a letter in field 1 is therefore metadata,
		/// not a measure.
		/// </summary>
		private static bool Is1280Measure(P1P2BasedRecord pRecord)
		{
			return pRecord != null && pRecord.Content != null && pRecord.Content.Count == 4;
		}
		
		/// <summary>
		/// Example: a field 1 of "12" gives false and "A1" gives true. Records with a field count
		/// other than 2 or 4 always give false.
		/// </summary>
		private static bool IsPluMetadataRecord(P1P2BasedRecord pRecord)
		{
			if (pRecord != null && pRecord.Content != null)
			{
				if (pRecord.Content.Count == 2 || pRecord.Content.Count == 4)
				{
					var pluStr = pRecord.Content.GetContentAsString(1);
					if (!string.IsNullOrEmpty(pluStr))
					{
						foreach (char c in pluStr)
						{
							if (char.IsLetter(c))
								return true;
						}
					}
					
					return false;
				}
			}

			return false;
		}
		
		/// <summary>
		/// Returns a new Plu whose fields are filled only for 2 or 4 content fields. For any other
		/// count the Plu keeps its default values. A failed read on a 2-field record returns null,
		/// while a failed read on a 4-field record is not caught.
		/// </summary>
		private static Plu ReadPlu(P1P2BasedRecord pRecord)
		{
			Plu result = new Plu();

			if (pRecord != null && pRecord.Content != null)
			{

				if (pRecord.Content.Count == 2)
				{
					try
					{
						result.Name = pRecord.Content.GetContentAsString(1);
						result.ID = pRecord.Content.GetContentAsLong(0);
					}
					catch (Exception)
					{
						return null;
					}
				}

				if (pRecord.Content.Count == 4)
				{
					result.ID = pRecord.Content.GetContentAsLong(0);
					result.Name = pRecord.Content.GetContentAsString(1);
				}
			}
			return result;
		}



	}
}
