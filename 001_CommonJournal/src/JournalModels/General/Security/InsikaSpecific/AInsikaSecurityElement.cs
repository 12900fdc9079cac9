/*
 * Ties an Insika signature to the TIM state it was made with, together with any TIM error and
 * debug details, as a security element of type TIM.
 */
using Helper_Versioning.DataTypes;
using Common_Journal.JournalModels.General.Security.InsikaSpecific.Container;
using Common_Journal.JournalModels.General.Security.InsikaSpecific.Debug;
using Common_Journal.JournalModels.General.Security.InsikaSpecific.Exception;
using Common_Journal.JournalModels.General.Security.InsikaSpecific.Info;
using Common_Journal.JournalModels.General.Security.InsikaSpecific.Signature;

namespace Common_Journal.JournalModels.General.Security.InsikaSpecific
{
    public class AInsikaSecurityElement : ASecurityElement
    {
        /// <summary>
        /// Always registers the element as SecurityType.TIM. TimException and
        /// InsikaDebugInformation stay null until they are assigned.
        /// </summary>
        public AInsikaSecurityElement(TIMInformation pTimInfo, InsikaSignature pSig) : base(SecurityType.TIM)
        {
            TIMInformation = pTimInfo;
            Signature = pSig;
        }

        public TimException TimException { get; set; }
        public TIMInformation TIMInformation { get; set; }
        public InsikaSignature Signature { get; set; }
        public InsikaDebugInformation InsikaDebugInformation { get; set; }

        public override string ToString()
        {
            // Parts are joined without separators, so a set TIMInformation yields
            // "Insika-SecurityTInfo: ...", and null parts are left out.
            string str = "Insika-Security";
            if (TIMInformation != null)
                str += "TInfo: " + (TIMInformation?.ToString());
            if (Signature != null)
                str += "Sig: " + (Signature?.ToString());
            return str;
        }

    }
}
