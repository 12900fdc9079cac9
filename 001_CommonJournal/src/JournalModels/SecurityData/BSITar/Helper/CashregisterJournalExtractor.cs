/*
 * Turns the receipt data stored in transaction log messages into loaded cash-register journal
 * models, going through files on disk. Extract prepares an emptied working folder and calls
 * ExtractAsFiles. ExtractAsFiles calls ExtractAsByteList, which groups receipt bytes by
 * manufacturer and client, and then writes one journal file per group. The written files go to
 * GeneralJournalLoader, and only the cash-register models it returns are kept. The two byte
 * patterns built once in the static constructor are shared by every call: they choose the
 * manufacturer and are removed from the data before it is stored.
 */
using CytaNex.Helper.ByteList;
using CytaNex.LogMessages;
using CytaNex.LogMessages.ApplicationData.Transaction;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.Helper.JournalLoader;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Common_Journal.JournalModels.SecurityData.BSITar.Helper
{
    /// <summary>
    /// Class to extract cashregister-journals (maybe stored in certified data) from securityLogMessages into a CashregisterJournalList
    /// </summary>
    public static class CashregisterJournalExtractor
    {
        /// <summary>
        /// Read-only byte pattern filled in the static constructor. Finding it anywhere in a
        /// receipt's bytes makes that receipt count as Sampos, and it is removed before the bytes
        /// are stored.
        /// </summary>
        private static readonly ByteList _ixnovikPrefix;
        /// <summary>
        /// Second read-only pattern, checked only when the first is absent. A match makes the
        /// receipt count as Sam4s.
        /// </summary>
        private static readonly ByteList _ejallPrefix;

        #region SeperateExtract

        /// <summary>
        /// Extracts the data from the SecurityLogMessages and filter's the different models
        /// </summary>
        /// <param name="pLogMessages"></param>
        /// <returns></returns>
        private static Dictionary<String, ByteList> ExtractAsByteList(LogMessages pLogMessages)
        {
            // Keys have the form "<Manufacturer>_<ClientID>". For example, Sampos data from client
            // "K1" goes under "Sampos_K1", so all receipts of one register and manufacturer gather
            // in one entry.
            Dictionary<String, ByteList> rValue = new Dictionary<string, ByteList>();

            if (pLogMessages != null)
            {
                foreach (LogMessage msg in pLogMessages)
                {
                    // Messages that are null, that are not transaction logs, or whose certified
                    // data is not a CertifiedDataTransaction are skipped without any report.
                    if (
                            msg != null
                            && msg.ApplicationData != null
                            && msg.ApplicationData.CertifiedDataType == CytaNex.LogMessages.Meta.CertifiedDataType.LogTra
                            && msg.ApplicationData.CertifiedData is CertifiedDataTransaction
                        )
                    {
                        CertifiedDataTransaction certifiedDataTransaction = msg.ApplicationData.CertifiedData as CertifiedDataTransaction;

                        // Only receipt (Kassenbeleg) process data with plain content is taken.
                        // StartTransaction messages are left out, so update and finish messages
                        // both contribute.
                        if (
                                certifiedDataTransaction != null
                                && certifiedDataTransaction.ProcessData != null
                                && certifiedDataTransaction.ProcessData.PlainContent != null
                                && certifiedDataTransaction.ProcessDataType != null
                                && certifiedDataTransaction.ProcessDataType.AsEnum == CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.General.AoProcessDataType.Kassenbeleg
                                && certifiedDataTransaction.OperationType != CytaNex.LogMessages.Helper.OperationType.StartTransaction
                            )
                        {
                            ByteList msgData = new ByteList(certifiedDataTransaction.ProcessData.PlainContent);
                            if (msgData.Count > 0)
                            {
                                // The manufacturer comes from the content bytes, not from the
                                // message. Content that contains neither pattern is dropped.
                                Common_Journal.General.Enumerals.Manufacturer manufactor = GetManufacturerByPrefix(msgData);

                                if (manufactor != Common_Journal.General.Enumerals.Manufacturer.Unknown)
                                {
                                    // ExtractAsFiles later recovers the manufacturer by splitting
                                    // this key at '_' and comparing it case-insensitively with
                                    // "sampos" and "sam4s". Renaming the enum members would
                                    // therefore make the files unwritable.
                                    String serial = manufactor.ToString() + "_" + certifiedDataTransaction.ClientID;
                                    if (String.IsNullOrEmpty(serial))
                                    {
                                        continue;
                                    }
                                    // The first message of a client creates the entry. Later
                                    // messages with the same key are added to the same list in
                                    // log-message order.
                                    if (!rValue.ContainsKey(serial))
                                    {
                                        rValue.Add(serial, new ByteList());
                                    }
                                    ByteList datalist = rValue[serial];
                                    if (datalist == null)
                                    {
                                        datalist = new ByteList();
                                    }

                                    // The prefix is removed from a copy, so the stored
                                    // ProcessData stays as it is.
                                    RemoveManufacturerPrefix(msgData);
                                    datalist.Add(msgData);

                                }
                            }
                        }
                    }
                }
            }
            // The result is empty, not null, when pLogMessages is null or when no message passes
            // the filters.
            return rValue;
        }

        /// <summary>
        /// Removes both manufacturer patterns from one receipt's bytes through ByteList.Remove. A
        /// null list is ignored.
        /// </summary>
        private static void RemoveManufacturerPrefix(ByteList pData)
        {
            if (pData == null)
            {
                return;
            }
            pData.Remove(_ixnovikPrefix);
            pData.Remove(_ejallPrefix);
        }

        /// <summary>
        /// Writes each non-empty group as one file and returns the files that were written. A
        /// missing working folder throws ArgumentException before any message is read.
        /// </summary>
        private static Common_Journal.General.FileInfoList ExtractAsFiles(LogMessages pLogMessages, String pWorkingDir)
        {
            Common_Journal.General.FileInfoList rValue = new Common_Journal.General.FileInfoList();

            if (String.IsNullOrEmpty(pWorkingDir))
            {
                throw new ArgumentException("WorkingDir not set");
            }
            Dictionary<String, ByteList> values = ExtractAsByteList(pLogMessages);
            
            if (values != null)
            {
                foreach (KeyValuePair<String, ByteList> keyValuePair in values)
                {
                    String filename = keyValuePair.Key;
                    ByteList data = keyValuePair.Value;
                    if (data != null && data.Count >= 1)
                    {
                        // Takes the manufacturer from the key text before the first '_'.
                        Common_Journal.General.Enumerals.Manufacturer manufactor = GetManufacturerByPrefix(filename);
                        // Builds prefix, key and extension. For example, key "Sam4s_K1" becomes
                        // "EJALL_Sam4s_K1.dat" and "Sampos_K1" becomes "IXNOVIK_Sampos_K1.ej".
                        filename = GetFilenameBySerial(manufactor, filename);
                        if(manufactor == Common_Journal.General.Enumerals.Manufacturer.Sampos)
                        {
                            // Sampos files go into a model folder taken from the name: "ECR120" or
                            // "ECR220" if either appears in it, otherwise an empty folder name.
                            // Extract passes pWorkingDir ending in a backslash, so plain
                            // concatenation forms the path.
                            String model = GetModelFromSerial(filename) + "\\" + filename;
                            FileInfo thisFile = new FileInfo(pWorkingDir + model);
                            // Because the names come from data, a path that resolves outside the
                            // working folder makes the group be skipped, without an error.
                            if (!IsInsideDirectory(pWorkingDir, thisFile.FullName))
                            {
                                continue;
                            }
                            // The final location lies below a numbered folder that DirectoryHelper
                            // gives for the model folder, followed by a "0" folder. The result is
                            // checked again because it is a new path.
                            filename = Common_Journal.Helper.TSERepair.Helper.DirectoryHelper.GetNewNumberAsSubDir(thisFile.Directory.FullName) + "\\0\\" + filename;
                            if (!IsInsideDirectory(pWorkingDir, filename))
                            {
                                continue;
                            }
                            rValue.Add(WriteBytesToFile(filename, data));
                        }
                        else
                        {
                            // Other manufacturers write straight into the working folder, again
                            // only when the path stays inside it.
                            if (!String.IsNullOrEmpty(filename) && IsInsideDirectory(pWorkingDir, pWorkingDir + filename))
                            {
                                FileInfo fileInfo = WriteBytesToFile(pWorkingDir + filename, data);
                                rValue.Add(fileInfo);
                            }
                        }                        
                    }
                }
            }
            return rValue;
        }

        /// <summary>
        /// GetFullPath resolves ".." segments before the comparison, and the comparison ignores
        /// case. The added trailing separator stops a sibling folder from matching: with base
        /// "C:\work", the path "C:\work2\a" fails because "C:\work\" is not its start.
        /// </summary>
        private static bool IsInsideDirectory(String pBaseDir, String pPath)
        {
            String baseDir = Path.GetFullPath(pBaseDir);
            if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                baseDir += Path.DirectorySeparatorChar;
            }
            String fullPath = Path.GetFullPath(pPath);
            return fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Creates the parent folder when it is missing. File.WriteAllBytes replaces any existing
        /// file with the same name.
        /// </summary>
        private static FileInfo WriteBytesToFile(String pFileName, ByteList pBytes)
        {
            FileInfo info = new FileInfo(pFileName);
            if (info.Directory != null && !info.Directory.Exists)
            {
                Directory.CreateDirectory(info.Directory.FullName);
            }
            File.WriteAllBytes(pFileName, pBytes.ToArray());
            return info;
        }

        /// <summary>
        /// ECR120 is tested first, so a name containing both model codes yields "ECR120". A name
        /// with neither yields an empty string.
        /// </summary>
        private static string GetModelFromSerial(string pSerial)
        {
            if (pSerial.Contains("ECR120"))
            {
                return "ECR120";
            }
            else if (pSerial.Contains("ECR220"))
            {
                return "ECR220";
            }
            return "";
        }
        #endregion SeperateExtract

        /// <summary>
        /// Tries to get the manufactor from the serial-number
        /// </summary>
        /// <param name="pSerial"></param>
        /// <returns></returns>
        private static Common_Journal.General.Enumerals.Manufacturer GetManufacturerByPrefix(String pSerial)
        {
            // Only the text before the first '_' counts, and case is ignored. "sam4s_K1" gives
            // Sam4s, a name without '_' is compared as a whole, and null or empty gives Unknown.
            if (!String.IsNullOrEmpty(pSerial))
            {
                string prefix = pSerial.Split('_').First();
                if (!String.IsNullOrEmpty(prefix))
                {
                    if (prefix.ToLower() == "sampos")
                    {
                        return Common_Journal.General.Enumerals.Manufacturer.Sampos;
                    }
                    if (prefix.ToLower() == "sam4s")
                    {
                        return Common_Journal.General.Enumerals.Manufacturer.Sam4s;
                    }
                }
            }
            return Common_Journal.General.Enumerals.Manufacturer.Unknown;
        }

        /// <summary>
        /// The prefixes are searched anywhere in the data, not only at the start; IXNOVIK_ wins if
        /// both are there.
        /// </summary>
        private static Common_Journal.General.Enumerals.Manufacturer GetManufacturerByPrefix(ByteList pBytes)
        {
            // Null input gives Unknown.
            if (pBytes != null)
            {
                if (pBytes.Contains(_ixnovikPrefix))
                {
                    return Common_Journal.General.Enumerals.Manufacturer.Sampos;
                }
                else if (pBytes.Contains(_ejallPrefix))
                {
                    return Common_Journal.General.Enumerals.Manufacturer.Sam4s;
                }
            }
            return Common_Journal.General.Enumerals.Manufacturer.Unknown;
        }


        #region Extract

        /// <summary>
        /// Extracts and loads the data from a LogMessages
        /// </summary>
        /// <param name="pLogMessages"></param>
        /// <returns></returns>
        public static CashregisterJournalList Extract(LogMessages pLogMessages, string pWorkingDir)
        {
            // With no folder given, the shared temporary base from GetTempPath is used.
            if (String.IsNullOrEmpty(pWorkingDir))
            {
                pWorkingDir = GetTempPath();
            }

            // Journal files always go into a "Cashregister" subfolder, and the path ends in a
            // backslash, which ExtractAsFiles relies on when it appends file names.
            pWorkingDir += "\\Cashregister\\";

            // The subfolder is deleted with all its contents on every call, so files from earlier
            // runs are never loaded. Nothing else should be kept there.
            if (Directory.Exists(pWorkingDir))
            {
                Directory.Delete(pWorkingDir, true);
            }
            Directory.CreateDirectory(pWorkingDir);

            CashregisterJournalList rValue = new CashregisterJournalList();

            Common_Journal.General.FileInfoList files = ExtractAsFiles(pLogMessages, pWorkingDir);

            GeneralJournalLoader loader = new GeneralJournalLoader();
            // Only models that are ACashregisterJournalModel are returned. Other model types
            // produced by the loader are dropped, and a null result gives an empty list.
            AJournalDataModelList models = loader.LoadFromFiles(files, false, false);
            if (models != null)
            {
                foreach (AJournalDataModel model in models)
                {
                    ACashregisterJournalModel jModel = model as ACashregisterJournalModel;
                    if (jModel != null)
                    {
                        rValue.Add(jModel);
                    }
                }
            }

            return rValue;
        }

        /// <summary>
        /// Deletes the temporary base folder with everything in it and creates it again empty.
        /// </summary>
        private static void FlushTemporaryPath()
        {
            String tmp = GetTempPath();
            if (Directory.Exists(tmp))
            {
                Directory.Delete(tmp, true);
            }
            Directory.CreateDirectory(tmp);
        }

        private static String GetTempPath()
        {
            // Common temporary base used by Extract when the caller gives no working folder.
            return Path.GetTempPath() + "\\ExtractedJournals\\";
        }

        #endregion Extract

        #region Helperfunctions


        /// <summary>
        /// An empty serial gives only the prefix, with no extension. Unknown or any other
        /// manufacturer throws NotImplementedException. ExtractAsFiles never reaches that case,
        /// because its keys are made only for recognised manufacturers.
        /// </summary>
        private static string GetFilenameBySerial(Common_Journal.General.Enumerals.Manufacturer pManufacturer, String pSerial)
        {
            String filename = "";
            switch (pManufacturer)
            {
                case Common_Journal.General.Enumerals.Manufacturer.Sam4s:
                    filename += "EJALL_";
                    if (!String.IsNullOrEmpty(pSerial))
                    {
                        filename += pSerial + ".dat";
                    }
                    break;
                case Common_Journal.General.Enumerals.Manufacturer.Sampos:
                    filename += "IXNOVIK_";
                    if (!String.IsNullOrEmpty(pSerial))
                    {
                        filename += pSerial + ".ej";
                    }
                    break;
                default:
                    throw new NotImplementedException();
            }
            return filename;
        }

        /// <summary>
        /// Has no Unknown result: anything without "ECR120" counts as Sam4s. A null serial throws
        /// on Contains.
        /// </summary>
        private static Common_Journal.General.Enumerals.Manufacturer GetManufacturerBySerial(String pSerial)
        {
            if (pSerial.Contains("ECR120"))
            {
                return Common_Journal.General.Enumerals.Manufacturer.Sampos;
            }

            return Common_Journal.General.Enumerals.Manufacturer.Sam4s;
        }
        #endregion Helperfunctions

        /// <summary>
        /// Runs once before the class is first used and fills both patterns, each six bytes long.
        /// After that the fields are never changed.
        /// </summary>
        static CashregisterJournalExtractor()
        {
            ByteList ixnovikPrefix = new ByteList(); //45 58 52 45 44 5F: IXNOVIK_
            ixnovikPrefix.Add((Byte)'E');
            ixnovikPrefix.Add((Byte)'X');
            ixnovikPrefix.Add((Byte)'R');
            ixnovikPrefix.Add((Byte)'E');
            ixnovikPrefix.Add((Byte)'D');
            ixnovikPrefix.Add((Byte)'_');
            _ixnovikPrefix = ixnovikPrefix;

            ByteList ejallPrefix = new ByteList(); //45 4A 41 4C 4C 5F: EJALL_
            ejallPrefix.Add((Byte)'E');
            ejallPrefix.Add((Byte)'J');
            ejallPrefix.Add((Byte)'A');
            ejallPrefix.Add((Byte)'L');
            ejallPrefix.Add((Byte)'L');
            ejallPrefix.Add((Byte)'_');

            _ejallPrefix = ejallPrefix;
        }
    }
}
