/*
 * Software brand and version. The constructor sets "not set" placeholders, and ToString falls back
 * to fixed texts for a missing part.
 */
using System;
using System.Xml.Serialization;

namespace Common_Journal.JournalModels.Taxonomie.Current.Head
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
        /// A brand is followed by a space, so brand "X" with version "2" gives "X 2". The defaults
        /// give "not set not set".
        /// </summary>
        public override string ToString()
        {
            string returnVal = "";
            if (!String.IsNullOrEmpty(brand))
            {
                returnVal += brand + " ";
            }
            else
            {
                returnVal += "Unkown brand";
            }

            if (!String.IsNullOrEmpty(version))
            {
                returnVal += version;
            }
            else
            {
                returnVal += ", unknown version";
            }

            return returnVal;
        }

    }
}
