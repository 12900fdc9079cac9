using System.Collections.Generic;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Slaves.Rows
{
    /// <summary>
    /// Plain list of terminal rows used by the Slaves table.
    /// </summary>
    public class SlaveRows : List<StammTerminalRow>
    {

    }

    /// <summary>
    /// One terminal of the closing. All columns are free text and are exported as given.
    /// </summary>
    public class StammTerminalRow : AIDEADescriptionRow
    {
        #region [ Constructors ]

        /// <summary>
        ///     Default constructor
        /// </summary>
        /// <param name="pOwner"></param>
        public StammTerminalRow(AIDEADescriptionTable pOwner)
            : base(pOwner)
        {
        }

        #endregion

        /// <summary>
        /// The upper limit is the terminals TAB-IDs, which can handle max. 100 slaves per terminal.
        /// </summary>
        public string TERMINAL_ID
        {
            // Free-text identifier. Its length and format are not checked here.
            get;
            set;
        }

        /// <summary>
        /// Where does this terminal physically store it's transactions?
        /// </summary>
        public string TERMINAL_BRAND
        {
            get;
            set;
        }

        public string TERMINAL_MODELL
        {
            get;
            set;
        }

        public string TERMINAL_SERIENNR
        {
            get;
            set;
        }

        public string TERMINAL_SOFTWARE_BRAND
        {
            get;
            set;
        }

        /// <summary>
        /// Software version of the terminal, exported as text.
        /// </summary>
        public string TERMINAL_VERSION
        {
            get;
            set;
        }
    }
}
