using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.LinesVat.Rows
{
    /// <summary>
    /// Line-level VAT split, keyed by SEQNUMMER and POS_ZEILE. BRUTTO should equal NETTO + UST,
    /// e.g. 5.95 = 5.00 + 0.95.
    /// </summary>
    public class LinesVatRow : AIDEADescriptionRow
    {
        #region [ Constructors ]

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="pOwner"></param>
        public LinesVatRow(AIDEADescriptionTable pOwner)
            : base(pOwner)
        {
        }

        #endregion

        #region [ Properties ]

        /// <summary>
        /// Transaction's SEQNUMMER.
        /// </summary>
        public long SEQNUMMER
        {
            get;
            set;
        }

        /// <summary>
        /// Position line within a transaction. Starting with 1.
        /// </summary>
        public int POS_ZEILE
        {
            // Declared as int, while LineRow.POS_ZEILE is long.
            get;
            set;
        }

        /// <summary>
        /// VAT-Type as int
        /// </summary>
        public int UST_SCHLUESSEL
        {
            // Passed through as an int key.
            get;
            set;
        }

        /// <summary>
        /// Gross vat for this position
        /// </summary>
        public decimal BRUTTO
        {
            get;
            set;
        }

        /// <summary>
        /// Net vat for this position
        /// </summary>
        public decimal NETTO
        {
            get;
            set;
        }
        
        /// <summary>
        /// Vat-amount (calculated).
        /// </summary>
        public decimal UST
        {
            // Stored as given, so consistency with BRUTTO and NETTO depends on the caller.
            get;
            set;
        }

        /// <summary>
        /// This value uniquely identifies an Kasse.
        /// </summary>
        public string Z_KASSE_ID
        {
            get;
            set;
        }

        /// <summary>
        /// This number identifies a "Z-Bon". On this Z-Bon all Z_NR today are put together.
        /// </summary>
        public int Z_NR
        {
            // Declared as int, while LineRow.Z_NR is long.
            get;
            set;
        }

        #endregion
    }

    /// <summary>
    ///     A list of Vat for a line
    /// </summary>
    public class LinesVatRows : List<LinesVatRow>
    {
    }
}
