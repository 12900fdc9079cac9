/*
 * Holds a software brand and version, both "not set" until assigned.
 */
using System;

namespace Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Head
{
    public class Software
    {
        #region Constructors
        public Software()
        {
            brand = "not set";
            version = "not set";
        }
        #endregion

        #region Propertys
        public string brand { get; set; }
        public string version { get; set; }
        #endregion

        /// <summary>
        /// Joins brand and version for display; a present brand is followed by a space, and an
        /// empty or null part is replaced by fixed text. Example: brand "Pos" and version null give
        /// "Pos , unknown version".
        /// </summary>
        public override string ToString()
        {
            string retVal = "";

            if (String.IsNullOrEmpty(brand) == false)
            {
                retVal = retVal + brand + " ";
            }
            else
            {
                retVal += "Unkown brand";
            }

            if (String.IsNullOrEmpty(version) == false)
            {
                retVal += version;
            }
            else
            {
                retVal += ", unknown version";
            }

            return retVal;
        }
    }
}
