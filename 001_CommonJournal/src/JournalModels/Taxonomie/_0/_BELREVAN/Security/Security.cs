using Common_Journal.JournalModels.General.Security;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Security.TIM;

namespace Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Security
{
    /// <summary>
    /// Security block of the closing; the type is taken from the enum name and cannot be set from
    /// JSON.
    /// </summary>
    public class Security
    {
        [System.Runtime.Serialization.IgnoreDataMember]
        [System.Xml.Serialization.XmlIgnore]
        public SecurityType SecurityTypeEnum { get; set; }

        /// <summary>
        /// Read-only text form of SecurityTypeEnum, which is excluded from both XML and
        /// data-contract serialization.
        /// </summary>
        public string type
        {
            get { return this.SecurityTypeEnum.ToString(); }
        }

        // bool
        // false in version 1.0 there is no support of the insika class ‘vat rate addon’
        public bool tim_vat_addon { get; set; }

        // numeric (3 digits) exakatly 978 = Euro in version 1.0
        // If his information is not available, it must not be used. 
        public long tim_currency { get; set; }

        /// <summary>
        /// Parameters and report objects stay null until set; the JSON writer drops nulls.
        /// </summary>
        public TimParams tim_params { get; set; }

        public TimReport tim_report { get; set; }
    }
}
