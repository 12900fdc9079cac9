/*
 * Finds a device serial from the sources in this order. A non-empty serial on the journal's last
 * TSE info is returned as is. Otherwise the serial from the journal file names is used, or else
 * the files' ID, keeping only letters and digits.
 */
using Common_Journal.Helper.JournalLoader;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.General.Interpreter.JournalMetadata;
using Common_Journal.JournalModels.General.Interpreter.JournalMetadata.Producer;

namespace Common_Journal.Helper.Determination
{
    public static class SerialDetermination
    {
        public static string TryDetermineSerial(JournalFiles pJournalFiles, AJournalDataModel pJournal)
        {
            // pJournal must not be null. pJournalFiles may be null, in which case only the TSE
            // serial can be found and the result is otherwise empty.
            TSEInfo lTseInfo = pJournal.GetLastTSEInfo();
            if (lTseInfo != null)
            {
                if (!string.IsNullOrEmpty(lTseInfo.Serial))
                    return lTseInfo.Serial;
            }

            string lSerial = pJournalFiles?.TryGetSerialFromJournalName();

            // if no pattern exists try to get the serial from data
            if (string.IsNullOrEmpty(lSerial) && pJournalFiles != null)
            {
                lSerial = pJournalFiles.ID;
            }

            string lSerialParsed = "";
            if (!string.IsNullOrEmpty(lSerial))
            {
                // Characters that are neither letters nor digits are dropped, so "AB-12 34" gives
                // "AB1234".
                foreach (char lChar in lSerial)
                {
                    if (char.IsLetter(lChar) || char.IsNumber(lChar))
                    {
                        lSerialParsed += lChar.ToString();
                    }
                }
            }

            return lSerialParsed;
        }
    }
}
