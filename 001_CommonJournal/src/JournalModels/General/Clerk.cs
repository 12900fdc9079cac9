using System;
using Common_Journal.JournalModels.MD_IDEA.Helper;

namespace Common_Journal.JournalModels.General
{
    /// <summary>
    /// Information wer einen Journaleintrag erzeugt hat
    /// </summary>
    [Serializable]
    public class Clerk
    {
         
        /// <summary>
        /// stellt die KassiererID dar
        /// </summary>
        public long ClerkID { get; set; }

        /// <summary>
        /// stellt den Kassierer Name dar
        /// </summary>
        public string ClerkName { get; set; }

        /// <summary>
        /// Legt eine neue Instanz an.
        /// </summary>
        /// <param name="pClerkID">Die Kassiererinformation - Identifikator durch den die Person eindeutig identifiziert werden kann</param>
        /// <param name="pName">Der Name des Kassierers (optional)</param>
        public Clerk(long pClerkID, string pName = "")
        {
            // The copy constructor passes through here, so a null argument there throws before
            // this line runs.
            ClerkID = pClerkID;
            ClerkName = pName;
        }

        /// <summary>
        /// Legt eine neue Instanz an.
        /// </summary>
        public Clerk()
        {
        }


        /// <summary>
        /// Legt eine neue Instanz an (kopiert die Informationen der Klasse pClerkInfo in die neue Instanz).
        /// </summary>
        /// <param name="pClerkInfo">Die zu kopierende Klasse vom Typ Clerk</param>
        public Clerk(Clerk pClerkInfo)
            : this(pClerkInfo.ClerkID, pClerkInfo.ClerkName)
        {
        }

        /// <summary>
        /// gibt die Werte als String zurück
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Parts are only added when set, so a clerk with ID 0 and no name gives an empty
            // string.
            string lResult = "";

            if (ClerkID != 0)
            {
                lResult += "#" + ClerkID;
            }
            if (!String.IsNullOrEmpty(ClerkName))
            {
                // Always puts a space before the name, so a name with no ID gives a string that
                // starts with a space.
                lResult += " " + ClerkName;
            }
            return lResult;
        }
    }
}
