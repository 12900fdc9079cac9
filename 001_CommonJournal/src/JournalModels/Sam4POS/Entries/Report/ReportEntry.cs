/*
 * A report entry whose "reportData" array becomes Measures and whose "reportInformation" object
 * becomes Information. ToString prints the type, the measures and the information on separate
 * lines.
 */
using Common_Journal.JournalModels.Sam4POS.Entries.Report.Measure;
using Newtonsoft.Json.Linq;

namespace Common_Journal.JournalModels.Sam4POS.Entries.Report
{
	public class ReportEntry : ASam4POSJournalEntry
	{
		public ReportMeasures Measures { get; set; }

		public ReportInformation Information { get; set; }


        public ReportEntry(JObject pJObject) : base(pJObject, Sam4POSEntryType.Report)
        {
            Measures = new ReportMeasures(pJObject.Value<JArray>("reportData"));
            Information = new ReportInformation(pJObject.Value<JObject>("reportInformation"));
        }

        public override string ToString()
        {
            string retStr = Type + " \n";
            retStr += Measures + "\n";
            retStr += Information.ToString();
            return retStr;
        }
    }
}
