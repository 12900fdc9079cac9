/*
 * Describes one transaction row for export, together with its list type. Most members are plain
 * auto-properties. Start and end times are set as DateTime values, and each setter also writes
 * text date and time fields. Those text fields have private setters, so the DateTime setters are
 * the only way to change them. The DateTime properties carry IgnoreDataMember, which keeps them
 * out of serializers that honour that attribute.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Common_Journal.General.ISO;
using Common_Journal.General.TORREVAN;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Lines.Rows;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Transactions.Rows
{
    public class TransactionRow : AIDEADescriptionRow
    {
        /// <summary>
        /// Backing field of DateTimeEnd, despite the name.
        /// </summary>
        DateTime mDateTime;

        /// <summary>
        /// Backing field of DateTimeStart.
        /// </summary>
        DateTime mDateTimeStart;

        /// <summary>
        /// This is long, while TransactionsVatRow.Z_NR, SubItemRow.Z_NR and StammOrteRow.Z_NR are
        /// int.
        /// </summary>
        public long Z_NR { get; set; }

        public long BON_NR { get; set; }

        public string AKO_BONTYP { get; set; }

        public string Z_KASSE_ID { get; set; }

        public string ABCHLUSSTERMINAL_ID
        {
            get;
            set;
        }

        public string BESCHREIBUNG { get; set; }

        public string BON_STORNO { get; set; }

        /// <summary>
        /// Named SEQUENZNUMMER here, while the line and VAT rows call the matching field SEQNUMMER.
        /// </summary>
        public long SEQUENZNUMMER
        {
            get;
            set;
        }

        /// <summary>
        /// Datum, an dem der Geschäftsvorfall durchgeführt wurde.
        /// </summary>
        [IgnoreDataMember]
        public DateTime DateTimeStart
        {
            get
            {
                // Returns the stored value, which can disagree with BON_START_DATUM and
                // BON_START_ZEIT after a default value is assigned, as the setter shows.
                return this.mDateTimeStart;
            }
            set
            {
                this.mDateTimeStart = value;

                // new DateTime() equals DateTime.MinValue, so an unset value is not formatted. The
                // text fields then keep their old content: null on a fresh row, or an earlier
                // start if the property is reset.
                if (value != new DateTime())
                {
                    // Fixed formats, so the same DateTime gives "05.03.2024" and "14:05:59" on
                    // every machine, whatever its culture.
                    this.BON_START_DATUM = value.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture);
                    this.BON_START_ZEIT = value.ToString("HH:mm:ss", CultureInfo.InvariantCulture);
                }
            }
        }

        public string BON_START_DATUM
        {
            get;
            // Written only by the DateTimeStart setter, so this is null or a dd.MM.yyyy string
            // from the last non-default start.
            private set;
        }

        public string BON_START_ZEIT
        {
            get;
            // Written only by the DateTimeStart setter. HH is the 24-hour clock, so 11:07:05 PM
            // becomes "23:07:05"; fractions of a second are dropped.
            private set;
        }

        /// <summary>
        /// DateTime of this step/transaction.
        /// </summary>
        [IgnoreDataMember]
        public DateTime DateTimeEnd
        {
            get
            {
                return this.mDateTime;
            }
            set
            {
                this.mDateTime = value;

                // Same rule as DateTimeStart: a default value updates the backing field but leaves
                // BON_ENDE_DATUM and BON_ENDE_ZEIT as they were.
                if (value != new DateTime())
                {
                    this.BON_ENDE_DATUM = value.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture);
                    this.BON_ENDE_ZEIT = value.ToString("HH:mm:ss", CultureInfo.InvariantCulture);
                }
            }
        }

        public string BON_ENDE_DATUM
        {
            get;
            // Only the DateTimeEnd setter writes this.
            private set;
        }

        public string BON_ENDE_ZEIT
        {
            get;
            private set;
        }

        public string BEDIENER_ID { get; set; }

        public string BEDIENER_NAME { get; set; }

        /// <summary>
        /// Sum SELLING PRICE of this position. (SELLING-PRICE: Retail price or the price the salesman inputted)
        /// </summary>
        public decimal UMS_BRUTTO
        {
            // Plain auto-property. Nothing here keeps it in step with the rows of the lines table.
            get;
            set;
        }

        public string KUNDE_NAME { get; set; }

        public string KUNDE_ID { get; set; }

        public BuyerType KUNDE_TYP
        {
            get;
            set;
        }

        public string KUNDE_STRASSE
        {
            get;
            set;
        }

        public string KUNDE_PLZ
        {
            get;
            set;
        }

        public string KUNDE_ORT
        {
            get;
            set;
        }

        public string KUNDE_LAND
        {
            get;
            set;
        }

        public string KUNDE_USTID
        {
            get;
            set;
        }

        public string NOTIZ { get; set; }

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="pOwner"></param>
        public TransactionRow(AIDEADescriptionTable pOwner)
            : base(pOwner)
        { }
    }

    /// <summary>
    /// List of transaction rows; it adds no members beyond List.
    /// </summary>
    public class TransactionRows : List<TransactionRow>
    { }
}
