/*
 * Describes one sub-position row and its list type, the rows held by the Subitems table.
 * Z_KASSE_ID, Z_NR, SEQNUMMER and POS_ZEILE share names with fields of LineRow. Several of them
 * use narrower types here. All members are plain auto-properties, so nothing checks or fills a
 * value. Unset numbers export as 0 and unset strings as null.
 */
using System.Collections.Generic;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Subitems.Rows
{
    /// <summary>
    /// Each public property becomes a column, because Subitems derives its column list from this
    /// type.
    /// </summary>
    public class SubItemRow : AIDEADescriptionRow
    {
        #region [ Constructors ]

        /// <summary>
        ///     Default constructor
        /// </summary>
        /// <param name="pOwner"></param>
        public SubItemRow(AIDEADescriptionTable pOwner)
            : base(pOwner)
        {
        }

        #endregion

        public string Z_KASSE_ID
        {
            get;
            set;
        }

        public int Z_NR
        {
            get;
            set;
        }

        /// <summary>
        /// This is int, while LineRow.SEQNUMMER is long. Comparing the two widens this value, and
        /// copying from LineRow needs an explicit cast.
        /// </summary>
        public int SEQNUMMER
        {
            get;
            set;
        }

        public int POS_ZEILE
        {
            get;
            set;
        }

        public string ART_NR
        {
            get;
            set;
        }

        public string GTIN
        {
            get;
            set;
        }

        public string NAME
        {
            get;
            set;
        }

        /// <summary>
        /// Unlike Lines.AddRow, nothing here turns a zero quantity into 1, so an unset MENGE
        /// exports as 0.
        /// </summary>
        public decimal MENGE
        {
            get;
            set;
        }

        public decimal FAKTOR
        {
            get;
            set;
        }

        public string EINHEIT
        {
            get;
            set;
        }

        /// <summary>
        /// This is int, while LineRow.WARENGR_ID is long.
        /// </summary>
        public int WARENGR_ID
        {
            get;
            set;
        }

        public string WARENGR
        {
            get;
            set;
        }

        /// <summary>
        /// Vat Amount of this position in %/100%.
        /// </summary>
        public decimal UST_SCHL_BASISPREIS
        {
            get;
            set;
        }

        /// <summary>
        /// Basispreis des Artikels inkl. Umsatzsteuer (nur Betrag in EUR).
        /// </summary>
        public decimal UST_BR_BASISPREIS
        {
            get;
            set;
        }

        /// <summary>
        /// Gross-price including tax.
        /// </summary>
        public decimal UST_NE_BASISPREIS
        {
            get;
            set;
        }

        /// <summary>
        /// Vat-amount as SUM (e.g. 19&#37;).
        /// </summary>
        public decimal UST_BASISPREIS
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Subitems.Rows returns this list, which CsvSerializer writes out row by row.
    /// </summary>
    public class SubItemRows : List<SubItemRow>
    {
    }
}
