/*
 * Builds a DepartmentReport from one header's records. The field count of the record that
 * GetRecordByContentType returns for GenericReportMeasure picks the parser. Three or more fields
 * go to Parse1, which reads each measure record on its own and takes SumAmount from "total" rows.
 * Fewer fields go to Parse2, which pairs a 2-field name record with the 3-field record after it.
 * Any sum still zero afterwards is computed from the items.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.DepartmentReport;
using System;
using System.Collections.Generic;

using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;

using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.AccountableItems.Department;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Report.General;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.Converter.StandardJournal.Report
{
	public static class DepartmentReportConverter
	{
		/// <summary>
		/// Throws on a null record and returns false when the record has no content.
		/// </summary>
		private static bool IsDepartmentMeasure(P1P2BasedRecord pDepartment)
		{
			if (pDepartment == null)
				throw new ArgumentNullException("pDepartment");

			if (pDepartment.Content == null)
				return false;

			return pDepartment.Classification.ContentType == Enum.P2ContentType.GenericReportMeasure;
		}

		public static DepartmentReport Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContentPair, ReportMode pReportMode, int pI)
		{

			DepartmentReport result = new DepartmentReport()
			{
				Items = new SingleDepartmentReportList(),
				ReportMode = pReportMode,
				ReportInterval = pI,
			};

			// A missing record list, or no measure record with content, returns an empty report
			// that still carries the mode and interval.
			if (pHeaderContentPair.Value == null)
				return result;

			var deptRecord = pHeaderContentPair.Value.GetRecordByContentType(Enum.P2ContentType.GenericReportMeasure);
			if (deptRecord == null || deptRecord.Content == null)
				return result;

			if (deptRecord.Content.Count >= 3)
			{
				result = Parse1(result, pHeaderContentPair);
			}
			else
			{
				result = Parse2(result, pHeaderContentPair);
			}

			if (result != null)
			{
				// A zero sum is replaced by the total of the items. A SumAmount already set from a
				// total row in Parse1 is kept unless that row's value was zero.
				if (result.SumCount == decimal.Zero)
					result.SumCount = result.GetTotalCountFromItems();

				if (result.SumAmount == decimal.Zero && result.Items != null)
					result.SumAmount = result.GetTotalAmountFromItems();
			}
			
			return result;
		}

		/// <summary>
		/// Looks for a 2-field measure record (ID in field 0, name in field 1) directly followed by
		/// a 3-field record of any type (count in field 1, amount in field 2). Example: (5,
		/// "Bakery") then (x, 4, 12.50) gives department 5 with count 4 and amount 12.50. The
		/// increment at the end skips the consumed second record.
		/// </summary>
		private static DepartmentReport Parse2(DepartmentReport result, KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContentPair)
		{
			if(pHeaderContentPair.Value == null || pHeaderContentPair.Value.Count < 1)
			{
				return result;
			}

			for (int i = 0; i < pHeaderContentPair.Value.Count; i++)
			{
				var current = pHeaderContentPair.Value[i];
				if(current.Classification.ContentType == Enum.P2ContentType.GenericReportMeasure)
				{
					P1P2BasedRecord next = null;
					
					if(i + 1 < pHeaderContentPair.Value.Count)
					{
						next = pHeaderContentPair.Value[i + 1];
					}

					if (next != null && next.Content != null && next.Content.Count == 3 && current.Content != null && current.Content.Count == 2)
					{
						int deptId = current.Content.GetContentAsInt(0);
						string deptName = current.Content.GetContentAsString(1);

						decimal count = decimal.Zero;
						decimal amount = decimal.Zero;

						if (next.Content.Count == 3)
						{
							count = next.Content.GetContentAsDecimal(1);
							amount = next.Content.GetContentAsDecimal(2);
						}

						SingleDepartmentReport single = new SingleDepartmentReport()
						{
							Department = new Department()
							{
								Name = deptName,
								ID = deptId
							},
							Count = count,
							Amount = amount
						};

						result.Items.Add(single);
						i++;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Each measure record with a non-empty field 0 is read. If field 0 contains "total" in any
		/// letter case, the record sets SumAmount from field 1 (2 fields) or field 2 (3 fields),
		/// and a later total row overwrites an earlier one. Any other record goes through
		/// SingleDepartmentReportConverter and is kept only if it has a Department.
		/// </summary>
		private static DepartmentReport Parse1(DepartmentReport result, KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContentPair)
		{
			if (pHeaderContentPair.Value != null)
			{
				foreach (var record in pHeaderContentPair.Value)
				{
					if (record != null && record.Content != null)
					{
						if (IsDepartmentMeasure(record))
						{
							var content = record.Content.GetContentAsString(0);

							if (!string.IsNullOrEmpty(content))
							{
								if (!content.ToLower().Contains("total"))
								{
									var single = SingleDepartmentReportConverter.Convert(record);

									if (single != null && single.Department != null)
									{
										result.Items.Add(single);
									}
								}
								else
								{
									if (record.Content.Count == 2)
									{
										decimal dec = record.Content.GetContentAsDecimal(1);
										result.SumAmount = dec;
									}
									else if (record.Content.Count == 3)
									{
										decimal dec2 = record.Content.GetContentAsDecimal(2);
										result.SumAmount = dec2;
									}
								}
							}
						}
					}
				}
			}
			return result;
		}
	}
}
