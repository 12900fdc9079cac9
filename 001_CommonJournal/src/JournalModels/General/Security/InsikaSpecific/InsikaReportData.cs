using System;
using Common_Journal.JournalModels.General.Security.InsikaSpecific.Container.DeliveryNote;
using Common_Journal.JournalModels.General.Security.InsikaSpecific.Container.ThirdParty;
using Common_Journal.JournalModels.General.Security.InsikaSpecific.Container.Training;
using Common_Journal.JournalModels.General.Security.InsikaSpecific.Container.VatContainer;
using Common_Journal.JournalModels.General.Security.InsikaSpecific.Info;
using Common_Journal.JournalModels.General.Security.InsikaSpecific.Signature;

namespace Common_Journal.JournalModels.General.Security.InsikaSpecific
{
    /// <summary>
    /// Binary serialization also requires the base classes and every field type to be marked
    /// serializable. Otherwise it fails at run time.
    /// </summary>
    [Serializable]
    public class InsikaReportData : AInsikaSecurityElement
    {
        /// <summary>
        /// Passes the TIM information and the signature on to the shared base class.
        /// </summary>
        public InsikaReportData(TIMInformation pTimInfo,
            InsikaSignature pSig)
            : base(pTimInfo, pSig)
        {
        }

        /// <summary>
        /// Passes no TIM information and no signature. The numbers start at 0 and the containers
        /// start null until they are assigned.
        /// </summary>
        public InsikaReportData() : base(null, null)
        {
        }

        /// <summary>
        /// Nothing creates this list, so readers must handle null.
        /// </summary>
        public VatContainerList Vats { get; set; }

        /// <summary>
        /// Идентификатор отчета о регистации ККМ ("Номер документа")
        /// </summary>
        public long ReportSequenceNumber { set; get; }

        /// <summary>
        /// Номер первой транзакции ("Начальный фискальный номер операции в отчете")
        /// </summary>
        public long StartTransactionNumber { set; get; }

        /// <summary>
        /// Номер последней транзакции ("Конечный фискальный номер операции в отчете")
        /// </summary>
        public long EndTransactionNumber { set; get; }

        /// <summary>
        /// Поле «Работа с тремя участниками» отчета о регистрации ККМ (контейнер)
        /// </summary>
        public ThirdPartyContainer ThirdParty { set; get; }

        /// <summary>
        /// Поле «Текущие остатки по товарным накладным».
        /// </summary>
        public DeliveryNote DeliveryNotes { set; get; }

        /// <summary>
        /// Поле «Учебная работа».
        /// </summary>
        public TrainingContainer Training { set; get; }
    }
}
