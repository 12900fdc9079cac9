/*
 * Models one row of the TSE_Transaktionen table, with CsvHelper reading columns 3 to 12 by
 * position into string properties. Two helpers turn the process type and the signature counter
 * into usable values, and each falls back to an empty string or zero when its input is missing.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using CsvHelper.Configuration.Attributes;
using System;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.TSE_Transaktionen.Row
{
	public class TSETransaktionenRow : ADSFinVKRow
	{
		[Index(3)]
		public string BON_ID { get; set; }
		[Index(4)]
		public string TSE_ID { get; set; }
		[Index(5)]
		public string TSE_TANR { get; set; }
		[Index(6)]
		public string TSE_TA_START { get; set; }
		[Index(7)]
		public string TSE_TA_ENDE { get; set; }
		[Index(8)]
		public string TSE_TA_VORGANGSART { get; set; }
		[Index(9)]
		public string TSE_TA_SIGZ { get; set; }
		[Index(10)]
		public string TSE_TA_SIG { get; set; }
		[Index(11)]
		public string TSE_TA_FEHLER { get; set; }
		[Index(12)]
		public string TSE_VORGANGSDATEN { get; set; }

		public TSETransaktionenRow(AIDEADescriptionTable pOwner) : base(pOwner)
		{
		}

		public string GetProcessTypeWithoutVersion()
		{
			if (string.IsNullOrEmpty(TSE_TA_VORGANGSART))
			{
				return "";
			}

			// A split of a non-empty string yields at least one element, so element 0 is the text
			// before the first hyphen, e.g. "Kassenbeleg-V1" gives "Kassenbeleg". A value with no
			// hyphen comes back whole.
			string[] values = TSE_TA_VORGANGSART.Split(new[] { '-' });
			if (values.Length > 0)
			{
				return values[0];
			}

			return "";
		}

		public int GetSignatureCounterAsInteger()
		{
			if (string.IsNullOrEmpty(TSE_TA_SIGZ))
			{
				return 0;
			}

			// Text that is not a number, or that overflows int, also returns 0, so callers cannot
			// tell a real counter of zero from bad or missing input.
			try
			{
				return int.Parse(TSE_TA_SIGZ);
			}
			catch (Exception)
			{
				return 0;
			}
		}
	}
}
