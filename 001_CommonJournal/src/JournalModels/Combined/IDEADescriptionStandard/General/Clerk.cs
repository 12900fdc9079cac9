/*
 * A serializable clerk record with an ID and an optional name, plus a copy constructor and a short
 * display form.
 */
using System;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General
{
    [Serializable]
    public class Clerk
    {
        public Int64 ClerkID { get; set; }
        public String ClerkName { get; set; }

        public Clerk(Int64 pClerkID, string pName = "")
        {
            ClerkID = pClerkID;
            ClerkName = pName;
        }

        public Clerk()
        {

        }

         public Clerk(Clerk pClerkInfo):this(pClerkInfo.ClerkID, pClerkInfo.ClerkName)
         {

         }

         /// <summary>
         /// A zero ID is left out, so ID 7 with name "X" gives "#7 X", while ID 0 with name "X"
         /// gives " X" with a leading space.
         /// </summary>
         public override string ToString()
         {
             String xResult = "";
             if (ClerkID != 0)
             {
                 xResult += "#" + ClerkID.ToString();
             }

             if (!String.IsNullOrEmpty(ClerkName))
             {
                 xResult += " " + ClerkName;
             }

             return xResult;

         }
    }
}
