/*
 * Finds a cash register serial for a repair from several sources that depend on JournalMode. For
 * IXNOVIK the sources are folder names under ECR120. For EJALL they are producer data read from
 * EJALL_ files. The journal model's data producer and receipt verification text are the remaining
 * sources. CanBeSerial is the shared filter, and its length and character rules change with the
 * mode. A source that finds nothing returns null or an empty list, and the callers fall through to
 * the next source.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using CytaNex.IF;
using Common_Journal.General;
using Common_Journal.General.Enumerals;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.Interpreter.JournalMetadata.Producer;

namespace Common_Journal.Helper.TSERepair.RepairChain.Journal.Helper
{
    public static class CashregisterSerialDeterminationHelper
    {
        /// <summary>
        /// Order of sources: the drive-based list, used only when it holds exactly one entry; then
        /// the journal's producer serial; then the interpreted journal when the producer gave
        /// nothing. pJournal must be non-null when it gets that far, because it is interpreted.
        /// </summary>
        public static string GetCashregisterSerial(RepairParameter pPara, P1P2BasedModel pJournal)
        {
            if (pPara == null)
            {
                throw new ArgumentNullException();
            }

            List<string> serials = new List<string>();
            if (pPara.JournalMode == JournalMode.IXNOVIK)
            {
                serials = GetSamposSerialsFromDrive(pPara);
            }

            if (pPara.JournalMode == JournalMode.EJALL)
            {
                serials = GetSerialFromEJALLFilenames(pPara);
            }

            // An empty list or several candidates count as unresolved, and the next source is
            // tried.
            if (serials != null && serials.Count == 1)
            {
                return serials[0];
            }

            string serialNumber = GetSerialFromJournalProducer(pPara, pJournal);
            if (!string.IsNullOrEmpty(serialNumber))
            {
                if (CanBeSerial(serialNumber, pPara))
                {
                    return serialNumber;
                }
            }

            if (string.IsNullOrEmpty(serialNumber))
            {
                return GetSerialFromInterpretedJournal(pPara, pJournal);
            }
            //wir haben nur den Kasenschubladentyp oder eine nicht ganze Seriennummer
            return null;
        }

        /// <summary>
        /// Interprets the whole journal, then returns the ClientID of the first
        /// ReceiptVerificationText record whose text converts to transaction data. That ClientID is
        /// not passed through CanBeSerial.
        /// </summary>
        private static string GetSerialFromInterpretedJournal(RepairParameter pPara, P1P2BasedModel pJournal)
        {
            InterpretationParameter interpretationParameter = new InterpretationParameter();
            pJournal.Interpret(interpretationParameter);
            //ReceiptVerificationText suchen
            foreach (var ExtraDataRecord in pJournal.RecordList.GetRecordsByContentType(Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum.P2ContentType.ReceiptVerificationText))
            {
                if (ExtraDataRecord != null && ExtraDataRecord.Content != null)
                {
                    string receiptText = ExtraDataRecord.Content.GetContentAsString(0);
                    if (!string.IsNullOrEmpty(receiptText))
                    {
                        var result = VerificationTextConverter.Convert(receiptText);
                        if (result != null)
                        {
                            var tan = result.GetTransactionData();
                            if (tan != null)
                            {
                                return tan.ClientID;
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// For IXNOVIK, exactly one subfolder under ECR120 is required; anything else throws
        /// NotImplementedException.
        /// </summary>
        public static string GetCashregisterSerial(RepairParameter pPara, FileInfo pJournalFile)
        {
            if (pPara == null)
            {
                throw new ArgumentNullException();
            }

            List<string> serials = new List<string>();
            if (pPara.JournalMode == JournalMode.IXNOVIK)
            {
                serials = GetSamposSerialsFromDrive(pPara);
            }

            // For EJALL the serial comes from the producer data of the given file alone.
            if (pPara.JournalMode == JournalMode.EJALL)
            {
                string serial = GetSerialFromJournalFile(pJournalFile, pPara);
                if (CanBeSerial(serial, pPara))
                {
                    return serial;
                }
            }
            // Only IXNOVIK fills this list, so for EJALL this check never matches.
            if (serials != null && serials.Count == 1)
            {
                return serials[0];
            }
            if (pPara.JournalMode == JournalMode.IXNOVIK)
            {
                //hier kommt man wenn man IXNOVIK reinzieht von einem AA, dauert aber mit dem gut 1/2 stunde
                //bis man weiss welche Serialnummer der ECR hat
                //deshalb erstmal raus
                throw new NotImplementedException();
            }
            // Reached only for modes other than IXNOVIK and EJALL, or after an EJALL serial was
            // rejected. In the EJALL case this returns null again.
            return GetSerialFromJournalFile(pJournalFile, pPara);
        }

        /// <summary>
        /// Removes every occurrence of each ECRModel enum name anywhere in the string, not only at
        /// its start. pResult must not be null, because Contains is called on it.
        /// </summary>
        public static string RemoveModelPrefix(string pResult)
        {
            foreach (string s in Enum.GetNames(typeof(ECRModel)))
            {
                if (pResult.Contains(s))
                {
                    pResult = pResult.Replace(s, "");
                }
            }
            return pResult;
        }

        /// <summary>
        /// Loads just this one file into an EJAll model and reads its data producer. The result is
        /// null unless the producer is a RegisterInfo whose Serial passes CanBeSerial.
        /// </summary>
        private static string GetSerialFromJournalFile(FileInfo pJournalFile, RepairParameter pPara)
        {
            EJAll ejallJournal = new EJAll();
            ejallJournal.SetFiles(
                new FileInfoList() { pJournalFile }, true);
            RegisterInfo producer = ejallJournal.GetDataProducer() as RegisterInfo;
            if (producer != null)
            {
                if (CanBeSerial(producer.Serial, pPara))
                {
                    return producer.Serial;
                }
            }
            return null;
        }

        /// <summary>
        /// Collects one serial per EJALL_ file at the drive root and keeps duplicates. Two files
        /// with the same serial therefore give a count of 2, and GetCashregisterSerial then does
        /// not use the list.
        /// </summary>
        private static List<string> GetSerialFromEJALLFilenames(RepairParameter pPara)
        {
            if (pPara == null)
            {
                throw new ArgumentNullException();
            }
            List<string> result = new List<string>();
            var sam4sFiles = FileHelper.GetSam4SFiles(pPara.DriveLetter);
            if (sam4sFiles != null)
            {
                foreach (FileInfo file in sam4sFiles)
                {
                    if (file != null)
                    {
                        string serial = GetSerialFromJournalFile(file, pPara);
                        if (CanBeSerial(serial, pPara))
                        {
                            result.Add(serial);
                        }
                    }
                }

            }
            return result;
        }

        /// <summary>
        /// Returns the producer serial only if it passes CanBeSerial, so a non-null result is
        /// always a valid candidate.
        /// </summary>
        private static string GetSerialFromJournalProducer(RepairParameter pPara, P1P2BasedModel pJournal)
        {
            if (pJournal != null)
            {
                RegisterInfo producer = pJournal.GetDataProducer() as RegisterInfo;
                if (producer != null)
                {
                    if (!string.IsNullOrEmpty(producer.Serial))
                    {
                        var serialNumber = producer.Serial;
                        if (CanBeSerial(serialNumber, pPara))
                        {
                            return serialNumber;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// EJALL serials must be 11 to 19 letters or digits. IXNOVIK serials only need a length of 8
        /// or more. Any other mode accepts nothing.
        /// </summary>
        private static bool CanBeSerial(string pSerialECR, RepairParameter pPara)
        {
            if (pPara == null)
            {
                throw new ArgumentNullException();
            }
            if (string.IsNullOrEmpty(pSerialECR))
            {
                return false;
            }

            if (pPara.JournalMode == JournalMode.EJALL)
            {
                var length = pSerialECR.Length;
                if (length >= 11 && length <= 19)
                {
                    // Example: "ABC-1234567" has length 11 but is rejected because of the hyphen.
                    // Char.IsLetterOrDigit also accepts non-ASCII letters.
                    if (OnlyDigitsAndChars(pSerialECR))
                    {
                        return true;
                    }
                    return false;
                }
                return false;
            }

            if (pPara.JournalMode == JournalMode.IXNOVIK)
            {
                if (pSerialECR.Length >= 8)
                {
                    return true;
                }
                return false;
            }
            return false;
        }

        private static bool OnlyDigitsAndChars(string pSerialECR)
        {
            if (string.IsNullOrEmpty(pSerialECR))
            {
                return false;
            }
            foreach (char c in pSerialECR)
            {
                if (!Char.IsLetterOrDigit(c))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Each direct subfolder name under ECR120 counts as one candidate serial. DriveLetter is
        /// joined to "ECR120" with no separator, so it must end with one, as in "E:\". A missing
        /// folder gives an empty list.
        /// </summary>
        private static List<string> GetSamposSerialsFromDrive(RepairParameter pPara)
        {
            if (pPara == null)
            {
                throw new ArgumentNullException();
            }
            List<string> result = new List<string>();
            string directory = pPara.DriveLetter + "ECR120";
            if (!Directory.Exists(directory))
            {
                return result;
            }
            string[] subdirs = Directory.GetDirectories(directory);
            foreach (var subdir in subdirs)
            {
                if (subdir != null)
                {
                    DirectoryInfo info = new DirectoryInfo(subdir);
                    result.Add(info.Name);
                }
            }
            return result;
        }
    }
}
