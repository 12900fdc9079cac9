/*
 * Converts DirectlyVerifyableSecurityData to and from one line of twelve semicolon-separated
 * fields, read and written in this order: version, client id, process type, invoice data,
 * transaction id, signature counter, start time, end time, signature algorithm, time format,
 * signature and public key. Parsing is lenient, because each field is parsed in its own try block,
 * so a bad field leaves its property at the default while the rest are still filled. The TSE
 * serial is derived as the SHA-256 hash of the decoded public key. Writing throws when the time
 * format is anything but unixTime. The invoice field goes through one shared static
 * ProcessProcessDataStringConverter in both directions.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using CytaNex.Helper.ByteList;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.General;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Helper;
using CytaNex.LogMessages.General;
using CytaNex.LogMessages.Meta;

namespace CytaNex.IF
{
#pragma warning disable SA1600
    public static class VerifyableData2StringConverter
    {
        private const string Separator1 = ";";
        private static readonly ProcessProcessDataStringConverter _processDataConverter = new ProcessProcessDataStringConverter();

        public static DirectlyVerifyableSecurityData Convert(string pData)
        {
            var data = new DirectlyVerifyableSecurityData();
            try
            {
                // All twelve fields are read by index before anything is assigned. A null input or
                // a line with fewer than twelve parts throws here, and the outer catch returns an
                // object with every property at its default. Extra parts are ignored.
                var parts = pData.Split(';');
                var i = 0;

                var tmpVersion = parts[i++]; // version
                var tmpClientId = parts[i++]; // kasse
                var tmpProcessType = parts[i++]; // processtype
                var tmpInvoiceData = parts[i++]; // invoice -> processdata
                var tmpTransactionID = parts[i++]; // tracenummer
                var tmpSignatureCounter = parts[i++]; // counter
                var tmpTxStart = parts[i++]; // time1
                var tmpTxEnd = parts[i++]; // time2
                var tmpSignatureAlgorithm = parts[i++]; // sig-algo
                var tmpTimeFormat = parts[i++]; // time format
                var tmpSignature = parts[i++]; // signature
                var tmpPubKey = parts[i]; // pubkey

                // This call is outside the per-field try blocks, so if it throws, the outer catch
                // returns the object without any of the later fields set.
                var invoiceData = _processDataConverter.ConvertInvoiceData(tmpInvoiceData);
                data.TaxesList = invoiceData.Taxes;
                data.PaymentAmounts = invoiceData.PaymentAmounts;
                data.DSFinVKProcessType = invoiceData.DSFinVKProcessType;

                try
                {
                    // DateTime.Parse uses the current culture. A value ending in Z, as
                    // ConvertDateTime writes it, comes back as local time, and ToUniversalTime
                    // returns it to UTC.
                    data.EndTime = DateTime.Parse(tmpTxEnd).ToUniversalTime();
                }
                catch (Exception)
                {
                    // ignored
                }

                try
                {
                    data.StartTime = DateTime.Parse(tmpTxStart).ToUniversalTime();
                }
                catch (Exception)
                {
                }

                try
                {
                    // "V1" gives 1, and a plain number without the V also parses; any other text
                    // throws and leaves Version at its default.
                    data.Version = ParseVersionString(tmpVersion);
                }
                catch (Exception e)
                {
                    // ignored
                }

                data.ClientID = tmpClientId;
                try
                {
                    // The text is expected as a name, a hyphen and "V" with a number, as handled
                    // by ParseProcessType.
                    data.ProcessType = ParseProcessType(tmpProcessType);
                }
                catch (Exception e)
                {
                    // ignored
                }

                try
                {
                    data.TransactionID = long.Parse(tmpTransactionID);
                }
                catch (Exception)
                {
                    // ignored
                }

                try
                {
                    data.SignatureCounter = long.Parse(tmpSignatureCounter);
                }
                catch (Exception)
                {
                }

                try
                {
                    data.LogTimeFormat = ParseLogTimeFormat(tmpTimeFormat);
                }
                catch (Exception e)
                {
                    // ignored
                }

                try
                {
                    data.SignatureAlgorithm = ParseSignatureAlgorithm(tmpSignatureAlgorithm);
                }
                catch (Exception e)
                {
                    // ignored
                }

                try
                {
                    data.Signature = ParseSignature(tmpSignature);
                }
                catch (Exception e)
                {
                    // ignored
                }

                try
                {
                    // The key is decoded from Base64, and if decoding fails the serial is not
                    // computed either, since both share this try block. The serial is the 32-byte
                    // SHA-256 hash of the raw key bytes, and an empty key field leaves both null.
                    data.PublicKey = ParsePublicKey(tmpPubKey);
                    data.TSESerial = CreateSerialFromPublicKey(data.PublicKey);
                }
                catch (Exception e)
                {
                    // ignored
                }
            }
            catch (Exception e)
            {
                // ignored
            }

            return data;
        }

        private static ByteList CreateSerialFromPublicKey(ByteList pRawpublicKey)
        {
            if (pRawpublicKey == null)
            {
                return null;
            }

            var shaM = SHA256.Create();
            if (shaM == null)
            {
                throw new Exception();
            }

            return new ByteList(shaM.ComputeHash(pRawpublicKey.ToArray()));
        }

        public static string Convert(DirectlyVerifyableSecurityData pData)
        {
            if (pData == null)
            {
                // A null object gives null rather than an empty line.
                return null;
            }

            var sData = "";

            // Version 1 is written as "V1", which ParseVersionString reads back.
            sData += "V" + pData.Version + ";";
            sData += pData.ClientID + ";";

            // A present process type is always written with "-V1", whatever its Version, and a
            // missing one as Unknown with "-V0".
            if (pData.ProcessType != null)
            {
                sData += pData.ProcessType.AsEnum + "-V1;";
            }
            else
            {
                sData += AoProcessDataType.Unknown + "-V0;";
            }
            
            // Only the payment amounts, the DSFinVK process type and the taxes are passed to the
            // invoice converter, which are the same three properties Convert(string) reads back
            // from it.
            sData += _processDataConverter.ConvertInvoiceData(new LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.InvoiceProcessData
            {
                PaymentAmounts = pData.PaymentAmounts,
                DSFinVKProcessType = pData.DSFinVKProcessType,
                Taxes = pData.TaxesList
            }) + ";"; // invoice
            sData += pData.TransactionID + ";";
            sData += pData.SignatureCounter + ";";
            sData += ConvertDateTime(pData.StartTime) + ";";
            sData += ConvertDateTime(pData.EndTime) + ";";

            sData += ConvertSigAlgo(pData.SignatureAlgorithm) + ";";
            // Throws ArgumentOutOfRangeException for any format other than unixTime, including
            // Unknown, which Convert(string) stores when this field is empty or unrecognised.
            sData += ConvertLogTimeFormat(pData.LogTimeFormat) + ";";

            sData += ConvertSignature(pData.Signature) + ";";
            // A null signature or key becomes an empty field, which parses back as null.
            sData += ConvertPublicKey(pData.PublicKey);

            return sData;
        }

        private static ByteList ParsePublicKey(string pPubKey)
        {
            // An empty field gives null, and invalid Base64 throws a FormatException that is
            // caught in Convert(string).
            return string.IsNullOrEmpty(pPubKey) ? null : new ByteList(System.Convert.FromBase64String(pPubKey));
        }

        private static ByteList ParseSignature(string pSignature)
        {
            return string.IsNullOrEmpty(pSignature) ? null : new ByteList(System.Convert.FromBase64String(pSignature));
        }

        private static SignatureAlgorithm ParseSignatureAlgorithm(string pSigAlgo)
        {
            if (string.IsNullOrEmpty(pSigAlgo))
            {
                return SignatureAlgorithm.Unknown;
            }

            // These are exact, case-sensitive matches on the same names that ConvertSigAlgo builds
            // from the enum names.
            if (pSigAlgo == "ecdsa-plain-SHA256")
            {
                return SignatureAlgorithm.ecdsa_plain_SHA256;
            }

            if (pSigAlgo == "ecdsa-plain-SHA384")
            {
                return SignatureAlgorithm.ecdsa_plain_SHA384;
            }

            return SignatureAlgorithm.Unknown;
        }

        private static int ParseVersionString(string pVersionAsString)
        {
            if (string.IsNullOrEmpty(pVersionAsString))
            {
                return 0;
            }

            // Every "V" is removed before parsing, so "V2" gives 2.
            return int.Parse(pVersionAsString.Replace("V", ""));
        }

        private static TimeFormat ParseLogTimeFormat(string pTimeFormat)
        {
            if (string.IsNullOrEmpty(pTimeFormat))
            {
                return TimeFormat.Unknown;
            }

            // Only the exact text "unixTime" is recognised, and everything else maps to Unknown.
            if (pTimeFormat == "unixTime")
            {
                return TimeFormat.unixTime;
            }

            return TimeFormat.Unknown;
        }

        private static ProcessDataDataType ParseProcessType(string pProcessTypeAsString)
        {
            // Beleg-V0;
            if (string.IsNullOrEmpty(pProcessTypeAsString))
            {
                return new ProcessDataDataType { AsEnum = AoProcessDataType.Unknown };
            }

            // "Name-V2" splits into "Name" and "V2", which gives Version 2. Text without a hyphen
            // makes parts[1] throw, and Enum.Parse is case-sensitive and throws on unknown names;
            // both are caught in Convert(string). AsString keeps the whole original text.
            var parts = pProcessTypeAsString.Split('-');
            var aoProcessDataType = parts[0];
            var version = parts[1];
            return new ProcessDataDataType
            {
                AsEnum = (AoProcessDataType)Enum.Parse(typeof(AoProcessDataType), aoProcessDataType),
                Version = int.Parse(version.Replace("V", "")),
                AsString = pProcessTypeAsString
            };
        }

        private static string ConvertPublicKey(ByteList pAsByteList)
        {
            return pAsByteList == null ? "" : System.Convert.ToBase64String(pAsByteList.ToArray());
        }

        private static string ConvertSignature(ByteList pDataSignature)
        {
            return pDataSignature == null ? "" : System.Convert.ToBase64String(pDataSignature.ToArray());
        }

        private static string ConvertLogTimeFormat(TimeFormat pTimeFormat)
        {
            if (pTimeFormat == TimeFormat.unixTime)
            {
                return "unixTime";
            }

            throw new ArgumentOutOfRangeException(nameof(pTimeFormat), pTimeFormat, null);
        }

        private static string ConvertSigAlgo(SignatureAlgorithm pSigAlgo)
        {
            // ecdsa_plain_SHA256 becomes "ecdsa-plain-SHA256", which ParseSignatureAlgorithm maps
            // back, and Unknown is written as "Unknown", which parses back to Unknown.
            return pSigAlgo.ToString().Replace("_", "-");
        }

        private static string ConvertDateTime(DateTime pTime)
        {
            // The format has millisecond precision, and its quoted separators keep the current
            // culture's separators out. The value is not converted here, so the literal Z matches
            // the UTC times that Convert(string) stores.
            return pTime.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fff'Z'");
        }

#pragma warning restore SA1600
    }
}
