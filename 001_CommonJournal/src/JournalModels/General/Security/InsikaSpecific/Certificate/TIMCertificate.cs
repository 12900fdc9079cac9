/*
 * Holds a certificate both as Base64 text and as raw bytes, and equality looks only at the text.
 */
using System;
using System.Linq;

namespace Common_Journal.JournalModels.General.Security.InsikaSpecific.Certificate
{
    public class TIMCertificate
    {
        /// <summary>
        /// Copies only AsBase64String, so PlainBytes on the new instance stays null.
        /// </summary>
        public TIMCertificate(TIMCertificate pOther)
        {
            this.AsBase64String = pOther.AsBase64String;
        }

        public TIMCertificate() 
        {
           
        }

        public string AsBase64String { get; set; }
        public Byte[] PlainBytes { get; set; }

        public override string ToString()
        {
            return AsBase64String;
        }

        public bool Equals(TIMCertificate pOther)
        {
            // The first test rejects a set certificate compared against an empty one. The second
            // test catches any other difference in the text, so two null strings or two equal
            // strings compare equal.
            if (string.IsNullOrEmpty(AsBase64String) == false && string.IsNullOrEmpty(pOther.AsBase64String) == true)
                return false;
            if (pOther.AsBase64String != AsBase64String) return false;
            return true;
        }

        /// <summary>
        /// Either form counts, so a certificate holding only raw bytes is set.
        /// </summary>
        public bool IsSet()
        {
            if (string.IsNullOrEmpty(AsBase64String) == false) return true;
            if (PlainBytes != null && PlainBytes.Count() > 0) return true;
            return false;
        }
    }
}
