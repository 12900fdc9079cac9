/*
 * Brand and version of the related software, with a display string built from the two.
 */
using System;

namespace Common_Journal.JournalModels.Combined.Taxonomie.Current.Head
{
    public class Software
    {
        public Software()
        {
            brand = "not set";
            version = "not set";
        }
        public string brand { get; set; }
        public string version { get; set; }

        /// <summary>
        /// Brand "X" and version "2" give "X 2"; a null or empty part is replaced by fallback text
        /// instead of being left out.
        /// </summary>
        public override string ToString()
        {
            string lRet = "";
            if(!String.IsNullOrEmpty(brand))
            {
                lRet += brand + " ";
            }
            else
            {
                lRet += "Unkown brand";
            }
            if(!String.IsNullOrEmpty(version))
            {
                lRet += version;
            }
            else
            {
                lRet += ", unknown version";
            }

            return lRet;
        }
    }
}
