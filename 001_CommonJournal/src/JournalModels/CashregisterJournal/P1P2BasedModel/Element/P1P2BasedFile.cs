/*
 * Serves as the abstract base for a journal file that is read as P1/P2 records. It keeps the
 * file's FileInfo, the code resolver and the owning model, and fingerprints the file with an MD5
 * checksum when it is constructed. Subclasses do the parsing in Interpret and CreateIndex. They
 * use the shared helpers to turn single bytes into text and to report progress to the owner's
 * background worker. Byte decoding runs in a fixed order: the 0xFF substitution, then the umlaut
 * table chosen by the runtime type, then plain ASCII, then removal of NUL characters.
 */
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Common.Character;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record.P1P2Resolver;
using Common_Journal.JournalModels.General.Interpreter.FileIndex;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Element
{
    public abstract class P1P2BasedFile
    {
        #region Constants

        //seperator for all fields at the beginning of a record
        protected const byte SEPERATOR_RECORDS = 0x00;
        //another one that is in between all fields
        protected const byte SEPERATOR_FIELDS = 0x09;

        #endregion

        #region Properties

        public FileInfo FileInfo { get; set; }

        /// <summary>
        /// Set once in the constructor and not refreshed if the file changes later.
        /// </summary>
        public string CheckSum { get; set; }

        protected AP1P2Resolver CodeResolver { get; set; }

        /// <summary>
        /// Model whose InterpreteWorker receives progress reports; when it is null, ReportProgress
        /// does nothing.
        /// </summary>
        protected P1P2BasedModel Owner { get; set; }

        /// <summary>
        /// Byte codes, as uppercase hex, for German umlauts in IXNOVIK files. Lookup goes from value
        /// to key.
        /// </summary>
        protected static readonly Dictionary<char, string> MappingTableUmlauteIXNOVIK = new Dictionary<char, string>()
        {
            {'ü',"C8"},
            {'Ü',"C5"},
            {'ä',"89"},
            {'Ä',"83"},
            {'ö',"B5"},
            {'Ö',"B1"},
            {'ß',"8C"}
        };

        /// <summary>
        /// Byte codes for the same umlauts in EJAll files. They differ from the IXNOVIK codes, so the
        /// file type selects the table.
        /// </summary>
        protected static readonly Dictionary<char, string> MappingTableUmlauteEJAll = new Dictionary<char, string>()
        {
            {'ü',"FC"}, //ü
            {'Ü',"DC"}, //Ü
            {'Ä',"C4"}, //Ä
            {'ä',"E4"}, //ä
            {'ö',"F6"}, //ö
            {'Ö',"D6"}, //Ö
            {'ß',"DF"} //ß
        };
        #endregion

        #region Constructor

        /// <summary>
        /// The checksum reads the whole file and is computed only when pInfo is not null; otherwise
        /// CheckSum stays null.
        /// </summary>
        protected P1P2BasedFile(P1P2BasedModel pOwner, AP1P2Resolver pCodeResolver, FileInfo pInfo)
        {
            FileInfo = pInfo;
            CodeResolver = pCodeResolver;
            Owner = pOwner;

            if (FileInfo != null)
            {
                CheckSum = GetChecksum(FileInfo.FullName);
            }
        }

        #endregion

        #region Creation

        public abstract P1P2BasedRecordList Interpret(IndexRange pRange);

        public abstract P1P2BasedRecordList  Interpret(List<IndexRange> pRange);

        public abstract JournalIndex CreateIndex();

        #endregion

        #region Helpers

        private static string GetChecksum(string pFile)
        {
            // Returns an empty string instead of throwing when the path is blank or the file does
            // not exist.
            if (string.IsNullOrEmpty(pFile)) return "";
            if (!File.Exists(pFile)) return "";

            using (var stream = File.OpenRead(pFile))
            {
                // BitConverter gives dash-separated uppercase pairs; removing the dashes leaves a
                // 32-character hex string.
                return System.BitConverter.ToString(MD5.Create().ComputeHash(stream)).Replace("-", string.Empty);
            }
        }

        private static string ByteToHexadecimal(byte pByte)
        {
            // Produces two uppercase hex digits, the same format as the umlaut table values, so
            // the lookups compare plain strings.
            return System.BitConverter.ToString(new[] { pByte });
        }

        private string FixUmlaute(byte pByte)
        {
            var hexValue = ByteToHexadecimal(pByte);

            // The table is chosen by the concrete file type, because the two formats encode the
            // same umlauts with different bytes.
            if (this is IXNOVIKFile) return FixUmlauteIXNOVIK(hexValue);
            if (this is EJALL.Normal.EJAllFile) return FixUmlauteEjAll(hexValue);

            return hexValue;
        }

        private static string FixUmlauteEjAll(string pAsHex)
        {
            if (MappingTableUmlauteEJAll != null)
            {
                // Reverse lookup by value; it returns null when the byte is not in the table, so
                // the caller falls back to ASCII decoding.
                foreach (var entry in MappingTableUmlauteEJAll)
                {
                    if (entry.Value == pAsHex)
                    {
                        return entry.Key.ToString();
                    }
                }
            }
            return null;
        }

        private static string FixUmlauteIXNOVIK(string pAsHex)
        {
            if (MappingTableUmlauteIXNOVIK != null)
            {
                foreach (var entry in MappingTableUmlauteIXNOVIK)
                {
                    if (entry.Value == pAsHex)
                    {
                        return entry.Key.ToString();
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Removes NUL characters, so a byte equal to SEPERATOR_RECORDS decodes to an empty string;
        /// any exception also yields an empty string.
        /// </summary>
        private static string StripNotAllowedCharacter(string pStrIn)
        {
            try
            {
                // Replace invalid characters with empty strings.
                pStrIn = pStrIn.Replace("\0", "");
                // Return the result.
                return pStrIn;
            }
            catch (System.Exception)
            {
                return string.Empty;
            }
        }

        protected string ByteToAsciiChar(byte pByte)
        {
            var ascii = new ASCIIEncoding();
            var res = new byte[1];

            // Applied before the umlaut lookup, so a 0xFF byte is looked up and decoded as 0x7E.
            pByte = FixBold(pByte);

            res[0] = pByte;            
            // In an EJAll file, byte 0xFC becomes "FC", which matches 'ü', so "ü" is returned. A
            // byte with no match goes to ASCIIEncoding, which turns values above 0x7F into '?'.
            return StripNotAllowedCharacter(FixUmlaute(res[0]) ?? ascii.GetString(res));
        }

        private static byte FixBold(byte pValue)
        {
            if (pValue == 0xFF)
            {
                return 0x7E;
            }
            return pValue;
        }
        
        #endregion

        /// <summary>
        /// Returns 0 when no FileInfo is attached; otherwise it reads FileInfo.Length, which throws
        /// if the file does not exist.
        /// </summary>
        public long GetFileSize()
        {
            if (FileInfo == null)
            {
                return 0;
            }
            return FileInfo.Length;
        }
        protected void ReportProgress(int pCurrentRecord, int pTotalRecords)
        {
            if (Owner != null && Owner.InterpreteWorker != null && Owner.InterpreteWorker.IsBusy)
            {
                // The decimal cast avoids integer division: 37 of 200 records gives 18.5, which is
                // truncated to 18.
                var indexingProgress = (int)((decimal)pCurrentRecord / pTotalRecords * 100);
                var message = pCurrentRecord + " records indexed";
                if (FileInfo != null)
                {
                    message += " in " + FileInfo.Name;
                }

                Owner.InterpreteWorker.ReportProgress(indexingProgress, message);
            }
        }
    }
}
