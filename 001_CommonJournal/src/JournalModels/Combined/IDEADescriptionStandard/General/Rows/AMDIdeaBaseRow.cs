/*
 * Abstract base for description rows that carry a timestamp, a data origin and a clerk. The
 * constructor passes null to the base and then sets these three through SetBaseData. Because
 * DateTime and Clerk have private setters, they cannot change after construction. The derived
 * Date, Time, ClerkID and ClerkName properties give an empty string or 0 when their source is
 * unset, and DateTime, Clerk and Notes are marked to be skipped by data-contract and XML
 * serialization.
 */
using System;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Helper;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt;
using Newtonsoft.Json;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Rows
{
    [Serializable]
    public abstract class AMDIdeaBaseRow:AIDEADescriptionRow 
    {
        private string mData_origin;
        private NoteList mNotes;
        private Clerk mClerk;
        private DateTime mDate_time;

        protected AMDIdeaBaseRow(DateTime pDateTime, string pDataOrigin, Clerk pClerk = null)
            : base(null)
        {
            // SetBaseData runs after the base constructor and assigns through the property
            // setters, so the constructor's data origin is normalized too.
            SetBaseData(pDateTime, pDataOrigin, pClerk);
        }

        public long PkID { get; set; }

        public string NotesAsSingleString
        {
            get
            {
                if (Notes != null)
                {
                    return StringNormalization.Normalize(Notes.ToString(), 255, true);
                }
                else
                {
                    return "";
                }
            }
        }
        [System.Runtime.Serialization.IgnoreDataMember]
        [System.Xml.Serialization.XmlIgnore]
        public NoteList Notes
        {
            // The getter creates an empty NoteList on first read, so Notes never returns null,
            // even after being set to null.
            get
            {
                if (mNotes == null)
                {
                    mNotes = new NoteList();
                }
                return mNotes;
            }
            set { mNotes = value; }
        }


        public string DataOrigin
        {
            get { return mData_origin; }
            // Every assigned value is normalized, including the empty string that ResetDataOrigin
            // assigns.
            set { mData_origin = StringNormalization.Normalize(value, 255, true); }
        }

        public long BelongsToPkID { get; set; }

        private void SetBaseData(DateTime pDate, string pDataOrigin, Clerk pClerk = null)
        {
            DateTime = pDate;
            DataOrigin = pDataOrigin;
            Clerk = pClerk;
        }
        [System.Runtime.Serialization.IgnoreDataMember]
        [System.Xml.Serialization.XmlIgnore]
        public DateTime DateTime
        {
            get { return mDate_time; }
            private set { mDate_time = value; }
        }

        public string Date
        {
            get
            {
                // A DateTime equal to default(DateTime) counts as unset and yields "". Otherwise
                // the current culture's short date pattern is used.
                if (DateTimeIsSet() == true)
                {
                    return DateTime.ToShortDateString();
                }
                else
                {
                    return "";
                }
            }
        }


        public string Time
        {
            get
            {
                if (DateTimeIsSet() == true)
                {
                    // The current culture's short time pattern is used, so the text differs
                    // between cultures.
                    return DateTime.ToShortTimeString();
                }
                else
                {
                    return "";
                }
            }
        }

        [System.Runtime.Serialization.IgnoreDataMember]
        [System.Xml.Serialization.XmlIgnore]
        public Clerk Clerk
        {
            get { return mClerk; }
            private set { mClerk = value; }
        }

        public long ClerkID
        {
            get
            {
                if (Clerk != null)
                {
                    return Clerk.ClerkID;
                }
                else
                {
                    // 0 is returned when no clerk was given to the constructor.
                    return 0;
                }
            }
        }

        public string ClerkName
        {
            get
            {
                if (Clerk != null)
                {
                    return StringNormalization.Normalize(Clerk.ClerkName, 255, true);
                }
                else
                {
                    return "";
                }
            }
        }

        [System.Runtime.Serialization.IgnoreDataMember]
        public CheckSum Checksum { get; set; }

        public bool IsCorrupt { get; set; }

        public bool IsTraining { get; set; }

        private bool DateTimeIsSet()
        {
            return (DateTime != default(DateTime));
        }

        /// <summary>
        /// DateIsSet applies the same test as the private DateTimeIsSet: default(DateTime) counts
        /// as not set.
        /// </summary>
        public bool DateIsSet()
        {
            return (DateTime != default(DateTime));
        }



        public bool DataOriginIsSet()
        {
            // Null and empty both count as unset. Because the setter normalizes, the test sees the
            // normalized value.
            return !string.IsNullOrEmpty(DataOrigin);
        }

        public void ResetDataOrigin()
        {
            DataOrigin = "";
        }
        
        public override string ToString()
        {
            // With PkID 12 and BelongsToPkID 5 the result is "<short date> 12 -> 5". An unset date
            // leaves the text starting with a space.
            return Date + " " + PkID + " -> " + BelongsToPkID;
        }
    }
}
