/*
 * Reads an IXNOVIK journal file as raw bytes and turns it into P1/P2 records. CreateIndexes scans
 * the whole file for record-start markers, reads the date and receipt number that follow each one,
 * and fills the index maps and the owner's receipt-number metadata. Interprete(filter) checks the
 * element's date span against the filter and then calls Interprete(start, end). That overload
 * splits the bytes into records, classifies each with the EXRED resolver, and applies
 * IXNOVIKFixing before returning the list. Both entry points end with ReportProcessEnded.
 */
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.P1P2BasedModel.Element;
using Common_Journal.JournalModels.P1P2BasedModel.IXNOVIK.Classification;
using Common_Journal.JournalModels.P1P2BasedModel.IXNOVIK.Fixes;
using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.StandardJournal.Current.JournalFilter.DateFilter;
using System;
using System.Collections.Generic;
using System.IO;

namespace Common_Journal.JournalModels.P1P2BasedModel.IXNOVIK
{
    public class IXNOVIKFile : P1P2BasedFile
    {
        /// <summary>
        /// A null file leaves FileInfo unset and skips metadata setup. Interprete then returns null
        /// for such an instance.
        /// </summary>
        public IXNOVIKFile(IXNOVIK pOwner, FileInfo pFile) : base(pOwner, new EXREDP1P2Resolver())
        {
            if(pFile == null)
            {
                return;
            }
            this.FileInfo = pFile;
            this.SetMetadata();
        }

        /// <summary>
        /// Rebuilds both index maps from scratch on each call. Throws if the path is empty or the
        /// file no longer exists.
        /// </summary>
        protected override void CreateIndexes()
        {
            this.IndexDateMapping = new Dictionary<int, DateTime>();
            this.IndexReceiptNumberMapping = new Dictionary<int, long>();

            string pPath = this.FileInfo.FullName;
            if (string.IsNullOrEmpty(pPath))
            {
                throw new ArgumentNullException("pPath");
            }

            // A fresh FileInfo is created so that Exists reflects the file's current state rather
            // than a cached one.
            this.FileInfo = new FileInfo(pPath);

            if (!this.FileInfo.Exists)
            {
                throw new ArgumentException("File not found: " + pPath);
            }

            byte[] _AllBytes = File.ReadAllBytes(pPath);
            ByteList _AllByteList = new ByteList(_AllBytes);

            // iterate over all bytes and search the beginning of a record
            for (int i = 0; i < _AllByteList.Count; i++)
            {
                byte _Value = _AllByteList[i];

                // START
                if (_Value == 0x99)
                {
                    // Reads a short stretch of text starting at the marker and splits it on tabs.
                    // Field 2 is the date and field 3 the receipt number.
                    string _ReceiptNumberLn = _AllByteList.ReadAsString(i, 32);
                    string[] _ReceiptNumberSPLIT = _ReceiptNumberLn.Split('\t');

                    if (_ReceiptNumberSPLIT.Length > 3)
                    {
                        long _ReceiptNumber = 0;
                        string _ReceiptNumberAsString = _ReceiptNumberSPLIT[3];

                        try
                        {
                            if (!String.IsNullOrEmpty(_ReceiptNumberAsString))
                            {
                                _ReceiptNumber = long.Parse(_ReceiptNumberAsString);
                            }
                        }
                        catch (Exception e1)
                        {
                            // An unparsable receipt number skips this marker entirely, so no date
                            // index is added for that position either.
                            continue;
                        }

                        // Zero, whether from an empty field or a literal 0, is neither indexed nor
                        // reported to the owner.
                        if (_ReceiptNumber != 0)
                        {
                            if (!this.IndexReceiptNumberMapping.ContainsKey(i))
                            {
                                this.IndexReceiptNumberMapping.Add(i, _ReceiptNumber);
                            }

                            this.Owner.JournalMetadata.AddReceiptNumber(_ReceiptNumber);
                        }
                    }

                    // The date stays DateTime.MinValue when field 2 is missing or
                    // GetDateFromString throws. The position is still indexed with that value.
                    DateTime _Date = DateTime.MinValue;

                    try
                    {
                        string _DateAsString = _ReceiptNumberSPLIT[2];
                        _Date = GetDateFromString(_DateAsString);
                    }
                    catch (Exception e2)
                    {
                    }

                    this.AddIndexDate(i, _Date);
                }
            }

            this.ReportProcessEnded();
        }

        /// <summary>
        /// Tries DateTime.Parse first, which depends on the current culture. On failure it accepts
        /// three dot-separated parts. Example: "05.03.2021" becomes new DateTime(2021, 3, 5),
        /// taking year from part 2, month from part 1 and day from part 0. Month 1 and day-part 1
        /// are defaults when a part is unreadable or out of range. An impossible combination makes
        /// the DateTime constructor throw.
        /// </summary>
        private static DateTime GetDateFromString(string pDateAsString)
        {
            DateTime _Result = DateTime.MinValue;

            try
            {
                _Result = DateTime.Parse(pDateAsString);
            }
            catch (Exception e1)
            {
                string[] _DateSplit = pDateAsString.Split('.');
                if (_DateSplit.Length == 3)
                {
                    int _Hour = 1;
                    int _Minute = 1;
                    int _Day = 1;

                    try
                    {
                        int _Parsed = int.Parse(_DateSplit[0]);
                        _Hour = _Parsed;
                    }
                    catch (Exception e2)
                    { }

                    try
                    {
                        int _Parsed = int.Parse(_DateSplit[1]);
                        // Only values 1 to 12 are accepted here, because this value becomes the
                        // month argument.
                        if (_Parsed <= 12 && _Parsed > 0)
                        {
                            _Minute = _Parsed;
                        }
                    }
                    catch (Exception e2)
                    { }

                    try
                    {
                        int _Parsed = int.Parse(_DateSplit[2]);
                        if (_Parsed > 0)
                        {
                            _Day = _Parsed;
                        }
                    }
                    catch (Exception e2)
                    { }

                    // Argument order is year, month, day; the variable names do not follow it.
                    _Result = new DateTime(_Day, _Minute, _Hour);
                }
            }

            return _Result;
        }


        private void CreateIndexes2()
        {
            this.AddIndexDate(0, this.FileInfo.CreationTime);
        }

        /// <summary>
        /// With a filter, the file is parsed only when its whole date span lies inside the filter
        /// range. A file that merely overlaps the range yields an empty list. Without a filter, the
        /// whole file is parsed.
        /// </summary>
        public override P1P2BasedRecordList Interprete(DateFilterDTO pFilter = null)
        {
            if (this.FileInfo == null)
            {
                return null;
            }

            string pPath = this.FileInfo.FullName;
            // Refreshes the file state so Exists and Length are current before parsing.
            this.FileInfo = new FileInfo(pPath);

            if (!this.FileInfo.Exists)
            {
                throw new ArgumentException("File not found: " + pPath);
            }

            this.RecordsList = new P1P2BasedRecordList();

            DateTime _StartDate = this.ElementMetadata.StartDate;
            DateTime _EndDate = this.ElementMetadata.EndDate;

            if (pFilter != null)
            {
                if (_StartDate >= pFilter.DateFrom && _EndDate <= pFilter.DateTo)
                {
                    int _EndIndex = (int)this.FileInfo.Length;
                    this.RecordsList = this.Interprete(0, _EndIndex);
                }
            }
            else
            {
                int _EndIndex = (int)this.FileInfo.Length;
                this.RecordsList = this.Interprete(0, _EndIndex);
            }

            this.ReportProcessEnded();
            return this.RecordsList;
        }

        /// <summary>
        /// Parses bytes between the given positions as a sequence of records. Each record is a
        /// specifier byte, a content-type byte, then tab-separated text ended by a zero byte.
        /// Example: S,T,'A',tab,'B',0x00 gives content ["A","B"]. Bytes after the last zero byte
        /// form no record and are dropped.
        /// </summary>
        public override P1P2BasedRecordList Interprete(int pStartIndex, int pEndIndex)
        {
            P1P2BasedRecordList _Records = new P1P2BasedRecordList();

            ByteList _AllBytes = new ByteList(this.FileInfo, pStartIndex, pEndIndex);
            int _First = 0;
            string _ProductLine = "";

            byte _RecordSpecifier = 0;
            byte _RecordContentType = 0;
            RecordContent _Content = new RecordContent();

            // Positions stored in ByteRange are counted within the loaded range. They equal file
            // offsets only when pStartIndex is 0, as in the filter overload.
            int _RecordStart = -1;
            ByteList _RawBytes = new ByteList();
            for (int i = 0; i < _AllBytes.Count; i++)
            {
                if (_RecordStart == -1)
                {
                    _RecordStart = i;
                }

                byte _Byte = _AllBytes[i];
                _RawBytes.Add(_Byte);

                string _Character = this.ByteToAsciiChar(_Byte);

                // The first two bytes of a record are taken as codes before the zero check. A zero
                // specifier or content-type byte therefore does not end the record.
                if (_First == 0)
                {
                    _RecordSpecifier = _Byte;
                    _First = _First + 1;
                }
                else if (_First == 1)
                {
                    _RecordContentType = _Byte;
                    _First = _First + 1;
                }
                else if (_Byte == 0x00)
                {
                    _First = 0;

                    IXNOVIKRecord _Record = new IXNOVIKRecord();
                    // The text collected since the last tab becomes the final field, even when it
                    // is empty.
                    _Content.Add(_ProductLine);

                    _Record.Content = _Content;
                    // The two header bytes decide the record's classification through the resolver
                    // passed to the base constructor.
                    _Record.Classification = this.CodeResolver.Resolve(_RecordSpecifier, _RecordContentType);
                    _Record.DataOrigin = new DataOriginInfo()
                    {
                        OriginalFile = this.FileInfo,
                        ByteRange = new ByteRange(_RecordStart, i)
                    };
                    _Record.PlainBytes = _RawBytes;

                    // All per-record state is reset here so the next byte starts a new record.
                    _RawBytes = new ByteList();
                    _RecordStart = -1;
                    _Records.Add(_Record);

                    _Content = new RecordContent();
                    _RecordSpecifier = 0;
                    _RecordContentType = 0;
                    _ProductLine = "";
                }
                else
                {
                    _ProductLine += _Character;
                    // A tab closes the current field. The tab itself is removed before the field
                    // is stored.
                    if (_Character == "\t")
                    {
                        _Content.Add(_ProductLine.Replace("\t", ""));
                        _ProductLine = "";
                    }
                }
            }

            // Corrections run on the complete list, after every record has been parsed.
            IXNOVIKFixing.DoFixes(_Records);
            return _Records;
        }
    }
}
