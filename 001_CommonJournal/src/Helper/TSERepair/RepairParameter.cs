/*
 * Plain options object for a TSE repair run: the target drive, switches for fixing, ignoring
 * checks, TSE access, reporting, archiving and an external tool, a journal mode, and a client ID
 * string.
 */
namespace Common_Journal.Helper.TSERepair
{
    public class RepairParameter
    {
        public string DriveLetter { get; set; }

        public bool ExperimentalMode_Fix { get; set; }

        public bool Fix { get; set; }

        public JournalMode JournalMode { get; set; }

        public bool IgnoreBackupFailed { get; set; }

        public bool IgnoreTSEType { get; set; }

        public bool AccessTSE { get; set; }

        public bool GenerateReport { get; set; }

        public bool Archive { get; set; }

        public string MaybeClientID { get; set; }

        public bool UseExternalSwissbitTool { get; set; }
    }
}
