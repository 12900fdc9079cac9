/*
 * A named list type for report rows, with no added behaviour.
 */
namespace Common_Journal.JournalModels.Tables.Report
{
	using System.Collections.Generic;

	public class ReportRowList : List<ReportRow>
	{
	}
}
