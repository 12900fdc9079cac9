using Common_Journal.JournalModels.General.Security.InsikaSpecific.Info;
using Common_Journal.JournalModels.General.Security.InsikaSpecific.Signature;

namespace Common_Journal.JournalModels.General.Security.InsikaSpecific
{
    /// <summary>
    /// элемент Security для хранения информации об инсике для транзакций - содержит порядковый номер транзакции
    /// и количество данных транзакций
    /// </summary>
    public class InsikaTransactionSecurityElement : AInsikaSecurityElement
    {
        /// <summary>
        /// Passes the TIM information and the signature on to the shared base class.
        /// </summary>
        public InsikaTransactionSecurityElement(TIMInformation pTimInfo,
            InsikaSignature pSig)
            : base(pTimInfo, pSig)
        {
        }

        /// <summary>
        /// Passes no TIM information and no signature. SequenceNumber stays 0 until it is set.
        /// </summary>
        public InsikaTransactionSecurityElement() : base(null, null)
        {
        }

        /// <summary>
        /// Идентификатор транзакции ("Номер фиксации")
        /// </summary>
        public long SequenceNumber { set; get; }
    }
}
