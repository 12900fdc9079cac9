using System;
using System.Collections.Generic;
using Common_Journal.General.Enumerals;
using Common_Journal.JournalModels.IDEADesctiptionStandard.General;
using Common_Journal.JournalModels.MD_IDEA.Helper;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Common_Journal.JournalModels.General
{
    /// <summary>
    /// Grundinformation für jahrgangsunabhängige Journaldaten
    /// </summary>
    [Serializable]
    public abstract class AMDIdeaBaseRow : AIDEADescriptionRow
    {

        /// <summary>
        /// Caption des Datenursprungs der Information (z.B. JahrgangA - Information)
        /// </summary>
        private string mData_origin;


        /// <summary>
        /// Ein freies Textfeld
        /// </summary>
        private NoteList mNotes;

        /// <summary>
        /// Die Person durch die der Vorgang ausgelöst wurde
        /// </summary>
        private Clerk mClerk;

        /// <summary>
        /// Legt eine neue Instanz mit den Grunddaten an
        /// </summary>
        /// <param name="pDateTime">Datum der Aufzeichnung</param>
        /// <param name="pDataOrigin">Ursprung der Daten</param>
        /// <param name="pClerk">Die Person durch die der Vorgang ausgelöst wurde (optional)</param>
        protected AMDIdeaBaseRow(DateTime pDateTime, string pDataOrigin, Clerk pClerk = null)
        {
            // Sets the date, origin and clerk through one helper, so DataOrigin passes through its
            // normalizing setter even during construction.
            SetBaseData(pDateTime, pDataOrigin, pClerk);
        }

        public long PkID { get; set; }



        /// <summary>
        /// Textfeld der Notes des Datensatzes erzeugt
        /// </summary>
        public string NotesAsSingleString
        {
            get
            {
                if (Notes != null)
                {
                    // Notes are flattened into one string and normalized to at most 255
                    // characters.
                    return StringNormalization.Normalize(Notes.ToString(), 255, true);
                }
                return "";
            }
        }

        /// <summary>
        /// Ein freies Textfeld
        /// </summary>
        [XmlIgnore]
        [IgnoreDataMember]
        public NoteList Notes
        {
            // Creates the list on first access, so this getter never returns null; a null set
            // through the setter is replaced on the next read.
            get
            {
                if (mNotes==null)
                {
                    mNotes=new NoteList();
                }
                return mNotes;
            }
            set { mNotes = value; }
        }

        /// <summary>
        /// Ursprung der Daten (z.B. JahrgangA - Information) 
        /// </summary>
        public string DataOrigin
        {
            get { return mData_origin; }
            // Every assignment is normalized to 255 characters, including the empty string set by
            // ResetDataOrigin.
            set { mData_origin = StringNormalization.Normalize(value, 255, true); }
        }

        public long BelongsToPkID { get; set; }

        /// <summary>
        /// Datum der Aufzeichnung
        /// </summary>
        [XmlIgnore]
        [IgnoreDataMember]
        public DateTime DateTime { get; private set; }


        public string Date
        {
            get
            {
                // The default DateTime (DateTime.MinValue) counts as "not set" and gives an empty
                // string instead of a date.
                if (DateTimeIsSet())
                {
                    // The format follows the current culture, so the text differs between
                    // machines.
                    return DateTime.ToShortDateString();
                }
                return "";
            }
        }

        public string Time
        {
            get
            {
                if (DateTimeIsSet())
                {
                    return DateTime.ToShortTimeString();
                }
                return "";
            }
        }

        /// <summary>
        /// Die Person durch die der Vorgang ausgelöst wurde
        /// </summary>
        [XmlIgnore]
        [IgnoreDataMember]
        public Clerk Clerk
        {
            private set { mClerk = value; }
            get { return mClerk; }
        }


        /// <summary>
        /// Gibt die ClerkID des Clerk-Objektes an. Ist das Clerk Objekt NULL wird 0 als Referenz geliefert
        /// </summary>
        public long ClerkID
        {
            get
            {
                if (this.Clerk != null)
                {
                    // A missing clerk is reported as ID 0, which cannot be told apart from a clerk
                    // whose ID is really 0.
                    return this.Clerk.ClerkID;
                }
                return 0;
            }
            
        }

        /// <summary>
        /// Gibt den Namen des Clerk-Objektes an. Ist das Clerk Objekt NULL, wird ein leerer String als Referenz geliefert
        /// </summary>
        public string ClerkName
        {
            get
            {
                if (this.Clerk != null)
                {
                    // The clerk name is normalized to 255 characters each time it is read; the
                    // stored name is left unchanged.
                    return StringNormalization.Normalize(this.Clerk.ClerkName, 255, true);
                }
                return "";
            }
        }

        [IgnoreDataMember]
        public CheckSum Checksum { get; set; }

        /// <summary>
        /// Gibt an ob der Datensatz als korrupt angesehen wird
        /// </summary>
        public Boolean IsCorrupt { get; set; }

        /// <summary>
        /// Gibt an ob der Datensatz im Trainingsmodus generiert wurde
        /// </summary>
        public Boolean IsTraining { get; set; }

        /// <summary>
        /// zeigt an ob die Datumsinformation gesetzt ist
        /// </summary>
        /// <returns></returns>
        private bool DateTimeIsSet()
        {
            return !DateTime.Equals(new DateTime());
        }

        /// <summary>
        /// eine alias Methode für die Methode DateTimeIsSet()
        /// </summary>
        /// <returns></returns>
        public bool DateIsSet()
        {
            return !DateTime.Equals(new DateTime());
        }

        /// <summary>
        /// Generiert eine Liste von PropertyInfo der öffentlich nutzbaren Eigenschaften der Instanz
        /// </summary>
        /// <returns></returns>
        public List<PropertyInfo> GetAllVisiblyColumns()
        {
            // Returns only public properties that carry no custom attributes. Anything marked
            // XmlIgnore, IgnoreDataMember or any other attribute is left out, including inherited
            // ones.
            List<PropertyInfo> lResult = new List<PropertyInfo>();

            Type lType = GetType();
            
            PropertyInfo[] piArray = lType.GetProperties();

            foreach (PropertyInfo lPropertyInfo in piArray)
            {
                if (lPropertyInfo != null)
                {
                    if (!PropertyHasAnyAttribute(lPropertyInfo))
                    {
                        lResult.Add(lPropertyInfo);
                    }
                }
            }

            return lResult;
        }

        private static Boolean PropertyHasAnyAttribute(PropertyInfo pPropertyInfo)
        {
            if (pPropertyInfo == null)
            {
                return false;
            }

            // With inherit set to true, attributes on overridden base properties also exclude a
            // property.
            Object[] lAttribute = pPropertyInfo.GetCustomAttributes(true);
            return lAttribute.Length > 0;
        }

        public bool DataOriginIsSet()
        {
            return !string.IsNullOrEmpty(DataOrigin);
        }

        public void ResetDataOrigin()
        {
            DataOrigin = "";
        }

        /// <summary>
        /// Grundlegenden Metadevice dieser klasse Informationen hinzufügen
        /// </summary>
        /// <param name="pDate"></param>
        /// <param name="pDataOrigin"></param>
        /// <param name="pClerk"></param>
        private void SetBaseData(DateTime pDate, string pDataOrigin, Clerk pClerk = null)
        {
            DateTime = pDate;
            DataOrigin = pDataOrigin;
            Clerk = pClerk;
        }

        /// <summary>
        /// liefert die Werte dieser Instanz als String
        /// </summary>
        /// <returns>Die Eigenschaften als String</returns>
        public override string ToString()
        {
            // Shows the date, the row's own key and the key of the row it belongs to; the date is
            // empty when none is set.
            return Date + " " + PkID + " -> " + BelongsToPkID;
        }
    }
}
