/*
 * Base for the P1P2-based journal file types. A subclass sets FileInfo and calls SetMetadata.
 * SetMetadata computes an MD5 checksum, lets the subclass fill IndexDateMapping and
 * IndexReceiptNumberMapping through CreateIndexes, and takes the lowest and highest value of each
 * map as the file's start and end metadata. The date map also drives GetStartIndexByDate and
 * GetEndIndexByDate, which turn a date filter into byte offsets. ByteToAsciiChar decodes single
 * bytes, mapping 0xFF to 0x7E and applying the umlaut table chosen by the file's runtime type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Common_Journal.General;
using Common_Journal.General.StatusReporting;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.P1P2BasedModel.Record.P1P2Resolver;
using Common_Journal.JournalModels.StandardJournal.Current.JournalFilter.DateFilter;
using System.IO;

namespace Common_Journal.JournalModels.P1P2BasedModel.Element
{
    public abstract class P1P2BasedFile : AStatusReportingComponent
    {
        protected const byte SeperatorRecords  = 0x00;
        /// <summary>
        /// Compared against one decoded character at a time, so it must stay a one-character
        /// string.
        /// </summary>
        protected const string SeperatorFields = "\t";

        /// <summary>
        /// Maps a character to the two-digit uppercase hex of the byte IXNOVIK files store for it;
        /// the hex form matches what ByteToHexadecimal produces.
        /// </summary>
        protected static readonly Dictionary<char, string> MappingTableUmlauteIXNOVIK = new Dictionary<char, string>
        {
            {'ü', "C8"},
            {'Ü', "C5"},
            {'ä', "89"},
            {'Ä', "83"},
            {'ö', "B5"},
            {'Ö', "B1"},
            {'ß', "8C"},
        };

        /// <summary>
        /// Same mapping for EJALL files; it agrees with the IXNOVIK table only for ü, Ü and Ö, so the
        /// file type decides the decoding.
        /// </summary>
        protected static readonly Dictionary<char, string> MappingTableUmlauteEJAll = new Dictionary<char, string>
        {
            {'ü', "C8"},
            {'Ü', "C5"},
            {'Ä', "C4"},
            {'ä', "E4"},
            {'ö', "F6"},
            {'Ö', "B1"},
            {'ß', "DF"},
        };

        public ElementMetadata ElementMetadata { get; set; }
        protected FileInfo FileInfo { get; set; }
        /// <summary>
        /// Turns a record's two code bytes into its classification.
        /// </summary>
        protected AP1P2Resolver CodeResolver { get; set; }
        protected P1P2BasedModel Owner { get; set; }
        /// <summary>
        /// Holds the last list produced by Interprete.
        /// </summary>
        protected P1P2BasedRecordList RecordsList { get; set; }
        public abstract P1P2BasedRecordList Interprete(DateFilterDTO pFilter = null);
        public abstract P1P2BasedRecordList Interprete(int pStartIndex, int pEndIndex);
        /// <summary>
        /// Must fill both index maps, because SetMetadata reads them right after calling it.
        /// </summary>
        protected abstract void CreateIndexes();

        protected P1P2BasedFile(P1P2BasedModel pOwner, AP1P2Resolver pCodeResolver)
        {
            CodeResolver = pCodeResolver;
            Owner        = pOwner;
        }

        /// <summary>
        /// The checksum is computed once. Later calls return early while ElementMetadata holds a
        /// non-empty checksum.
        /// </summary>
        public void SetCheckSum()
        {
            if (FileInfo == null) return;
            var tFile = FileInfo;

            //Don`t calculate if it's already done.
            if (CheckSumIsSet()) return;
            var tCheckSum = GetChecksum(tFile.FullName);
            if (null == ElementMetadata) ElementMetadata = new ElementMetadata();
            ElementMetadata.CheckSum = tCheckSum;
        }

        /// <summary>
        /// Returns the MD5 of the file's bytes as 32 uppercase hex digits without dashes. When the
        /// path is empty or no file exists it returns an empty string, and CheckSumIsSet then stays
        /// false.
        /// </summary>
        private static string GetChecksum(string pFile)
        {
            if (string.IsNullOrEmpty(pFile) || !File.Exists(pFile))
            {
                return "";
            }

            using (var tStream = File.OpenRead(pFile))
            {
                var tHashAlgorithm = MD5.Create();
                var tHash          = tHashAlgorithm.ComputeHash(tStream);
                return BitConverter.ToString(tHash).Replace("-", string.Empty);
            }
        }

        public bool CheckSumIsSet()
        {
            return ElementMetadata != null && (!string.IsNullOrEmpty(ElementMetadata.CheckSum));
        }

        /// <summary>
        /// Gives two uppercase hex digits, the form used in the umlaut tables; for example 0xC8
        /// becomes "C8".
        /// </summary>
        private static string ByteToHexadecimal(byte pByte)
        {
            var tByteArray = new[]
            {
                pByte
            };
            return BitConverter.ToString(tByteArray);
        }

        /// <summary>
        /// Sets the CheckSum, StartDate, StartReceiptNumber, EndDate, EndReceiptNumber properties.
        /// </summary>
        public void SetMetadata()
        {
            // CreateIndexes runs before the four lookups. Each lookup returns 0 or
            // DateTime.MinValue when its map is null or empty.
            if (ElementMetadata == null) ElementMetadata = new ElementMetadata();
            SetCheckSum();
            CreateIndexes();
            ElementMetadata.StartDate          = GetLowestDate();
            ElementMetadata.StartReceiptNumber = GetLowestReceiptNumber();
            ElementMetadata.EndDate            = GetHeighestDate();
            ElementMetadata.EndReceiptNumber   = GetHeighestReceiptNumber();
        }

        /// <summary>
        /// The four helpers below take the extreme values of the maps regardless of offset.
        /// </summary>
        private long GetHeighestReceiptNumber()
        {
            if (IndexReceiptNumberMapping != null && IndexReceiptNumberMapping.Values.Count > 0)
                return IndexReceiptNumberMapping.Values.Max();
            return 0;
        }

        private DateTime GetHeighestDate()
        {
            if (IndexDateMapping != null && IndexDateMapping.Values.Count > 0)
                return IndexDateMapping.Values.Max();
            return DateTime.MinValue;
        }

        private long GetLowestReceiptNumber()
        {
            if (IndexReceiptNumberMapping != null && IndexReceiptNumberMapping.Values.Count > 0)
                return IndexReceiptNumberMapping.Values.Min();
            return 0;
        }

        private DateTime GetLowestDate()
        {
            if (IndexDateMapping != null && IndexDateMapping.Values.Count > 0)
                return IndexDateMapping.Values.Min();
            return DateTime.MinValue;
        }

        protected Dictionary<int, DateTime> IndexDateMapping { get; set; }
        protected Dictionary<int, long> IndexReceiptNumberMapping { get; set; }

        /// <summary>
        /// Adds a date under an offset, keeping the first date for a repeated offset, and creates
        /// the owner's JournalMetadata if needed. The date is reported to the owner on every call,
        /// even for a repeated offset.
        /// </summary>
        protected void AddIndexDate(int pI, DateTime pDate)
        {
            if (null == IndexDateMapping)
            {
                IndexDateMapping = new Dictionary<int, DateTime>();
            }
            if (!IndexDateMapping.ContainsKey(pI))
                IndexDateMapping.Add(pI, pDate);
            if (Owner != null)
            {
                if (Owner.JournalMetadata == null) Owner.JournalMetadata = new Common_Journal.JournalModels.General.JournalMetadata.JournalMetadata();
                Owner.JournalMetadata.AddReceiptDate(pDate);
            }
        }

        /// <summary>
        /// Returns the offset of the first entry, in the dictionary's enumeration order, whose date
        /// lies within the inclusive range, or 0 if none does.
        /// </summary>
        protected int GetStartIndexByDate(DateTime pDateFrom, DateTime pDateTo)
        {
            if (IndexDateMapping != null)
            {
                foreach (var tMap in IndexDateMapping)
                {
                    if (tMap.Value >= pDateFrom && tMap.Value <= pDateTo)
                    {
                        return tMap.Key;
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// Orders the dates newest first and finds the newest date in range. The result is the
        /// offset of the next newer date, remembered in tLastElement, or the file length when no
        /// date is newer. For example, with offsets 100, 500 and 900 for 1, 2 and 3 Jan, a filter
        /// for 1 Jan gives 500 and one for 3 Jan gives the file length. It returns 0 when no date
        /// is in range.
        /// </summary>
        protected int GetEndIndexByDate(DateTime pDateFrom, DateTime pDateTo)
        {
            var tS = 0;
            if (null == IndexDateMapping)
            {
                return tS;
            }

            var           tFlagFound   = false;
            var           tSortedDates = IndexDateMapping.OrderByDescending(pE => pE.Value);
            KeyValuePair<int, DateTime> tLastElement = default(KeyValuePair<int, DateTime>);
            foreach (var t in tSortedDates)
            {
                if (tFlagFound)
                {
                    if (tLastElement.Key == 0 && FileInfo != null)
                    {
                        return (int) FileInfo.Length;
                    }
                    else
                        return tLastElement.Key;
                }
                if (t.Value >= pDateFrom && t.Value <= pDateTo)
                {
                    tS         = t.Key;
                    tFlagFound = true;
                }
                if (!tFlagFound)
                    tLastElement = t;
            }
            // Reached when the match is the oldest date, or when nothing matched; the return is
            // then the remembered offset (or the file length) or 0.
            if (tFlagFound)
            {
                if (tLastElement.Key == 0 && FileInfo != null)
                {
                    return (int) FileInfo.Length;
                }
                return tLastElement.Key;
            }
            return tS;
        }

        /// <summary>
        /// For IXNOVIK or EJALL files it applies that type's umlaut table and returns null when the
        /// byte is not listed, so the caller falls back to ASCII. For any other file type it
        /// returns the hex text itself, for example "41" for 'A'.
        /// </summary>
        private string FixUmlaute(byte pByte)
        {
            var tByteAsHexadecimal = ByteToHexadecimal(pByte);
            if (this is IXNOVIK.IXNOVIKFile)
            {
                return FixUmlauteIXNOVIK(tByteAsHexadecimal);
            }
            if (this is EJALL.EJAllFile)
            {
                return FixUmlauteEjAll(tByteAsHexadecimal);
            }
            return tByteAsHexadecimal;
        }

        /// <summary>
        /// Searches by value and returns the character whose stored hex equals the input, or null.
        /// </summary>
        private static string FixUmlauteEjAll(string pAsHex)
        {
            if (MappingTableUmlauteEJAll != null)
            {
                foreach (var tMap in MappingTableUmlauteEJAll)
                {
                    if (tMap.Value == pAsHex)
                    {
                        return tMap.Key.ToString();
                    }
                }
            }
            return null;
        }

        private static string FixUmlauteIXNOVIK(string pAsHex)
        {
            if (MappingTableUmlauteIXNOVIK != null)
            {
                foreach (var tMap in MappingTableUmlauteIXNOVIK)
                {
                    if (tMap.Value == pAsHex)
                    {
                        return tMap.Key.ToString();
                    }
                }
            }
            return null;
        }

        private static string StripNotAllowedCharacter(string pStrIn)
        {
            try
            {
                pStrIn = pStrIn.Replace("\0", "");
                //Replace the null character

                return pStrIn;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
        
        /// <summary>
        /// Maps 0xFF to 0x7E first, then tries the umlaut table, and otherwise decodes as ASCII,
        /// where .NET turns bytes above 0x7F into "?". For example, in an EJALL file 0xE4 gives
        /// "ä", 0xFF gives "~", and 0x00 gives an empty string after stripping.
        /// </summary>
        protected string ByteToAsciiChar(byte pByte)
        {
            var tEc             = new ASCIIEncoding();
            var tByteArray      = new byte[] {pByte};
            pByte = FixBold(pByte);
            tByteArray[0] = pByte;

            var tStrRes = FixUmlaute(tByteArray[0]) ?? tEc.GetString(tByteArray);

            //If a 0 is in the filed this crashes the reader of textFiles (a header fielt may be just 1 line...)
            tStrRes = StripNotAllowedCharacter(tStrRes);
            return tStrRes;
        }
        
        private static byte FixBold(byte pValue)
        {
            if (pValue.Equals(0xFF))
            {
                return 0x7E;
            }
            return pValue;
        }

        /// <summary>
        /// True only when the file's whole date span lies inside the filter, with the end widened
        /// to 23:59:59 of DateTo. For example, a file spanning 2 to 5 Jan matches a filter of 1 to
        /// 5 Jan but not one of 3 to 10 Jan.
        /// </summary>
        public bool ContainsTimeRange(DateTime pDateFrom, DateTime pDateTo)
        {
            if (ElementMetadata != null)
            {
                var tDateFromMin = pDateFrom;
                var tDateToMax   = new DateTime(pDateTo.Year, pDateTo.Month, pDateTo.Day, 23, 59, 59);
                return ElementMetadata.StartDate >= tDateFromMin && ElementMetadata.EndDate <= tDateToMax;
            }
            return false;
        }

        /// <summary>
        /// A null filter gives false.
        /// </summary>
        public bool ContainsTimeRange(DateFilterDTO pDateFilter)
        {
            return pDateFilter != null && ContainsTimeRange(pDateFilter.DateFrom, pDateFilter.DateTo);
        }

        /// <summary>
        /// Returns 0 when no file is set.
        /// </summary>
        public long GetFileSize()
        {
            return FileInfo == null ? 0 : FileInfo.Length;
        }
    }
}
