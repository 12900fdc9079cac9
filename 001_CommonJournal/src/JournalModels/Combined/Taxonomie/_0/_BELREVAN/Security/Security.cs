/*
 * Holds the security block: a type, a VAT add-on flag, a tim_currency value, and the TIM
 * parameters and report.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Security.TIM;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.Security;
using Common_Journal.SimpleSerializer.Attributes;
using Common_Journal.SimpleSerializer.Converter;
using Newtonsoft.Json;

namespace Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Security
{
    public class Security
    {
        #region Prop

        [IgnoreDataMember]
        [XmlIgnore]
        public SecurityType SecurityTypeEnum { get; set; }

        /// <summary>
        /// Read-only name of SecurityTypeEnum. The enum is excluded by both XmlIgnore and
        /// IgnoreDataMember, so this string is what serializers see.
        /// </summary>
        public string type
        {
            get { return SecurityTypeEnum.ToString(); }
        }

        public bool tim_vat_addon { get; set; }

        public long tim_currency { get; set; }
        public TimParams tim_params { get; set; }
        public TimReport tim_report { get; set; }

        #endregion
    }
}
