/*
 * Security block of the journal: a type kept as an enum, a version, TIM flags and currency, and
 * lists of TIM modules and reports.
 */
using Common_Journal.JournalModels.Combined.Taxonomie.Current.Security.TIM;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Common_Journal.JournalModels.Combined.Taxonomie.Current.Security
{
    public class Security
    {
        /// <summary>
        /// Type of this security-block.Normaly "ONLINE", or "OFFLINE".
        /// </summary>
        [IgnoreDataMember]
        [XmlIgnore]
        public SecurityType SecurityTypeEnum { get; set; }

        /// <summary>
        /// Read-only, so it always follows SecurityTypeEnum; the enum itself is hidden from both
        /// data-contract and XML serialization, and only this name is written.
        /// </summary>
        public string type
        {
            get
            {
                return SecurityTypeEnum.ToString();
            }
        }

        public int version { get; set; }
        public bool tim_vat_addon { get; set; }
        public long tim_currency { get; set; }

        public List<Common_Journal.JournalModels.Combined.Taxonomie.Current.Security.TIM.TimModule>
            tim_modules { get; set; }

        public List<Common_Journal.JournalModels.Combined.Taxonomie.Current.Security.TIM.TimReport>
            tim_reports { get; set; }
    }
}
