/*
 * Summarizes a journal's receipts by collecting each receipt's end date and number through
 * AddReceiptDate and AddReceiptNumber. On every read it derives start and end dates, lowest and
 * highest receipt IDs, a count and a descending month list from those collections. StandardJournal
 * fills it while loading files and uses Contains to skip receipts it has already taken. The
 * collected lists are excluded from XML and data-contract serialization, so a deserialized
 * instance holds none and its derived values fall back to DateTime.MinValue and 0.
 */
using System.Collections.Generic;
using System.Linq;
using Common_Journal.JournalModels.StandardJournal.Current.JournalFilter.DateFilter;
using Common_Journal.JournalModels.P1P2BasedModel.Element;
using System;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Common_Journal.JournalModels.General.JournalMetadata
{
    [Serializable]
    public class JournalMetadata
    {
        /// <summary>
        /// Recomputed from DateList on each access; gives DateTime.MinValue when no date was ever
        /// added or the list is empty.
        /// </summary>
        public DateTime StartDate { get { return GetLowestDate(); } }

        public DateTime EndDate { get { return GetHeighestDate(); } }

        /// <summary>
        /// Gives 0 both when no numbers exist and when the lowest added number really is 0.
        /// </summary>
        public long StartReceiptID { get { return GetLowestReceiptNumber(); } }
        public long EndReceiptID { get { return GetHeighestReceiptNumber(); } }

        [IgnoreDataMember, XmlIgnore]
        DateList DateList { get; set; }
        [IgnoreDataMember, XmlIgnore]
        List<long> ReceiptNumbers { get; set; }

        /// <summary>
        /// Counts every added number, repeats included, so it can exceed the number of distinct
        /// receipts.
        /// </summary>
        public int ReceiptCount {
            get
            {
                if (ReceiptNumbers != null) return ReceiptNumbers.Count;
                else return 0;
            }
        }

        [XmlIgnore, IgnoreDataMember]
        public TimeSpan Duration { get; set; }

        public Int64 FileSize { get; set; }

        [XmlIgnore, IgnoreDataMember]
        public int RedundancyCount { get; set; }

        [IgnoreDataMember, XmlIgnore]
        public CheckSum TotalChecksum { get; set; }
        
        [XmlIgnore, IgnoreDataMember]
        public List<YearTaxesList> TaxesByYear { get; set; }

        /// <summary>
        /// The list is created on the first call, and the number is appended even if it is already
        /// present.
        /// </summary>
        public void AddReceiptNumber(long pReceiptNumber)
        {
            if (ReceiptNumbers == null) ReceiptNumbers = new List<long>();
            ReceiptNumbers.Add(pReceiptNumber);
        }

        public void AddReceiptDate(DateTime pDateTime)
        {
            if (DateList == null) DateList = new DateList();
            DateList.Add(pDateTime);
        }

        /// <summary>
        /// The two checks are independent: the result is true when the number appears anywhere in
        /// ReceiptNumbers and the date anywhere in DateList, not necessarily from the same receipt.
        /// </summary>
        public bool Contains(DateTime endDateTime, long receiptNumber)
        {
            if (  this.ReceiptNumbers != null && this.ReceiptNumbers.Contains(receiptNumber) 
                &&this.DateList != null && this.DateList.Contains(endDateTime))
                return true;
            else return false;
        }

        private long GetLowestReceiptNumber()
        {
            var tRst = (long)0;
            if (ReceiptNumbers != null && ReceiptNumbers.Count > 0)
                tRst = ReceiptNumbers.Min();
            return tRst;
        }

        private long GetHeighestReceiptNumber()
        {
            var tRst = (long)0;
            if (ReceiptNumbers != null) tRst = ReceiptNumbers.Max();
            return tRst;
        }

        private DateTime GetHeighestDate()
        {
            DateTime tRst = DateTime.MinValue;
            if (DateList != null)
                tRst = DateList.Max();
            return tRst;
        }

        private DateTime GetLowestDate()
        {
            DateTime tRst = DateTime.MinValue;
            if (DateList != null && DateList.Count > 0)
                tRst = DateList.Min();
            return tRst;
        }

        /// <summary>
        /// Returns the list of available months by ordering months descending based on their year and month in date;
        /// </summary>
        /// <returns>A dummy list with all the availabel months, that are contained inside the underlying datelist</returns>
        public MonthList GetAvailableMonth()
        {
            var dummyList = new MonthList();
            if (DateList != null)
            {
                foreach (DateTime d in DateList)
                {
                    // Keeps one entry per year and month pair, however many dates fall in that
                    // month.
                    if (!dummyList.ContainsMonth(d.Year, d.Month))
                    {
                        var nuMonth = new MonthDTO(d.Year, d.Month);
                        dummyList.Add(nuMonth);
                    }
                }
            }

            // Example: two dates in one March and one in the December before it give two entries,
            // March first and December second.
            var result = dummyList.OrderByDescending(p => p.Year).ThenByDescending(p => p.Month).ToList();
            // The sorted result is a plain List, so it is copied back into a new MonthList to
            // return the expected type.
            dummyList = new MonthList();
            foreach (var month in result)
            {
                dummyList.Add(month);
            }
            
            return dummyList;
        }

        public override string ToString()
        {
            var tString = "";
            // Each part ends with a line break, giving three lines: start date and ID, end date
            // and ID, then the count.
            tString += "Start: " + this.StartDate.ToShortDateString() + " ID " + this.StartReceiptID + "\n";
            tString += "End: " + this.EndDate.ToShortDateString() + " ID " + this.EndReceiptID + "\n";
            tString += "ReceiptCount : " + this.ReceiptCount + " \n";

            return tString;
        }
    }
}
