/*
 * Security block. type is rendered from SecurityTypeEnum, and the enum is excluded from both
 * data-contract and XML serialization. The module and report lists stay null until assigned, and
 * nothing here fills or checks the other values.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Common_Journal.JournalModels.Taxonomie.Current.Security.TIM;

namespace Common_Journal.JournalModels.Taxonomie.Current.Security
{
	public class Security
    {
        [IgnoreDataMember]
        [XmlIgnore]
        public SecurityType SecurityTypeEnum { get; set; }
        public string type { get{ return SecurityTypeEnum.ToString();} }
        public int version { get; set; } 
        public bool tim_vat_addon { get; set; } 
        public long tim_currency { get; set; } 
        public List<TimModule> tim_modules { get; set; } 
        public List<TimReport> tim_reports { get; set; } 
    }
}
