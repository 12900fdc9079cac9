using System.Collections.Generic;
using Common_Journal.General.ISO;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Locations.Rows
{
    /// <summary>
    /// Location row. Unlike the other rows here, it derives from ADSFinVKRow.
    /// </summary>
    public class StammOrteRow : ADSFinVKRow
    {
        #region [ Constructors ]

        /// <summary>
        ///     Default constructor
        /// </summary>
        /// <param name="pOwner"></param>
        public StammOrteRow(AIDEADescriptionTable pOwner)
            : base(pOwner)
        {
        }

        #endregion

        #region [ Properties ]

        /// <summary>
        /// Name of location, store or whatever.
        /// Is prefilled with the value in XML-Element "/.../Allgemein/CLIENT/Name/text()".
        /// Code indexHelper may modify this.
        /// </summary>
        public string LOC_NAME
        {
            get;
            set;
        }

        /// <summary>
        /// Prefilled by CashBox-Code. Code indexHelper may modify this.
        /// </summary>
        public string LOC_STRASSE
        {
            get;
            set;
        }

        /// <summary>
        /// Prefilled by CashBox-Code. Code indexHelper may modify this.
        /// </summary>
        public string LOC_PLZ
        {
            get;
            set;
        }

        /// <summary>
        /// Prefilled by CashBox-Code. Code indexHelper may modify this.
        /// </summary>
        public string LOC_ORT
        {
            get;
            set;
        }

        /// <summary>
        ///     Prefilled by CashBox-Code. Code indexHelper may modify this.
        /// </summary>
        public CountryCode LOC_LAND
        {
            // An enum value, written by name in the CSV.
            get;
            set;
        }

        /// <summary>
        /// Prefilled by CashBox-Code. Code indexHelper may modify this.
        /// </summary>
        public string LOC_USTID
        {
            get;
            set;
        }

        /// <summary>
        /// This number identifies a "Z-Bon". On this Z-Bon all Z_NR today are put together.
        /// </summary>
        public int Z_NR
        {
            // Declared as int, while TransactionRow uses long.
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
		#endregion
    }

    /// <summary>
    ///     Liste von Orten. Mindestens ein Datensatz ist vorgeschrieben
    /// </summary>
    public class LocationRows : List<StammOrteRow>
    {
    }
}
