using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Lines.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.MDTD;
using System;
using System.Collections.Generic;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Lines.Rows
{
    /// <summary>
    /// One sales line, identified by SEQNUMMER and POS_ZEILE within Z_NR.
    /// </summary>
    public class LineRow : AIDEADescriptionRow
    {
        #region [ Constructors ]

        /// <summary>
        /// Ownerless constructor that passes null as the owner, so callers can build a row before
        /// it belongs to a table.
        /// </summary>
        public LineRow() : base(null)
        { }

        /// <summary>
        ///     Default constructor
        /// </summary>
        /// <param name="pOwner"></param>
        public LineRow(AIDEADescriptionTable pOwner)
            : base(pOwner)
        {}

        #endregion

        #region [ Properties ]

        /// <summary>
        /// This number identifies a "Z-Bon". On this Z-Bon all Z_NR today are put together.
        /// </summary>
        public long Z_NR 
        { 
            get;
            set;
        }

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
        public long POS_ZEILE
        {
            get;
            set;
        }

        /// <summary>
        /// External number, extracted from the bar-/qr-code on the voucher.
        /// </summary>
        public string EXT_NUMMER
        {
            get;
            set;
        }

        /// <summary>
        /// Is this a voucher position, the identifying number is here.
        /// </summary>
        public string GUTSCHEIN_NR
        {
            get;
            set;
        }

        /// <summary>
        /// Generic description of the position. Be aware of an issue with facutra-article-numbers!
        /// </summary>
        public string TEXT
        {
            get;
            set;
        }

        /// <summary>
        /// This value uniquely identifies an Kasse.
        /// </summary>
        public string POS_KASSE_ID
        {
            get;
            set;
        }

        /// <summary>
        /// Where does this terminal physically store it's transactions?
        /// </summary>
        public string POS_TERMINAL_ID
        {
            get;
            set;
        }

        /// <summary>
        /// In case this is a voucher, this is the type.
        /// </summary>
        public GVTyp GVTYP
        {
            // An enum, exported by name.
            get;
            set;
        }

        /// <summary>
        /// Redundant information if this is a voucher transation
        /// </summary>
        public string GVNAME
        {
            get;
            set;
        }

        /// <summary>
        /// Non-Fiscal transaction ("Interne Buchung")
        /// </summary>
        public string INHOUSE
        {
            get;
            set;
        }

        /// <summary>
        /// Marks an existent BON-STORNO.
        /// </summary>
        public string P_STORNO
        {
            get;
            set;
        }

        /// <summary>
        /// This number identifies an agent.
        /// </summary>
        public int AGENTUR_ID
        {
            // Zero, the int default, is exported when no agent is set.
            get;
            set;
        }

        /// <summary>
        /// References the original POS-TAB-ID (the TAB-ID, where this position was produced)
        /// </summary>
        public string REFERENZ_KASSE_NR
        {
            get;
            set;
        }

        /// <summary>
        /// References the original POS-STICHTAG.
        /// </summary>
        public string REFERENZ_DATUM
        {
            get;
            set;
        }

        /// <summary>
        /// References the original POS-ZEIT (format HH:MM:SS *24h*).
        /// </summary>
        public string REFERENZ_ZEIT
        {
            get;
            set;
        }

        /// <summary>
        /// References the original POS-BELEGNR.
        /// </summary>
        public string REFERENZ_SEQ_NR
        {
            get;
            set;
        }

        /// <summary>
        /// This is an internal number. Can also be an EAN, if pos-barcode-typ == EAN.
        /// </summary>
        public string ART_NR
        {
            get;
            set;
        }

        /// <summary>
        /// always commercial european article numbers (EAN)
        /// </summary>
        public string GTIN
        {
            get;
            set;
        }

        /// <summary>
        /// If this is voucher and GV_VERWENDUNGSTYP == "Geschlossene GV" then number is always 1.0.
        /// </summary>
        public decimal MENGE
        {
            // AddRow turns 0 into 1. Rows added straight to Rows keep 0.
            get;
            set;
        }

        /// <summary>
        /// Group of the item.
        /// </summary>
        public long WARENGR_ID
        {
            get;
            set;
        }

        /// <summary>
        /// Name of the group of the item.
        /// </summary>
        public string WARENGR
        {
            get;
            set;
        }

        /// <summary>
        /// Factor with which "MENGE" was calculated into basic-unit (e.g. gram, kilo gram, liter, ...).
        /// E.g. for POS_EINHEIT=="kg" -> FAKTOR = 1000.
        /// </summary>
        public decimal FAKTOR
        {
            // Example: 1.5 kg with FAKTOR 1000 gives 1500 in the base unit.
            get;
            set;
        }

        /// <summary>
        /// String with quantity-unit, only if known and only if "MENGE" was multiplied by "FAKTOR" so that
        ///  it is expressed in a basic-unit of the quantity-unit (e.g. gram, kilo gram, liter, ...).
        /// If not set, no conclusion is possible.
        /// Normally the precondition is UMS_AKTION_ID != null.
        /// </summary>
        public string EINHEIT
        {
            get;
            set;
        }

        /// <summary>
        /// Gross amount of this position.
        /// </summary>
        public decimal STK_BRUTTO
        {
            // Gross price per unit. GetTotalSum multiplies it by MENGE.
            get;
            set;
        }
        #endregion
    }


    /// <summary>
    /// List of lines with helpers to filter and sum them.
    /// </summary>
    public class LineRows : List<LineRow>
    {
        /// <summary>
        /// Linear scan that returns a new list, which is empty if nothing matches. The rows
        /// themselves are shared, not copied.
        /// </summary>
        public LineRows GetByTransactionID(long pSequenceID)
        {
            LineRows result = new LineRows();
            foreach (LineRow line in this)
            {
                if (line.SEQNUMMER == pSequenceID)
                {
                    result.Add(line);
                }
            }
            return result;
        }

        /// <summary>
        /// Sum of MENGE × STK_BRUTTO, e.g. 2 × 3.50 + 1 × 1.20 = 8.20. An empty list gives 0.
        /// </summary>
        public decimal GetTotalSum()
        {
            decimal result = 0;
            foreach (LineRow lineRow in this)
            {
                result += lineRow.MENGE * lineRow.STK_BRUTTO;
            }
            return result;
        }
    }
}
