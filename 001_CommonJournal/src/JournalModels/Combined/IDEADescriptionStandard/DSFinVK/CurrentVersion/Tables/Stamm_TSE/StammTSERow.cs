/*
 * Models the Stamm_TSE table, which lists the TSE units used in cash closings, and builds its rows
 * from TSE log messages and certificates. AddOrGetByLogMessageAndCertificate is the main entry: it
 * looks up an existing row by closing number and Base64 serial, and otherwise creates one. A new
 * row gets its key, encoding, time format, algorithm and certificate, with the certificate spread
 * over five columns. The lookups search Rows linearly by exact string comparison, either on
 * closing number and serial or on the four closing and TSE keys.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Abschluss.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using CytaNex.Helper.ByteList;
using CytaNex.LogMessages.General;
using CsvHelper.Configuration.Attributes;
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_TSE
{
    public class StammTSERow : ADSFinVKRow
    {
        /// <summary>
        /// The Index attributes give the CsvHelper column positions; the TSE columns run from 3 to
        /// 13 in the order declared.
        /// </summary>
        [Index(3)]
        public string TSE_ID
        {
            get;
            set;
        }

        [Index(4)]
        public string TSE_SERIAL
        {
            get;
            set;
        }

        [Index(5)]
        public string TSE_SIG_ALGO
        {
            get;
            set;
        }

        [Index(6)]
        public string TSE_ZEITFORMAT
        {
            get;
            set;
        }

        [Index(7)]
        public string TSE_PD_ENCODING
        {
            get;
            set;
        }

        [Index(8)]
        public string TSE_PUBLIC_KEY
        {
            get;
            set;
        }

        /// <summary>
        /// The five certificate columns together hold one Base64 certificate, which
        /// AddOrGetByLogMessageAndCertificate fills in 1000-character pieces.
        /// </summary>
        [Index(9)]
        public string TSE_ZERTIFIKAT_I
        {
            get;
            set;
        }

        [Index(10)]
        public string TSE_ZERTIFIKAT_II
        {
            get;
            set;
        }

        [Index(11)]
        public string TSE_ZERTIFIKAT_III
        {
            get;
            set;
        }

        [Index(12)]
        public string TSE_ZERTIFIKAT_IV
        {
            get;
            set;
        }

        [Index(13)]
        public string TSE_ZERTIFIKAT_V
        {
            get;
            set;
        }


        public StammTSERow(AIDEADescriptionTable pOwner) : base(pOwner)
        {

        }
    }

    public class StammTSETable : ADSFinVKTable<StammTSERow>
    {
        public StammTSETable(AIDEADescriptionModel pOwner) : base("Stamm_TSE", "Auflistung und Beschreibung der verwendeten TSEs", pOwner, null, null, TableClass.RootData)
        {

        }

        public override List<System.Reflection.PropertyInfo> GetAllExportableColumns()
        {
            return AIDEADescriptionTable.GetAllPropertiesByType(typeof(StammTSERow), true);
        }

        /// <summary>
        /// The table spans the widest possible range, from DateTime.MinValue to DateTime.MaxValue.
        /// </summary>
        public override DateTime GetEndDate()
        {
            return DateTime.MaxValue;
        }

        public override DateTime GetStartDate()
        {
            return DateTime.MinValue;
        }

        /// <summary>
        /// Requires an exact match on both Z_NR and TSE_SERIAL. Rows created by
        /// AddOrGetByLogMessageAndCertificate store the serial as Base64, so the caller must pass
        /// it in that form to match. A null pZNr matches rows whose Z_NR is null.
        /// </summary>
        public StammTSERow GetRowByTSESerialAndReportID(string pZNr, string pToHexadecimalString)
        {
            if (Rows != null)
            {
                foreach (StammTSERow lRow in Rows)
                {
                    if ((lRow.Z_NR == pZNr) && (lRow.TSE_SERIAL == pToHexadecimalString))
                    {
                        return lRow;
                    }
                }
            }

            return null;
        }

        public StammTSERow GetRowByLogMessageAndReportID(string pZNr, CytaNex.LogMessages.LogMessage pLogMessage)
        {
            // A null message throws ArgumentNullException, and missing ProtocolData or a missing
            // serial throws ArgumentException, before any search starts.
            if (pLogMessage == null)
            {
                throw new ArgumentNullException();
            }
            if (pLogMessage.ProtocolData == null || pLogMessage.ProtocolData.SerialNumber == null)
            {
                throw new ArgumentException();
            }

            if (Rows != null)
            {
                foreach (StammTSERow lRow in Rows)
                {
                    // The serial is converted to Base64 so that it compares in the same form
                    // AddOrGetByLogMessageAndCertificate stores.
                    string lSerial = pLogMessage.ProtocolData.SerialNumber.ToBase64String();
                    if ((lRow.Z_NR == pZNr) && (lRow.TSE_SERIAL == lSerial))
                    {
                        return lRow;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the row for this TSE within the closing pZID, and creates and adds one when none
        /// exists. Repeated calls with the same serial and closing return the same instance.
        /// </summary>
        public StammTSERow AddOrGetByLogMessageAndCertificate(CytaNex.LogMessages.LogMessage pLogMessage, X509Certificate2 pCert, StammabschlussRow pZID)
        {
            if (pLogMessage == null)
            {
                throw new ArgumentNullException();
            }

            if (pLogMessage.ProtocolData == null)
            {
                throw new ArgumentException();
            }

            if (pLogMessage.ProtocolData.SerialNumber == null)
            {
                throw new ArgumentException();
            }

            if (pCert == null)
            {
                throw new ArgumentNullException();
            }

            // The public key is read from EncodedKeyValue, so a certificate without one is
            // rejected with ArgumentException.
            if (pCert.PublicKey == null || pCert.PublicKey.EncodedKeyValue == null)
            {
                throw new ArgumentException();
            }

            if (Rows == null)
            {
                Rows = new List<StammTSERow>();
            }

            string lSerial = pLogMessage.ProtocolData.SerialNumber.ToBase64String();


            // When no closing is given, the lookup uses a null Z_NR, which matches only rows
            // created without a closing.
            StammTSERow lFound = GetRowByTSESerialAndReportID(pZID != null ? pZID.Z_NR : null, lSerial);
            if (lFound != null)
            {
                return lFound;
            }

            int lTSECount = 0;
            if (Rows != null)
            {
                lTSECount = Rows.Count;
            }

            // TSE_SERIAL is the Base64 form of the log message serial. The TSE_ID set here is
            // replaced before the row is added.
            StammTSERow lNew = new StammTSERow(this) { TSE_SERIAL = pLogMessage.ProtocolData.SerialNumber.ToBase64String(), TSE_ID = lTSECount.ToString(), TSE_PD_ENCODING = "UTF-8" };

            // The public key column holds the Base64 form of the certificate's raw encoded key
            // bytes.
            ByteList lPublicKeyByteList = new ByteList(pCert.PublicKey.EncodedKeyValue.RawData);

            lNew.TSE_PUBLIC_KEY = lPublicKeyByteList.ToBase64String();
            lNew.TSE_ZEITFORMAT = TimeFormat.utcTime.ToString();

            // The Base64 certificate is split into blocks of 1000 characters, filling
            // TSE_ZERTIFIKAT_I to TSE_ZERTIFIKAT_V in order. For example, 1500 characters
            // give 1000 and 500.
            string lCertB64 = new ByteList(pCert.RawData).ToBase64String();
            int lCertCnt = 0;
            if (!String.IsNullOrEmpty(lCertB64))
            {
                foreach (char lCurrentChar in lCertB64)
                {
                    // Every character from index 4000 onward goes to TSE_ZERTIFIKAT_V. A Base64
                    // certificate longer than 5000 characters therefore leaves more than 1000 in
                    // that column; for example, 5200 characters put 1200 there.
                    if (lCertCnt >= 4000)
                    {
                        lNew.TSE_ZERTIFIKAT_V += lCurrentChar;
                    }
                    else if (lCertCnt >= 3000)
                    {
                        lNew.TSE_ZERTIFIKAT_IV += lCurrentChar;
                    }
                    else if (lCertCnt >= 2000)
                    {
                        lNew.TSE_ZERTIFIKAT_III += lCurrentChar;
                    }
                    else if (lCertCnt >= 1000)
                    {
                        lNew.TSE_ZERTIFIKAT_II += lCurrentChar;
                    }
                    else
                    {
                        lNew.TSE_ZERTIFIKAT_I += lCurrentChar;
                    }

                    lCertCnt++;
                }
            }

            // The closing keys are copied only when a closing is supplied; otherwise Z_NR,
            // Z_ERSTELLUNG and Z_KASSE_ID stay unset.
            if (pZID != null)
            {
                lNew.Z_NR = pZID.Z_NR;
                lNew.Z_ERSTELLUNG = pZID.Z_ERSTELLUNG;
                lNew.Z_KASSE_ID = pZID.Z_KASSE_ID;
            }

            // The signature algorithm is the enum name with underscores turned into hyphens, so a
            // name A_B becomes A-B.
            lNew.TSE_SIG_ALGO = pLogMessage.ProtocolData.SignatureAlgorithm.ToString().Replace("_", "-");

            // The ID is one more than the row count across all closings in the table, taken before
            // the row is added; with two rows already present, the new row gets 3.
            lNew.TSE_ID = (Rows.Count + 1).ToString();

            AddRow(lNew);


            return lNew;
        }

        protected override string SerializeToCSVString()
        {
            String lTable = "";
            if (Rows != null)
            {
                foreach (StammTSERow lCurrentRow in Rows)
                {
                    lTable += this.SerializeRowToCSV(lCurrentRow);
                }
            }


            return WriteTableHeader() + lTable;
        }
        /// <summary>
        /// No control sum applies to this table, so 0 is returned.
        /// </summary>
        public override decimal GetControlSum()
        {
            return 0;
        }

        public override void AddCSVLine(string pCSVLine)
        {
            StammTSERow lTSE = new StammTSERow(this);

            // An empty or null line still adds a row, and that row has only its owner set.
            if (!String.IsNullOrEmpty(pCSVLine))
            {
                lTSE.AddCSVLine(pCSVLine);
            }

            this.AddRow(lTSE);

        }

        /// <summary>
        /// The parameters arrive in a different order than GetByKeys takes them and are passed on
        /// reordered. The result is true only when one row matches all four keys.
        /// </summary>
        public bool ContainsKeys(string pZKasseID, string pErstellung, string pZNr, string pTSEID)
        {
            if (GetByKeys(pZNr, pErstellung, pZKasseID, pTSEID) != null)
            {
                return true;
            }

            return false;
        }

        public StammTSERow GetByKeys(string pZNr, string pErstellung, string pZKasseID, string pTSEID)
        {
            if (Rows != null)
            {
                foreach (StammTSERow lCurrentRow in Rows)
                {
                    // Null entries are skipped. A match needs Z_NR, Z_ERSTELLUNG, Z_KASSE_ID and
                    // TSE_ID all to be equal.
                    if (lCurrentRow == null)
                    {
                        continue;
                    }

                    if ((lCurrentRow.Z_NR == pZNr) && (lCurrentRow.Z_ERSTELLUNG == pErstellung) && (lCurrentRow.Z_KASSE_ID == pZKasseID) && (lCurrentRow.TSE_ID == pTSEID))
                    {
                        return lCurrentRow;
                    }
                }
            }

            return null;
        }

        public void AddRows(List<StammTSERow> pRows)
        {
            // A null list adds nothing; otherwise each row goes through AddRow in turn.
            if (pRows != null)
            {
                foreach (StammTSERow lCurrentRow in pRows)
                {
                    AddRow(lCurrentRow);
                }
            }
        }

        public StammTSERow GetByCashpointClosingAndSerial(StammabschlussRow pCPCRow, ByteList pFinishLinkTSESerial)
        {
            if (Rows != null)
            {
                foreach (StammTSERow lRow in Rows)
                {
                    // Rows are first filtered by the closing keys through the row's ContainsKeys,
                    // and then the serial is compared in Base64 form. The first row that passes
                    // both is returned, otherwise null.
                    if (lRow.ContainsKeys(pCPCRow))
                    {
                        string lSerial = pFinishLinkTSESerial.ToBase64String();
                        if (lRow.TSE_SERIAL == lSerial)
                        {
                            return lRow;
                        }
                    }
                }
            }

            return null;
        }
    }
}
