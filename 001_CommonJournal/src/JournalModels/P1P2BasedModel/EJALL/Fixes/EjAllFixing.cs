/*
 * Corrects a list of interpreted journal records in place, adding an Interpreter note to each
 * record it changes. DoEjAllFixes runs five steps in a fixed order. It first repairs record types
 * within each header group, then reconciles plu multipliers with price and amount, and then
 * reclassifies measure records inside financial reports. After that it fills empty promo price and
 * value from the preceding record, and last it makes positive change money negative. Header groups
 * come from GroupByHeader, which pairs each header record with its content records. Both the
 * structure step and the financial-report step use these groups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common_Journal.JournalModels.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.P1P2BasedModel.Helper;
using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.P1P2BasedModel.EJALL.Classification;
using Common_Journal.JournalModels.General;

namespace Common_Journal.JournalModels.P1P2BasedModel.EJALL.Fixes
{
	public static class EjAllFixing
	{
		private const string APPLIED_FROM_NEXT_RECORD_MESSAGE = "applied record-type from next record. record-type was: ";
		private const string APPLIED_FROM_LAST_RECORD_MESSAGE = "applied record-type from last record. record-type was: ";
		private const string UNEXPECTED_RECORD_TYE_CHANGE_DETECTED_MESSAGE = "Unexpected record type change within a receipt detected";
		private const string APPLIED_RECORD_TYPE_FROM_CONTENT_MESSAGE = "Applied record type from content";
		private const string APPLIED_RECORD_TYPE_FROM_HEADER_MESSAGE = "Applied record type from header";

		/// <summary>
		/// Order matters: the structure step can rewrite a header's record type, and the
		/// financial-report step chooses groups by that header type, so swapping them changes which
		/// groups get measure checks.
		/// </summary>
		public static void DoEjAllFixes(P1P2BasedRecordList pSuspect)
		{
			DoStructureFixes(pSuspect);
			DoSplitPriceFixes(pSuspect);
			DoFinancialReportMeasureClassificationPostProcessing(pSuspect);
			DoPromoPluValuesFixing(pSuspect);
			DoReturnMoneyPreSignFix(pSuspect);
		}

		private static void DoReturnMoneyPreSignFix(P1P2BasedRecordList pSuspect)
		{
			var changeMoneys = pSuspect.GetRecordsByContentType(P2ContentType.ChangeMoney);

			foreach (P1P2BasedRecord record in changeMoneys)
			{
				FixChangeMoneyByTotalPaymentSum(record);
			}
		}

		/// <summary>
		/// Field 1 holds the amount, and a positive value is negated, so 2.50 becomes -2.50. Zero
		/// and negative values are left as they are, so running the fix again changes nothing.
		/// Records not classified as ChangeMoney, or without content, are skipped.
		/// </summary>
		private static void FixChangeMoneyByTotalPaymentSum(P1P2BasedRecord pChangeMoney)
		{
			var classification = pChangeMoney.Classification;
			if (classification.ContentType != P2ContentType.ChangeMoney)
				return;

			if (pChangeMoney.Content == null)
				return;

			decimal changeMoney = pChangeMoney.Content.GetContentAsDecimal(1);
			if (changeMoney > 0)
			{
				pChangeMoney.Content.SetContent(1, changeMoney*-1);
				pChangeMoney.AddNote(NoteSender.Interpreter, "reversed presign of return money");
			}
		}

		/// <summary>
		/// Works on Promo records that are not in an AdditionalInfoReceipt. An empty item price
		/// (field 3) or empty value (field 4) is filled from the record directly before it in the
		/// whole list, not from the previous plu only.
		/// </summary>
		private static void DoPromoPluValuesFixing(P1P2BasedRecordList pSuspect)
		{
			if (pSuspect == null)
				return;

			P1P2BasedRecordList records = pSuspect;
			if (records.Count > 0)
			{
				for (int i = 0; i < records.Count; i++)
				{
					P1P2BasedRecord record = records[i];
					if (record != null && record.Classification != null && record.Content != null)
					{
						P2ContentType contentType = record.Classification.ContentType;
						P1ContentType recordType = record.Classification.RecordType;
						if (contentType == P2ContentType.Promo && recordType != P1ContentType.AdditionalInfoReceipt)
						{
							// A promo at index 0 has no preceding record to copy from, so it keeps
							// its empty fields.
							if (i == 0)
								continue;

							P1P2BasedRecord lastRecord = records[i - 1];
							if (lastRecord == null || lastRecord.Content == null)
								continue;
							decimal itemPrice = record.Content.GetContentAsDecimal(3);
							decimal value = record.Content.GetContentAsDecimal(4);
							if (itemPrice == 0)
							{
								//fetch itemprice from last record -> should be plu, fallback
								itemPrice = lastRecord.Content.GetContentAsDecimal(3);
								record.Content.SetContent(3, itemPrice);
								record.AddNote(NoteSender.Interpreter, "Set itemPrice from Promo-Plu from last Plu because it was empty");
							}

							if (value == 0)
							{
								//fetch value from last record -> should be plu, fallback
								value = lastRecord.Content.GetContentAsDecimal(4);
								// The copied value is stored negated, so 4.00 on the preceding
								// record becomes -4.00 on the promo, while the price is copied
								// unchanged.
								record.Content.SetContent(4, value*-1);
								record.AddNote(NoteSender.Interpreter, "Set value from Promo-Plu from last Plu because it was empty");
							}
						}
					}
				}
			}
		}

		private static void DoPositionTaxFixing(P1P2BasedRecordList pSuspect)
		{
			var taxableZeroTaxIDPositons = new List<long>();
			var lastSetTaxRates = new Dictionary<long, int>();

			if (pSuspect != null)
			{
				P1P2BasedRecordList pluRecords = pSuspect.GetRecordsByContentType(P2ContentType.Plu);
				if (pluRecords != null)
				{
					foreach (P1P2BasedRecord record in pluRecords)
					{
						if (record.Content == null || record.Content.Count != 6)
						{
							record.AddNote(NoteSender.Interpreter, "Plu has unexpected content-length");
							continue;
						}

						//if the taxid is 0, we try to get it from the initial plu where it was set
						int taxId = record.Content.GetContentAsInt(5);
						if (taxId == 0)
						{

							var itemId = (int) record.Content.GetContentAsLong(0);
							if (taxableZeroTaxIDPositons.Contains(itemId) == false)
							{
								if (lastSetTaxRates.ContainsKey(itemId))
								{
									//taxratecache hit
									int tax = lastSetTaxRates[itemId];
									string message = "TaxID from taxable position not set. taxID from PLU# " + itemId +
									                 " was set in the past. Setting taxID to " + tax;
									record.Content.SetContent(5, tax);
									record.AddNote(NoteSender.Interpreter, message);
								}

								var itemName = record.Content.GetContentAsString(1);
								P1P2BasedRecordList thisPlu = pluRecords.GetPluRecordsByIDAndName(itemId, itemName, 3);
								List<int> taxes = P1P2BasedModelQueryHelper.GetTaxratesFrompluRecords(thisPlu);
								if (taxes != null && taxes.Count > 0)
								{
									var taxRate = taxes[0];
									if (taxRate > 0)
									{
										string message = "TaxID from taxable position not set. taxID from PLU " + itemName +
										                 " was set in the past. Setting taxID to " + taxRate;
										record.Content.SetContent(5, taxRate);
										record.AddNote(NoteSender.Interpreter, message);

										if (lastSetTaxRates.ContainsKey(itemId) == false)
										{
											lastSetTaxRates.Add(itemId, taxRate);

										}
									}
									else
									{
										taxableZeroTaxIDPositons.Add(itemId);
									}

								}

							}
						}
					}
					
				}

			}
		}

		/// <summary>
		/// Only groups whose header is a financial report are checked, and within them only records
		/// whose content type is a measure type. A measure without content becomes Unknown, one
		/// with two fields becomes ReportCounter, and any other count but three becomes Unknown.
		/// With three fields, the text in field 0 may replace the content type.
		/// </summary>
		private static void DoFinancialReportMeasureClassificationPostProcessing(P1P2BasedRecordList pSuspect)
		{
			if (pSuspect == null)
				return;

			var recordGroup = pSuspect.GroupByHeader();
			if (recordGroup != null)
			{
				foreach (KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pair in recordGroup)
				{
					if (pair.Key == null || pair.Key.Classification == null || pair.Value == null)
						continue;

					if (pair.Key.GetReceiptNumber() == 6)
					{
						var date = pair.Key.GetDate();

						if (date.Day == 21 && date.Month == 7)
						{
							Console.WriteLine();
						}
					}
						
					
					var recordType = pair.Key.Classification.RecordType;
					var isAnyReport = RecordTypeIsAnyFinancialReport(recordType);
					if (isAnyReport)
					{
						foreach (P1P2BasedRecord record in pair.Value)
						{
							if (record != null && record.Classification != null )
							{
								var isFinancialReportMeasure = IsFinancialReportMeasure(record);
								if (isFinancialReportMeasure)
								{
									var contentType = record.Classification.ContentType;
									if (record.Content == null)
									{
										record.Classification.ContentType = P2ContentType.Unknown;
										record.AddNote(NoteSender.Interpreter, "Content of measure is not set. set to unknown record");
										continue;
									}
									if (record.Content.Count != 3)
									{
										if (record.Content.Count == 2)
										{
											//probably a reportcounter
											record.Classification.ContentType = P2ContentType.ReportCounter;
											record.AddNote(NoteSender.Interpreter, "set content-type to report-counter due to its length. old value was: " + contentType );
										}
										else
										{
											record.Classification.ContentType = P2ContentType.Unknown;
											record.AddNote(NoteSender.Interpreter, "content-length of measure dows not match a standard-measure. set record to unknown");
										}
										continue;
									}
									else
									{
										var measureText = record.Content.GetContentAsString(0);
										// PresumeByText returning Unknown means the text gave no
										// answer, so the existing type is kept; otherwise a
										// differing type is overwritten and the old one is noted.
										var stdMeasureType = FinancialReportMeasureTypeTextResolver.PresumeByText(measureText);
										if (stdMeasureType != P2ContentType.Unknown)
										{
											if (record.Classification.ContentType != stdMeasureType)
											{
												record.Classification.ContentType = stdMeasureType;
												record.AddNote(NoteSender.Interpreter, "Reset measure-type to " + stdMeasureType + " because the measure-text does not match with p2-type " + contentType );
											}

										}
									}
								}
							}

						}
					}

				}
			}
		}

		/// <summary>
		/// Matches on the enum member name, so any P2ContentType whose name contains "measure" in
		/// any letter case counts. Adding or renaming enum members changes which records the report
		/// step touches.
		/// </summary>
		private static bool IsFinancialReportMeasure(P1P2BasedRecord pRecord)
		{
			if (pRecord == null || pRecord.Classification == null)
				return false;

			var contentType = pRecord.Classification.ContentType;
			return	contentType.ToString().ToLower().Contains("measure");
		}

		/// <summary>
		/// Only the X1, Z1, X2 and Z2 financial report types qualify, so records under other report
		/// headers are never reclassified.
		/// </summary>
		private static bool RecordTypeIsAnyFinancialReport(P1ContentType pRecordType)
		{
			if (pRecordType == P1ContentType.FinancialX1Report || pRecordType == P1ContentType.FinancialZ1Report ||
			    pRecordType == P1ContentType.FinancialX2Report || pRecordType == P1ContentType.FinancialZ2Report)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// For each plu, field 2 is the multiplier, field 3 the item price and field 4 the full
		/// amount, and their product is compared by exact decimal equality. On a mismatch the
		/// multiplier becomes amount divided by price, rounded to two decimals with halves away
		/// from zero. For example, amount 10.00 and price 3.00 give 3.333…, stored as 3.33.
		/// </summary>
		private static void DoSplitPriceFixes(P1P2BasedRecordList pSuspect)
		{
			if (pSuspect != null)
			{
				P1P2BasedRecordList pluRecords = pSuspect.GetRecordsByContentType(P2ContentType.Plu);
				if (pluRecords != null)
				{
					foreach (P1P2BasedRecord record in pluRecords)
					{
						// Records without content are skipped, like in the other fixes.
						if (record.Content == null)
							continue;
						var multiplier = record.Content.GetContentAsDecimal(2);
						var itemPrice = record.Content.GetContentAsDecimal(3);
						var amount = record.Content.GetContentAsDecimal(4);

						if (multiplier * itemPrice != amount)
						{
							//will Probably not happen, but lets be save
							
							var originalMultiplier = multiplier;
							// Decimal division by zero throws DivideByZeroException, so plus with
							// a zero price keep their multiplier.
							if (itemPrice == 0)
							{
								continue;
							}
							multiplier = amount / itemPrice;


							multiplier = Math.Round(multiplier, 2, MidpointRounding.AwayFromZero);
							record.Content.SetContent(2, multiplier);
							record.AddNote(NoteSender.Interpreter, "Multiplier was altered to match item-price and full-amount. Multiplier was: " + originalMultiplier);
						}
					}
				}

			}
		}

		private static void DoStructureFixes(P1P2BasedRecordList pSuspect)
		{
			if (pSuspect != null)
			{
				var recordGroup = pSuspect.GroupByHeader();
				EjFixesMethod2(recordGroup);
			}
		}

		/// <summary>
		/// The resolver is created once and reused for every group, and a null dictionary throws
		/// ArgumentNullException. For each group with an unexpected type, the header gets a note
		/// and one of two repairs is chosen. If ContentRecordTypePossiblyCorrect accepts the
		/// content, the header takes the content's record type. Otherwise each content record that
		/// has a header is reclassified from the header's P1.
		/// </summary>
		private static void EjFixesMethod2(Dictionary<P1P2BasedRecord,P1P2BasedRecordList> pRecordsList)
		{
			if (pRecordsList == null)
				throw new ArgumentNullException("pRecordsList");
			var resolver = new EjAllP1P2Resolver();

			foreach (KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> keyValuePair in pRecordsList)
			{
				var headerRecord = keyValuePair.Key;
				var contentRecords = keyValuePair.Value;

				if (UnexpectedTypeInReceipt(headerRecord, contentRecords))
				{
					headerRecord.AddNote(NoteSender.Interpreter, UNEXPECTED_RECORD_TYE_CHANGE_DETECTED_MESSAGE);
					if (ContentRecordTypePossiblyCorrect(headerRecord, contentRecords))
					{
						// The last content record decides, so with mixed content types the header
						// follows the final record.
						P1ContentType correctRecordType = contentRecords[contentRecords.Count - 1].Classification.RecordType;
						headerRecord.Classification.RecordType = correctRecordType;
						headerRecord.AddNote(NoteSender.Interpreter, APPLIED_RECORD_TYPE_FROM_CONTENT_MESSAGE);
					}
					else
					{
						//else use header type
						//get classification via p1/p2 from header
						foreach (P1P2BasedRecord content in contentRecords)
						{
							if (content == null || content.Classification == null)
								continue;
							if (P1P2BasedModelQueryHelper.IsRecordWithoutHeader(content) == false)
							{
								var oldClassification = content.Classification;
								var correctP1 = headerRecord.Classification.P1;
								byte correctP2 = content.Classification.P2;
								// Only P1 is taken from the header; the record's own P2 byte is
								// kept and resolved together with it into a new classification.
								var newRecordClassification = resolver.Resolve(correctP1, correctP2);
								content.Classification = newRecordClassification;
								content.AddNote(NoteSender.Interpreter, "Applied record type from header old was: " + oldClassification);

							}
						}

					}

				}
			}
		}

		/// <summary>
		/// Decides whether the content's record type may overwrite the header's. An
		/// AdditionalInfoReceipt header always accepts. Otherwise the first content record decides:
		/// MemoryAllocation accepts, and registration or table receipts need a plu, tax rate or
		/// department record. AllPluReportX1 needs a PluReportTotal, TableBalanceReceipt needs an
		/// OldBalance, and every other type rejects, so the header's type is applied instead.
		/// </summary>
		private static bool ContentRecordTypePossiblyCorrect(P1P2BasedRecord pHeaderElement, P1P2BasedRecordList pContent)
		{
			if (pHeaderElement.Classification.RecordType == P1ContentType.AdditionalInfoReceipt)
				return true;

			// Assumes at least one content record; an empty list throws here. An unclassified
			// first record reads as Unknown, so the header's type is applied to the others.
			P1ContentType contentType = pContent[0].Classification?.RecordType ?? P1ContentType.Unknown;
			RecordClassification classification = pContent[0].Classification;
			
			if (contentType == P1ContentType.MemoryAllocation)
				return true;

			if (P1P2BasedModelQueryHelper.IsRegistrationReceipt(contentType) || P1P2BasedModelQueryHelper.IsTableReceipt(classification))
			{
				return ContentIsFromRegistrationReceipt(pContent);
			}

			if (contentType == P1ContentType.AllPluReportX1)
			{
				return pContent.ContainsContentType(P2ContentType.PluReportTotal);
			}

			if (contentType == P1ContentType.TableBalanceReceipt)
			{
				return pContent.ContainsContentType(P2ContentType.OldBalance);
			}

			

			return false;
		}

		/// <summary>
		/// True when the group holds at least one Plu, TaxRate or Department record; a null list
		/// gives false.
		/// </summary>
		private static bool ContentIsFromRegistrationReceipt(P1P2BasedRecordList pContent)
		{
			if(pContent != null)
			{
				if (pContent.ContainsContentType(P2ContentType.Plu) || pContent.ContainsContentType(P2ContentType.TaxRate) ||
				    pContent.ContainsContentType(P2ContentType.Department))
					return true;
			}

			return false;
		}

		/// <summary>
		/// Returns true at the first content record that has no classification. It also returns
		/// true at the first record that is not headerless and whose record type differs from the
		/// header's. Null records are skipped, and a null list gives false. The header's
		/// classification is read first, so it must be set.
		/// </summary>
		private static bool UnexpectedTypeInReceipt(P1P2BasedRecord pHeaderElement, P1P2BasedRecordList pContent)
		{
			P1ContentType headerP1 = pHeaderElement.Classification.RecordType;
			if (pContent == null)
				return false;

			foreach (P1P2BasedRecord record in pContent)
			{
				if (record != null)
				{
					if (record.Classification == null)
						return true;
					if (P1P2BasedModelQueryHelper.IsRecordWithoutHeader(record) == false && record.Classification.RecordType != headerP1)
					{
						return true;
					}
				}
			}
			return false;
		}
	}
}
