/*
 * A Stamm_USt row holding a VAT key, its rate as text and a description, with a copy constructor
 * used to clone template rows.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using CsvHelper.Configuration.Attributes;
using System;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Ust.Rows
{
    public class Stamm_UstRow : ADSFinVKRow
    {
        #region Public Constructors

        public Stamm_UstRow(AIDEADescriptionTable pOwner) : base(pOwner)
        {

        }
        /// <summary>
        /// The copy takes the owner, the three VAT fields, Z_KASSE_ID and Z_NR from pOther.
        /// Z_ERSTELLUNG is not copied, so callers that need it set it afterwards, as
        /// DefineAllRowsByCPC does.
        /// </summary>
        public Stamm_UstRow(Stamm_UstRow pOther) : base(pOther.Owner)
        {
            if (pOther == null)
            {
                return;
            }

            this.UST_BESCHR = pOther.UST_BESCHR;
            this.UST_SATZ = pOther.UST_SATZ;
            this.Z_KASSE_ID = pOther.Z_KASSE_ID;
            this.Z_NR = pOther.Z_NR;

            this.UST_SCHLUESSEL = pOther.UST_SCHLUESSEL;

        }

        #endregion

        #region CSV Info


        /// <summary>
        /// An integer key; the table description reserves keys from 1000 upward for special VAT
        /// cases.
        /// </summary>
        [Index(3)]
        public int UST_SCHLUESSEL
        {
            get;
            set;
        }

        [Index(4)]
        public string UST_SATZ
        {
            get;
            set;
        }

        [Index(5)]
        public string UST_BESCHR
        {
            get;
            set;
        }

        #endregion
    }
}
