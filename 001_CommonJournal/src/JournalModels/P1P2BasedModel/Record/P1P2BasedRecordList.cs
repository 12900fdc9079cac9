/*
 * A list of records with helpers that split records into groups keyed by boundary records, find
 * records by number or content type, and flatten content to strings. Add numbers any record that
 * arrives with RecordNumber 0 by its 1-based position. AddRange first resets numbers to 0, so
 * appended records are always renumbered. Most queries skip null items. Because Add hides List.Add
 * rather than overriding it, code that holds this object as a List<P1P2BasedRecord> adds records
 * without numbering.
 */
namespace Common_Journal.JournalModels.P1P2BasedModel.Record
{
    using System.Collections.Generic;
    using Common_Journal.JournalModels.P1P2BasedModel.Enum;

    public class P1P2BasedRecordList : List<P1P2BasedRecord>
    {
        /// <summary>
        /// Each Header record becomes a key mapped to a new list that collects the non-header
        /// records after it, up to the next header. Records before the first header go into a list
        /// that is never stored, so they are dropped. Example: [A, H1, B, C, H2, D] gives {H1: [B,
        /// C], H2: [D]}. Records with a null Classification are skipped. Dictionary.Add throws if a
        /// key equal to an existing one appears again.
        /// </summary>
        public Dictionary<P1P2BasedRecord, P1P2BasedRecordList> GroupByHeader()
        {
            Dictionary<P1P2BasedRecord, P1P2BasedRecordList> recordGroupedByHeader = new Dictionary<P1P2BasedRecord, P1P2BasedRecordList>();
            P1P2BasedRecordList actualCollection = new P1P2BasedRecordList();

            foreach (P1P2BasedRecord item in this)
            {
                if (item != null && item.Classification != null)
                {
                    if (item.Classification.ContentType == P2ContentType.Header)
                    {
                        actualCollection = new P1P2BasedRecordList();
                        recordGroupedByHeader.Add(item, actualCollection);
                    }
                    else
                    {
                        actualCollection.Add(item);
                    }
                }
            }

            return recordGroupedByHeader;
        }

        /// <summary>
        /// Works like GroupByHeader, except that a Checksum content type also starts a new group.
        /// The checksum record therefore keys the records that follow it, not the ones before it.
        /// </summary>
        public Dictionary<P1P2BasedRecord, P1P2BasedRecordList> GroupByHeaderOrCheckSum()
        {
            Dictionary<P1P2BasedRecord, P1P2BasedRecordList> recordGroupedByHeader = new Dictionary<P1P2BasedRecord, P1P2BasedRecordList>();
            P1P2BasedRecordList actualCollection = new P1P2BasedRecordList();

            foreach (P1P2BasedRecord item in this)
            {
                if (item != null && item.Classification != null)
                {
                    if (item.Classification.ContentType == P2ContentType.Header || item.Classification.ContentType == P2ContentType.Checksum)
                    {
                        actualCollection = new P1P2BasedRecordList();
                        recordGroupedByHeader.Add(item, actualCollection);
                    }
                    else
                    {
                        actualCollection.Add(item);
                    }
                }
            }

            return recordGroupedByHeader;
        }

        /// <summary>
        /// Grouping runs in the opposite direction and tests RecordType rather than ContentType.
        /// Records build up until a CheckSum record arrives, and that record keys the records
        /// before it. Example: [A, B, S1, C, S2, D] gives {S1: [A, B], S2: [C]}, and D is dropped
        /// because no checksum follows it.
        /// </summary>
        public Dictionary<P1P2BasedRecord, List<P1P2BasedRecord>> GroupByChecksum()
        {
            Dictionary<P1P2BasedRecord, List<P1P2BasedRecord>> recordGroupedByHeader = new Dictionary<P1P2BasedRecord, List<P1P2BasedRecord>>();
            List<P1P2BasedRecord> actualCollection = new List<P1P2BasedRecord>();

            foreach (P1P2BasedRecord item in this)
            {
                if (item != null && item.Classification != null)
                {
                    if (item.Classification.RecordType == P1ContentType.CheckSum)
                    {
                        // The list is stored before a new one is started. Reversing these two
                        // steps would give each checksum an empty list.
                        recordGroupedByHeader.Add(item, actualCollection);
                        actualCollection = new List<P1P2BasedRecord>();
                    }
                    else
                    {
                        actualCollection.Add(item);
                    }
                }
            }

            return recordGroupedByHeader;
        }

        /// <summary>
        /// Joins the string entries of every record's content in list order. Records that are null
        /// or have null Content add nothing.
        /// </summary>
        public List<string> GetAllAsStringList()
        {
            List<string> result = new List<string>();

            foreach (P1P2BasedRecord item in this)
            {
                if (item != null && item.Content != null)
                {
                    RecordContent content = item.Content;
                    result.AddRange(content);
                }
            }

            return result;
        }

        /// <summary>
        /// Linear search that returns the first record whose RecordNumber matches, or null if none
        /// does.
        /// </summary>
        public P1P2BasedRecord GetRecordByRecordID(long pRecordID)
        {
            foreach (P1P2BasedRecord item in this)
            {
                if (item != null)
                {
                    if (item.RecordNumber == pRecordID)
                    {
                        return item;
                    }
                }
            }

            return null;
        }

        public bool ContainsContentType(P2ContentType pType)
        {
            foreach (P1P2BasedRecord item in this)
            {
                if (item != null && item.Classification != null && item.Classification.ContentType == pType)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Collects every match in list order. Unlike ContainsContentType, it does not test
        /// Classification for null before reading it.
        /// </summary>
        public P1P2BasedRecordList GetRecordsByContentType(P2ContentType pContentType)
        {
            P1P2BasedRecordList result = new P1P2BasedRecordList();

            foreach (P1P2BasedRecord item in this)
            {
                if (item != null && item.Classification.ContentType == pContentType)
                {
                    result.Add(item);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the first match in list order, or null if none matches.
        /// </summary>
        public P1P2BasedRecord GetRecordByContentType(P2ContentType pContentType)
        {
            foreach (P1P2BasedRecord item in this)
            {
                if (item != null && item.Classification.ContentType == pContentType)
                {
                    return item;
                }
            }

            return null;
        }

        /// <summary>
        /// Null items are ignored, so an empty list or an all-null list returns true. A record with
        /// a null Classification returns false.
        /// </summary>
        public bool AllRecordAreFromType(P1ContentType pRecordTypeHeader)
        {
            foreach (P1P2BasedRecord item in this)
            {
                if (item != null)
                {
                    if (item.Classification == null || item.Classification.RecordType != pRecordTypeHeader)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Matches Plu records whose content field 1 equals the name and field 0 equals the id. The
        /// limit is checked at the top of each pass, so at most pMaxResults records come back. With
        /// pMaxResults 0, the result is empty.
        /// </summary>
        public P1P2BasedRecordList GetPluRecordsByIDAndName(long pPLUID, string pPLUName, int pMaxResults = 3)
        {
            P1P2BasedRecordList result = new P1P2BasedRecordList();

            foreach (P1P2BasedRecord item in this)
            {
                if (item != null && item.Classification != null)
                {
                    if (result.Count >= pMaxResults)
                    {
                        return result;
                    }

                    RecordClassification code = item.Classification;

                    if (code.ContentType == P2ContentType.Plu)
                    {
                        string name = item.Content.GetContentAsString(1);
                        long id = item.Content.GetContentAsLong(0);

                        if (name == pPLUName && id == pPLUID)
                        {
                            result.Add(item);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Resets each record's RecordNumber to 0 so that Add renumbers it. This changes the
        /// records passed in. Example: a list of 5 records plus two added here gives numbers 6 and
        /// 7.
        /// </summary>
        public void AddRange(List<P1P2BasedRecord> pRecordList)
        {
            if (pRecordList != null)
            {
                foreach (P1P2BasedRecord item in pRecordList)
                {
                    item.RecordNumber = 0;
                    this.Add(item);
                }
            }
        }

        /// <summary>
        /// Null is ignored. A record that already has a nonzero RecordNumber keeps it, so numbers
        /// need not match positions.
        /// </summary>
        public void Add(P1P2BasedRecord pModel)
        {
            if (pModel == null)
            {
                return;
            }

            if (pModel.RecordNumber == 0)
            {
                // Count + 1 is the 1-based position the record is about to take. For example, the
                // third record added to an empty list gets 3.
                pModel.RecordNumber = this.Count + 1;
            }

            base.Add(pModel);
        }
    }
}
