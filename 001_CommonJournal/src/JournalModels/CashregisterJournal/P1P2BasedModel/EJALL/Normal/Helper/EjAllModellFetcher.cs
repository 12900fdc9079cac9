/*
 * Works out which cash register model, and which register details, an EJALL journal file belongs
 * to. The two connection-string overloads read the first interpreted records of a file and take
 * the ECR connect record. They map the two-digit prefix of that record's connection string to an
 * ECRModel through Sam4SModelNumberToModelEnum, and every failure, including any thrown exception,
 * ends in ECRModel.Unknown. GetRegisterInfo instead loads the file through a fresh EJAll fetcher,
 * groups its records by header and hands the first cash register info transaction to the receipt
 * converter. The class holds no state, so its methods can be called in any order.
 */
using Common_Journal.General.Enumerals;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Searcher;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Element;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Helper;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Interpreter;
using Common_Journal.JournalModels.General.Interpreter.FileIndex;
using System;
using System.IO;
using System.Linq;
using System.Text;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.JournalMetadata;
using Common_Journal.JournalModels.General.Interpreter.JournalMetadata.Producer;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record.eJournal;
using Common_Journal.General;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Helper
{
    public static class EjAllModellFetcher
    {
        #region obsolete
        public static ECRModel ObsoleteFetchFromConnectionString(EJAllFile pFile)
        {
            // A null or empty file cannot hold a connect record, so it is rejected before anything
            // is interpreted.
            if (pFile == null || pFile.GetFileSize() == 0)
            {
                return ECRModel.Unknown;
            }

            try
            {
                // Only the index range 0 to 100 is interpreted, so a connect record lying beyond
                // that range is not found.
                var fileInterpreted = pFile.Interpret(new IndexRange(0, 100));
                var eCRConnectRecords = fileInterpreted.GetRecordsByContentType(P2ContentType.ECRConnect);
                if (eCRConnectRecords == null || eCRConnectRecords.Count < 1)
                {
                    return ECRModel.Unknown;
                }
                

                var content = eCRConnectRecords[0].Content;
                string connectionString;
                // With three content fields the connection string is the field at index 2; with
                // any other count it is read from index 3.
                if (content.Count == 3)
                {
                    connectionString = content.GetContentAsString(2);
                }
                else
                {
                    connectionString = content.GetContentAsString(3);
                }

                // The first two characters are the model number: a string starting "04" parses to
                // 4 and maps to ECRModel.NR420. A string shorter than two characters, a
                // non-numeric prefix or a missing field throws, and the catch below turns that
                // into Unknown.
                return Sam4SModelNumberToModelEnum(int.Parse(connectionString.Substring(0,2)));
            }
            catch (Exception)
            {
            }
            return ECRModel.Unknown;
        }

        public static ECRModel ObsoleteFetchFromConnectionString(FileInfo pFile)
        {
            try
            {
                //check firt record for ECR Connection String
                var interpreted = new EJAllFile(new EJAll(), pFile).Interpret(new IndexRange(0, 100));
                if (interpreted == null)
                {
                    return ECRModel.Unknown;
                }

                var eCRConnectRecords = interpreted.GetRecordsByContentType(P2ContentType.ECRConnect);
                if (eCRConnectRecords == null || eCRConnectRecords.Count < 1)
                {
                    return ECRModel.Unknown;
                }

                var content = eCRConnectRecords[0].Content;
                if(content == null)
                {
                    return ECRModel.Unknown;
                }

                string connectionString = "";
                if (content.Count == 3)
                {
                    connectionString = content.GetContentAsString(2);
                }
                else
                {
                    connectionString = content.GetContentAsString(3);
                }

                // An empty string is refused here because Substring(0, 2) on it would throw.
                if (String.IsNullOrEmpty(connectionString))
                {
                    return ECRModel.Unknown;
                }

                return Sam4SModelNumberToModelEnum(int.Parse(connectionString.Substring(0, 2)));
            }
            catch (Exception)
            {
            }
            return ECRModel.Unknown;
        }
        #endregion

        /// <summary>
        /// Numbers not listed, such as 2, 3 or 9, fall to the default and give ECRModel.Unknown.
        /// </summary>
        private static ECRModel Sam4SModelNumberToModelEnum(int pModelAsInt)
        {
            switch (pModelAsInt)
            {
                case 1:
                    return ECRModel.ER230;
                case 4:
                    return ECRModel.NR420;
                case 5:
                    return ECRModel.ER430;
                case 6:
                    return ECRModel.ER380;
                case 7:
                    return ECRModel.ER390;
                case 8:
                    return ECRModel.ER280;
                case 10:
                    return ECRModel.ER5215;
                case 11:
                    return ECRModel.ER5240;
                case 12:
                    return ECRModel.ER5200;
                case 13:
                    return ECRModel.ER900;
                case 14:
                    return ECRModel.NR5x;
                default:
                    return ECRModel.Unknown;
            }
        }

        public static RegisterInfo GetRegisterInfo(P1P2BasedFile pP1P2BasedFile)
        {
            if(pP1P2BasedFile == null)
            {
                return null;
            }
            var jmrFetcher = new EJAll();
            // SetFiles must run before RecordList is read; a null list afterwards ends the lookup
            // with null.
            jmrFetcher.SetFiles(new FileInfoList { pP1P2BasedFile.FileInfo }, true);
            if(jmrFetcher.RecordList == null)
            {
                return null;
            }

            var groupedRecordList = jmrFetcher.RecordList.GroupByHeader();
            if(groupedRecordList == null)
            {
                return null;
            }
            // Groups are checked in order; the first cash register info group whose conversion
            // succeeds wins, and a group whose conversion returns null is skipped in favour of
            // later ones.
            foreach(var transaction in groupedRecordList)
            {
                var header = transaction.Key;
                if(header != null && header.Classification != null && header.Classification.RecordType == P1ContentType.CashregisterInfo)
                {
                    // The info starts with the manufacturer enum name and version "0.0.0"; those
                    // defaults stay unless the converted receipt carries a brand.
                    var info = new RegisterInfo(Manufacturer.Sam4s.ToString(), "0.0.0");
                    var ctx = Converter.ToStandardJournal.SingleConverter.Service.CashregisterInfoReceiptConverter.Convert(transaction);
                    if (ctx != null)
                    {
                        info.CashregisterModel = ctx.CashregisterModel;
                        // Without a brand only the model is copied, so serial, keyboard type and
                        // software fields keep whatever the constructor set.
                        if (!String.IsNullOrEmpty(ctx.Brand))
                        {
                            info.Manufacturer = ctx.Brand;
                            info.KeyboardType = ctx.KeyboardKeyType;
                            info.Serial = ctx.ECRSerial;
                            info.SoftwareName = "Firmware";
                            info.SoftwareVersion = ctx.SoftwareVersion;
                        }
                        return info;
                    }
                }
            }

            // Reached when no header is classified as cash register info or every such conversion
            // returned null.
            return null;
        }
    }


}
